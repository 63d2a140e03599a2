/*
 * Each frame, when the player is within 3 units of a locked lock, is aiming at it by name and
 * holds an item whose itemName equals keyName, shows the player's key button. The button is hidden
 * when the player aims at something else or the lock is open. Beyond 3 units the button is left as
 * it is.
 */
using UnityEngine;

public class KeyLock : MonoBehaviour
{
    public string keyName;
    PlayerRaycast player;
    public Interactable keyInteractable;
    // Start is called before the first frame update
    void Start()
    {
        player = FindObjectOfType<PlayerRaycast>();
    }

    // Update is called once per frame
    void Update()
    {
        float distance = Vector3.Distance(transform.position, player.transform.position);

        if (distance < 3)
        {
            if(keyInteractable.locked)
            {
                if (player.hitForKey.transform != null)
                {
                    if(player.hitForKey.transform.name == transform.name)
                    {
                        // While aiming at this lock with no item or the wrong item, the button
                        // keeps its current state.
                        if (player.obj != null)
                        {
                            if (player.obj.itemName == keyName)
                            {
                                player.keyButton.SetActive(true);
                            }
                        }                        
                    }
                    else
                    {
                        player.keyButton.SetActive(false);
                    }
                }
            }
            else
            {
                player.keyButton.SetActive(false);
            }
        }
    }
    /// <summary>
    /// Plays the unlock sound and gives the lock a Rigidbody with continuous collision detection,
    /// so it drops under physics.
    /// </summary>
    public void ADDRIGIDBODY()
    {
        AudioManager.Instance.PlaySound(AudioManager.Instance.keyOpenSound, 1f);
        Rigidbody addRigidbody =  gameObject.AddComponent<Rigidbody>();
        addRigidbody.collisionDetectionMode = CollisionDetectionMode.Continuous;
    }
}
