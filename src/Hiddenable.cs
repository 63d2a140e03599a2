/*
 * Marks a hiding spot as occupied while the Player-tagged collider stays in its trigger and
 * registers it on PlayerRaycast; leaving the trigger clears only the flag.
 */
using UnityEngine;

public class Hiddenable : MonoBehaviour
{
    public bool hidden;
    public Transform hiddenPoint;
    PlayerRaycast player;
    void Start()
    {
        player = FindObjectOfType<PlayerRaycast>();
    }
    private void OnTriggerStay(Collider col)
    {
        if (col.gameObject.tag == "Player")
        {
            hidden = true;
            player.hiddenable = this;
        }
    }

    private void OnTriggerExit(Collider col)
    {
        if (col.gameObject.tag == "Player")
        {
            hidden = false;
           
        }
    }
}
