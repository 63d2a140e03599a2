/*
 * When EndGameManager.goldenKey becomes true, this adds a Rigidbody so the object falls under
 * physics and plays the key sound, once through justOne.
 */
using UnityEngine;

public class GoldenKeyLock : MonoBehaviour
{
    bool justOne;
    void Start()
    {
        justOne = false;
    }
    void Update()
    {
        if (FindObjectOfType<EndGameManager>().goldenKey && !justOne)
        {
            justOne = true;
            gameObject.AddComponent<Rigidbody>();
            AudioManager.Instance.PlaySound(AudioManager.Instance.keyOpenSound, 1f);
        }
    }
}
