using UnityEngine;

public class Cutted : MonoBehaviour
{
    public SecretCam myCam;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    /// <summary>
    /// Forwards to myCam.CUTTED. myCam must be assigned.
    /// </summary>
    public void cutted()
    {
        myCam.CUTTED();
    }
}
