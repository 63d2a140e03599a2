/*
 * Runs the opening of each day. The player starts frozen, with mouse look and legs off, while
 * STARTGAME fades the scene in and then hands control back. Jumpscare objects are switched on or
 * off according to GameManager's day. Past day 5 only the game-over panel appears, and control is
 * never restored.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityStandardAssets.Characters.FirstPerson;
public class GameStarter : MonoBehaviour
{
    public GameObject jumpscare, jumpscare2, jumpscare3;
    public GameObject faded, normalCam,dayText;
    public GameObject gameOverPanel;
    public MouseLook mouseLookx,mouseLooky;
    public GameObject playerLeg;
    // Start is called before the first frame update
    void Start()
    {
        playerLeg.SetActive(false);
        mouseLookx.enabled = false;
        gameOverPanel.SetActive(false);
        mouseLooky.enabled = false;
        StartCoroutine(STARTGAME());
        // StartCoroutine has already run up to its first wait, so this freeze still comes before
        // the unfreeze 4 s later.
        FindObjectOfType<PlayerMotor>().freeze = true;
        if (GameManager.Instance.day == 2 || GameManager.Instance.day == 5)
        {
            jumpscare.SetActive(true);
            jumpscare2.SetActive(true);
        }
        else
        {
            jumpscare.SetActive(false);
            jumpscare2.SetActive(faded);
        }

        // This block runs after the previous one and overrides jumpscare2. Days 1, 3 and 4 end
        // with jumpscare2 and jumpscare3 on, and days 2 and 5 with only jumpscare on.
        if (GameManager.Instance.day == 1 || GameManager.Instance.day == 3 ||GameManager.Instance.day == 4)
        {
            jumpscare3.SetActive(true);
            jumpscare2.SetActive(true);
        }
        else
        {
            jumpscare3.SetActive(false);
            jumpscare2.SetActive(false);
        }
    }
    IEnumerator STARTGAME()
    {
        if (GameManager.Instance.day > 5)
        {
            gameOverPanel.SetActive(true);
            dayText.SetActive(false);
        }
        else
        {
            dayText.SetActive(false);
            faded.SetActive(true);
            faded.GetComponent<Animator>().SetBool("open", true);
            // The breath sound plays 2.5 s after the fade-in starts, and mouse look returns 1 s
            // later. After another 0.5 s the camera Animator is removed and the motor unfrozen, 4
            // s in all, matching GameStartUI's delay.
            yield return new WaitForSeconds(2.5f);
            AudioManager.Instance.PlaySound(AudioManager.Instance.breath, 1);
            yield return new WaitForSeconds(1f);
            mouseLookx.enabled = true;
            mouseLooky.enabled = true;
            yield return new WaitForSeconds(.5f);
            Destroy(normalCam.GetComponent<Animator>());
            FindObjectOfType<PlayerMotor>().freeze = false;
            playerLeg.SetActive(true);
            faded.SetActive(false);
        }
    }
}
