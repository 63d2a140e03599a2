using UnityEngine;

public class CableManager : MonoBehaviour
{
    public GameObject cutable;
    public GameObject fence;
    bool cut;
    // Start is called before the first frame update
    void Start()
    {
        cut = false;
    }

    // Update is called once per frame
    void Update()
    {
        // Fires once after cutable becomes inactive in the hierarchy. cut stops the fence and
        // sound from repeating.
        if (!cutable.activeInHierarchy && !cut)
        {
            cut = true;
            fence.GetComponent<Animator>().SetBool("open", true);
            AudioManager.Instance.PlaySound(AudioManager.Instance.cutterSound, 1f);
        }
    }
}
