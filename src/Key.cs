/*
 * Toggles one keypad button per press. Each press plays a click, swaps between the on and off
 * materials, and writes the new state into the btn flag of the KeyPadManager that matches
 * keyNumber, which holds the combination state. Only keyNumber values 1 to 10 reach a flag; any
 * other value changes just the sound and the material.
 */
using UnityEngine;
public class Key : MonoBehaviour
{
    public int keyNumber;
    bool pressed;
    public KeyPadManager keyPadManager;
    public Material on;
    public Material off;
    // Start is called before the first frame update
    void Start()
    {
        pressed = false;
    }

    public void Pressed()
    {
        AudioManager.Instance.PlaySound(AudioManager.Instance.button, 1);

        // Each press flips the state. Example: pressing key 4 once sets btn4 true with the on
        // material, and pressing it again sets btn4 false with the off material.
        if (!pressed)
        {
            pressed = true;
            transform.GetComponent<Renderer>().material = on;
        }
        else
        {
            pressed = false;
            transform.GetComponent<Renderer>().material = off;
        }

        // The new state is copied to the manager, so the manager's flag always follows the
        // material shown on this key.
        if (pressed)
        {
            if (keyNumber == 1)
            {
                keyPadManager.btn1 = true;
            }
            if (keyNumber == 2)
            {
                keyPadManager.btn2 = true;
            }
            if (keyNumber == 3)
            {
                keyPadManager.btn3 = true;
            }
            if (keyNumber == 4)
            {
                keyPadManager.btn4 = true;
            }
            if (keyNumber == 5)
            {
                keyPadManager.btn5 = true;
            }
            if (keyNumber == 6)
            {
                keyPadManager.btn6 = true;
            }
            if (keyNumber == 7)
            {
                keyPadManager.btn7 = true;
            }
            if (keyNumber == 8)
            {
                keyPadManager.btn8 = true;
            }
            if (keyNumber == 9)
            {
                keyPadManager.btn9 = true;
            }
            if (keyNumber == 10)
            {
                keyPadManager.btn10 = true;
            }
        }
        else
        {
            if (keyNumber == 1)
            {
                keyPadManager.btn1 = false;
            }
            if (keyNumber == 2)
            {
                keyPadManager.btn2 = false;
            }
            if (keyNumber == 3)
            {
                keyPadManager.btn3 = false;
            }
            if (keyNumber == 4)
            {
                keyPadManager.btn4 = false;
            }
            if (keyNumber == 5)
            {
                keyPadManager.btn5 = false;
            }
            if (keyNumber == 6)
            {
                keyPadManager.btn6 = false;
            }
            if (keyNumber == 7)
            {
                keyPadManager.btn7 = false;
            }
            if (keyNumber == 8)
            {
                keyPadManager.btn8 = false;
            }
            if (keyNumber == 9)
            {
                keyPadManager.btn9 = false;
            }
            if (keyNumber == 10)
            {
                keyPadManager.btn10 = false;
            }
        }

    }
}
