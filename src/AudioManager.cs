/*
 * Keeps a single persistent AudioManager that other scripts reach through Instance to play the
 * clips held in its fields. The first instance survives scene loads, and any later copy destroys
 * itself, so clips assigned only on a copy are never played.
 */
using UnityEngine;

public class AudioManager : MonoBehaviour
{
    public static AudioManager Instance;
    public AudioClip lockedSound;
    public AudioClip doorOpenSound;
    public AudioClip keyOpenSound;
    public AudioClip punchPlayerSound;
    public AudioClip srewdriverSound;
    public AudioClip woodDemolishSound;
    public AudioClip button;
    public AudioClip cameraDetect;
    public AudioClip cameraDown;
    public AudioClip cutterSound;
    public AudioClip drawerClose;
    public AudioClip drawerOpen;
    public AudioClip dropTable;
    public AudioClip openCabinet;
    public AudioClip caseSound;
    public AudioClip scare2;
    public AudioClip pickUp;
    public AudioClip breath;
    public AudioClip scare5;
    AudioSource mySource;
    void Start()
    {
        mySource = GetComponent<AudioSource>();
        if (Instance == null)
        {
            DontDestroyOnLoad(gameObject);
            Instance = this;
        }
        else
        {
            Destroy(gameObject);
        }
    }

    public void PlaySound(AudioClip myClip, float volume)
    {
        // PlayOneShot lets several clips overlap on the one AudioSource, and volume scales the
        // clip it plays.
        mySource.PlayOneShot(myClip, volume);
    }
}
