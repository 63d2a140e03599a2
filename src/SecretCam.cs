using UnityEngine;

/// <summary>
/// Spots the player once per approach and sends the enemy to where the player stands, until its
/// cable is cut.
/// </summary>
public class SecretCam : MonoBehaviour
{
    public float range = 4f;
    PlayerRaycast player;
    Granny granny;
    bool detected;

    void Start()
    {
        player = FindObjectOfType<PlayerRaycast>();
        granny = FindObjectOfType<Granny>();
    }

    // Update is called once per frame
    void Update()
    {
        // detected is cleared only once the player has left the range.
        if (Vector3.Distance(transform.position, player.transform.position) >= range)
        {
            detected = false;
        }
        else if (!detected && !player.hidden)
        {
            detected = true;
            AudioManager.Instance.PlaySound(AudioManager.Instance.cameraDetect, 1f);
            granny.tableDropPlayerPos = player.transform.position;
            granny.DropTable();
        }
    }

    /// <summary>
    /// Called through Cutted when the camera's cable is cut; the camera stops for good.
    /// </summary>
    public void CUTTED()
    {
        AudioManager.Instance.PlaySound(AudioManager.Instance.cameraDown, 1f);
        enabled = false;
    }
}
