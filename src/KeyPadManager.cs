using UnityEngine;

/// <summary>
/// Unlocks its Interactable when exactly the required buttons are on and all others off.
/// </summary>
public class KeyPadManager : MonoBehaviour
{
    public bool btn1;
    public bool btn2;
    public bool btn3;
    public bool btn4;
    public bool btn5;
    public bool btn6;
    public bool btn7;
    public bool btn8;
    public bool btn9;
    public bool btn10;

    public Interactable interact;
    // Start is called before the first frame update
    void Start()
    {
        
    }

    // Update is called once per frame
    void Update()
    {
        // The mix of & and && gives the same result here because every operand is a plain bool.
        if(btn1 && !btn2 && !btn3 && btn4 & btn5 & !btn6 && btn7 && !btn8 & !btn9 & !btn10)
        {
            if(interact.locked)
            {
                interact.locked = false;
            }
        }
    }
}
