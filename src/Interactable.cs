using UnityEngine;

/// <summary>
/// Only carries a lock flag that doors, keys and the keypad read.
/// </summary>
public class Interactable : MonoBehaviour
{
    public bool locked;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        
    }
}
