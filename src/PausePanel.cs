using UnityEngine;

/// <summary>
/// Toggles the pause panel's visibility only; it does not stop game time.
/// </summary>
public class PausePanel : MonoBehaviour
{
    public GameObject pausePanel;
    // Start is called before the first frame update
    void Start()
    {
        pausePanel.SetActive(false);
    }
    public void OPEN_PAUSE_PANEL_BTN()
    {
        pausePanel.SetActive(true);
    }
    public void CLOSE_PAUSE_PANEL_BTN()
    {
        pausePanel.SetActive(false);
    }
}
