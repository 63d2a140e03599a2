using UnityEngine;
using UnityEngine.SceneManagement;

public class EndGameManager : MonoBehaviour
{
   public bool wood;
    public bool goldenKey;
    private bool endGame;
    // Start is called before the first frame update
    void Start()
    {
        endGame = wood = goldenKey = false;
    }

    // Update is called once per frame
    void Update()
    {
        // endGame makes sure the EndGame scene is requested once, even while both flags stay true.
        if (wood && goldenKey && !endGame)
        {
            endGame = true;
            SceneManager.LoadScene("EndGame");
        }
    }
    public void RestartGame()
    {
        // Resets the shared day to a fresh game's first day before reloading the current scene.
        GameManager.Instance.day = 1;
        SceneManager.LoadScene(SceneManager.GetActiveScene().buildIndex);
    }
}
