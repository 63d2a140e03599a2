/*
 * Plays the death sequence. Each frame the camera turns toward grannyHead, while a coroutine times
 * the rest: after 1.1 s it starts the "deadcam" animation, 0.1 s later it shows the blood screen,
 * 1.9 s later it fades out and advances the day, and 2.5 s after that it hands off to
 * GameManager.ENDGAME.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;
public class DeadCam : MonoBehaviour
{
    Granny granny;
    public Transform grannyHead;
    public MouseLook mouseLookX;
    public GameObject faded;
    public Text dayText;
    public GameObject playerLeg;
    public GameObject bloodScreen;
    // Start is called before the first frame update
    void Start()
    {
        bloodScreen.SetActive(false);
        faded.SetActive(false);
        granny = FindObjectOfType<Granny>();
        mouseLookX.enabled = false;
        dayText.gameObject.SetActive(true);
        playerLeg.SetActive(false);
        GetComponent<Animator>().enabled = false;
        StartCoroutine(DeadAnim());
    }

    // Update is called once per frame
    void Update()
    {
        Quaternion lookRotation = Quaternion.LookRotation(grannyHead.transform.position - transform.position);
        // A Slerp factor of 2×deltaTime eases the turn, so at 60 fps each frame covers about 3% of
        // the remaining angle.
        transform.rotation = Quaternion.Slerp(transform.rotation, lookRotation, Time.deltaTime * 2f);
    }
    IEnumerator DeadAnim()
    {
        yield return new WaitForSeconds(1.1f);
        GetComponent<Animator>().enabled = true;
        GetComponent<Animator>().SetTrigger("deadcam");
        yield return new WaitForSeconds(.1f);
        bloodScreen.SetActive(true);
        yield return new WaitForSeconds(1.9f);
        faded.SetActive(true);
        faded.GetComponent<Animator>().SetBool("open", false);
        // Each death adds one day. Starting from 1, the fifth death makes it 6, and GameStarter
        // then shows the game-over panel.
        GameManager.Instance.day++;
        yield return new WaitForSeconds(.5f);
        yield return new WaitForSeconds(2f);
        GameManager.Instance.ENDGAME();

    }
}
