/*
 * Makes an object one the player can carry. Update marks it reachable within 2.5 units. TAKE_ITEM
 * freezes its physics and attaches it to a holder chosen by itemName. DROP_ITEM throws it forward,
 * plays a landing sound and, 1.5 s later, sends Granny toward the player as if drawn by the noise.
 */
using UnityEngine;


public class Obj : MonoBehaviour
{
    public Transform player;
    public Transform playerCam;
    bool hasPlayer;
    [HideInInspector] public bool beingCarried;
    public AudioClip[] soundToPlay;
    AudioSource audio;
    bool touched;
    public float throwForce = 10f;
    public string itemName;

    GameObject placeHolder;
    GameObject goldenKeyHolder;
    GameObject woodenKeyHolder;
    GameObject redKeyHolder;
    GameObject greenKeyHolder;
    GameObject fireAxeHolder;
    GameObject screwdriverHolder;
    GameObject cutterHolder;
    GameObject lockPickHolder;
    GameObject chairHolder;

    public string movingObj;

    PlayerRaycast playerRay;

    void Start()
    {
        // Holders are looked up by name once. Each listed item goes to its own holder when picked
        // up; any other item goes to placeHolder.
        placeHolder = GameObject.Find("placeHolder");
        goldenKeyHolder = GameObject.Find("GoldenKeyHolder");
        woodenKeyHolder = GameObject.Find("WoodenKeyHolder");
        redKeyHolder = GameObject.Find("RedKeyHolder");
        greenKeyHolder = GameObject.Find("GreenKeyHolder");
        fireAxeHolder = GameObject.Find("FireAxeHolder");
        screwdriverHolder = GameObject.Find("ScrewdriverHolder");
        cutterHolder = GameObject.Find("CutterHolder");
        lockPickHolder = GameObject.Find("LockPickHolder");
        chairHolder = GameObject.Find("ChairHolder");
        playerRay = FindObjectOfType<PlayerRaycast>();
        audio = GetComponent<AudioSource>();
        player = GameObject.Find("Player").GetComponent<Transform>();
        playerCam = GameObject.Find("Cam").GetComponent<Transform>();
    }

    // Update is called once per frame
    void Update()
    {
        // Refreshed every frame, so the item can only be taken while the player is within 2.5
        // units.
        float distance = Vector3.Distance(gameObject.transform.position, player.position);

        if (distance <= 2.5f)
        {
            
            hasPlayer = true;
        }
        else
        {
            hasPlayer = false;
           
        }

        // movingObj holds this object's name while it is carried and is empty otherwise.
        if (beingCarried)
        {
            movingObj = transform.name;
            print(movingObj);

            if (touched)
            {
                GetComponent<Rigidbody>().isKinematic = false;
                transform.parent = null;
                beingCarried = false;
                touched = false;
            }

        }
        else
        {
            movingObj = string.Empty;
        }
    }

    public void TAKE_ITEM()
    {
        // Requires being in range and the player's object raycast currently hitting an object with
        // this name.
        if (hasPlayer && playerRay.hitForObj.transform.name == transform.name)
        {
            AudioManager.Instance.PlaySound(AudioManager.Instance.pickUp, 1);
            // Kinematic so physics does not move it while it is parented to a holder; a weaponSway
            // component with speed 20 is added here and destroyed 0.1 s after a drop.
            GetComponent<Rigidbody>().isKinematic = true;
            gameObject.AddComponent<weaponSway>().speed = 20f;
            // Parenting to placeHolder first means an itemName not listed below stays under
            // placeHolder and only moves to its position.
            transform.parent = placeHolder.transform;
            beingCarried = true;
            playerRay.dropButton.SetActive(true);

            if (itemName == "Gold Key")
            {
                transform.parent = goldenKeyHolder.transform;
                transform.position = goldenKeyHolder.transform.position;
            }
            else if (itemName == "Wooden Key")
            {
                transform.parent = woodenKeyHolder.transform;
                transform.position = woodenKeyHolder.transform.position;
            }
            else if (itemName == "Green Key")
            {
                transform.parent = greenKeyHolder.transform;
                transform.position = greenKeyHolder.transform.position;
            }            
            else if (itemName == "Red Key")
            {
                transform.parent = redKeyHolder.transform;
                transform.position = redKeyHolder.transform.position;
            }
            else if (itemName == "FireAxe")
            {
                transform.parent = fireAxeHolder.transform;
                transform.position = fireAxeHolder.transform.position;
            }
            else if (itemName == "Screwdriver")
            {
                transform.parent = screwdriverHolder.transform;
                transform.position = screwdriverHolder.transform.position;
            }
            else if (itemName == "Cutter")
            {
                transform.parent = cutterHolder.transform;
                transform.position = cutterHolder.transform.position;
            }
            else if (itemName == "LockPick")
            {
                transform.parent = lockPickHolder.transform;
                transform.position = lockPickHolder.transform.position;
            }
            else if (itemName == "Chair")
            {
                transform.parent = chairHolder.transform;
                transform.position = chairHolder.transform.position;
            }
            else
            {
                transform.position = placeHolder.transform.position;
            }
        }        
    }
    public void DROP_ITEM()
    {
        // The item leaves its holder, becomes physical again and is pushed along the camera's
        // forward direction by throwForce.
        GetComponent<Rigidbody>().isKinematic = false;
        transform.parent = null;
        beingCarried = false;
        GetComponent<Rigidbody>().AddForce(playerCam.forward * throwForce);
        Destroy(GetComponent<weaponSway>(), 0.1f);
        playerRay.dropButton.SetActive(false);
        // The landing sound plays after 0.5 s; Granny is alerted after 1.5 s.
        Invoke("RandomAudio", 0.5f);

        Invoke("COME_GRANNY", 1.5f);
        
    }
    void COME_GRANNY()
    {
        CancelInvoke("COME_GRANNY");
        // Uses the player's position at the moment this runs, not where the item landed, so Granny
        // heads toward the player.
        FindObjectOfType<Granny>().tableDropPlayerPos = player.transform.position;
        FindObjectOfType<Granny>().DropTable();
    }
    void RandomAudio()
    {
        // Skips if a clip is still playing, so quick repeated drops do not cut it off.
        if (audio.isPlaying)
        {
            return;
        }

        audio.clip = soundToPlay[Random.Range(0, soundToPlay.Length)];
        audio.Play();
    }
}
