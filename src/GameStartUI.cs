/*
 * Hides the move joystick and pause button at scene start, then Invoke calls openMoveJoy by name 4
 * seconds later to show both.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameStartUI : MonoBehaviour
{
    public GameObject moveJoystick;
    public GameObject pauseButton;
    // Start is called before the first frame update
    void Start()
    {
        moveJoystick.SetActive(false);
        pauseButton.SetActive(false);
        Invoke("openMoveJoy", 4f);
    }
     void openMoveJoy()
    {
        moveJoystick.SetActive(true);
        pauseButton.SetActive(true);
    }

}
