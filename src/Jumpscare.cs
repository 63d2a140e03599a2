/*
 * The first time the Player-tagged collider enters the trigger, shows an object and plays a scare
 * sound, then hides the object again 1.5 seconds later. Animated makes this happen only once.
 */
using UnityEngine;

public class Jumpscare : MonoBehaviour
{
    public GameObject animatedObj;
    bool Animated;
    // Start is called before the first frame update
    void Start()
    {
        Animated = false;
        animatedObj.SetActive(false);
    }
    private void OnTriggerEnter(Collider col)
    {
        if(col.tag == "Player" && !Animated)
        {
            animatedObj.SetActive(true);
            Animated = true;
            AudioManager.Instance.PlaySound(AudioManager.Instance.scare2, 1f);
            Invoke("DeActivate", 1.5f);
        }
    }
    void DeActivate()
    {
        animatedObj.SetActive(false);
    }
}
