/*
 * Plays a timed ending sequence of sounds after the scene loads, raising the rain volume from 0.1
 * to 0.4 and then 0.6. EndMaterials appears about ten seconds in; RestartGame returns to the Main
 * scene.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
public class LastSceneManager : MonoBehaviour
{
    AudioSource audioSource;
    public AudioSource rainObj;
    public AudioClip doorSound;
    public AudioClip breathSound;
    public AudioClip laughSound;
    public AudioClip doorLocking;
    public AudioClip doorLocked;
    public AudioClip runFootsteps;
    public GameObject EndMaterials;
    void Start()
    {
        audioSource = GetComponent<AudioSource>();
        EndMaterials.SetActive(false);
        rainObj.volume = 0.1f;
        StartCoroutine(LastScene());
    }

    /// <summary>
    /// Waits of 1+1+1+1+2+2+2 seconds put the last footsteps and EndMaterials at about 10 s. Each
    /// PlayOneShot layers over earlier clips instead of cutting them off.
    /// </summary>
    IEnumerator LastScene()
    {
        yield return new WaitForSeconds(1);
        audioSource.PlayOneShot(doorLocked, 1f);
        yield return new WaitForSeconds(1);
        audioSource.PlayOneShot(doorLocking, 1f);
        yield return new WaitForSeconds(1);
        audioSource.PlayOneShot(doorSound, 1f);
        rainObj.volume = 0.4f;
        yield return new WaitForSeconds(1);
        audioSource.PlayOneShot(runFootsteps, 1f);
        rainObj.volume = 0.6f;
        yield return new WaitForSeconds(2);
        audioSource.PlayOneShot(breathSound, 1f);
        yield return new WaitForSeconds(2);
        audioSource.PlayOneShot(laughSound, 1f);
        yield return new WaitForSeconds(2);
        audioSource.PlayOneShot(runFootsteps, 1f);
        EndMaterials.SetActive(true);
    }
    public void RestartGame()
    {
        // The day counter is reset before reloading so the new run starts from day 1.
        GameManager.Instance.day = 1;
        SceneManager.LoadScene("Main");
    }
}
