using UnityEngine;

/// <summary>
/// Holds only a nailed flag, reset to false at start.
/// </summary>
public class Nail : MonoBehaviour
{
    public bool nailed;
    // Start is called before the first frame update
    void Start()
    {
        nailed = false;
    }
}
