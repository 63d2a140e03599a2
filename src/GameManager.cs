/*
 * Keeps one persistent GameManager that holds the day count, which DeadCam raises and GameStarter
 * reads. Only the first instance sets day to 1 and survives scene loads, and copies in reloaded
 * scenes destroy themselves, so day carries across reloads.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement;

public class GameManager : MonoBehaviour
{
    public static GameManager Instance;
    public float day;
    // Start is called before the first frame update
    void Start()
    {
        if (Instance == null)
        {
            day = 1;
            Instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else
        {
            Destroy(gameObject);
        }
    }
    public void ENDGAME()
    {
        StartCoroutine(ENDGAMENUM());
    }
   /// <summary>
   /// This runs on the persistent object, so it outlives the reload it triggers. It sets DayText
   /// after 1 s, calls ReklamScript.InsterstitialGoster 2 s later, and reloads 3 s after that.
   /// </summary>
   IEnumerator ENDGAMENUM()
    {
        yield return new WaitForSeconds(1f);
        if (day != 5f)
        {
            GameObject.Find("DayText").GetComponent<Text>().text = "You wake up ..";
        }
        else if (day == 5)
        {
            GameObject.Find("DayText").GetComponent<Text>().text = "You wake up ..";
        }
        yield return new WaitForSeconds(2f);
        ReklamScript.InsterstitialGoster();

        yield return new WaitForSeconds(3f);
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }


}
