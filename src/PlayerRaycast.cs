using UnityEngine;

/// <summary>
/// The player's hands: a 3-unit ray from the camera finds what the player faces. A tap takes
/// items, presses keypad keys, opens doors and cuts cables or wood with the right tool; the drop
/// and key buttons throw the carried item or use it on a lock.
/// </summary>
public class PlayerRaycast : MonoBehaviour
{
    public GameObject keyButton;
    public GameObject dropButton;
    [HideInInspector] public bool hidden;
    [HideInInspector] public Vector3 hiddenPos;
    [HideInInspector] public Hiddenable hiddenable;
    [HideInInspector] public RaycastHit hitForKey;
    [HideInInspector] public RaycastHit hitForObj;
    [HideInInspector] public Obj obj;
    Transform cam;

    void Start()
    {
        cam = GameObject.Find("Cam").transform;
        keyButton.SetActive(false);
        dropButton.SetActive(false);
    }

    // Update is called once per frame
    void Update()
    {
        hidden = hiddenable != null && hiddenable.hidden;
        if (hidden)
        {
            hiddenPos = hiddenable.hiddenPoint.position;
        }

        Physics.Raycast(cam.position, cam.forward, out hitForKey, 3);

        if (Input.GetButtonDown("Fire1") && Physics.Raycast(cam.position, cam.forward, out hitForObj, 3))
        {
            Transform hit = hitForObj.transform;
            if (hit.GetComponent<Obj>() != null && obj == null)
            {
                Obj item = hit.GetComponent<Obj>();
                item.TAKE_ITEM();
                if (item.beingCarried)
                {
                    obj = item;
                }
            }
            else if (hit.GetComponent<Key>() != null)
            {
                hit.GetComponent<Key>().Pressed();
            }
            else if (hit.tag == "Door")
            {
                if (hit.GetComponent<Interactable>().locked)
                {
                    AudioManager.Instance.PlaySound(AudioManager.Instance.lockedSound, 1f);
                }
                else
                {
                    Animator door = hit.GetComponent<Animator>();
                    door.SetBool("open", !door.GetBool("open"));
                    AudioManager.Instance.PlaySound(AudioManager.Instance.doorOpenSound, 1f);
                }
            }
            else if (hit.tag == "Cable" && Carries("Cutter"))
            {
                // CableManager sees the fence cable go; a camera's cable tells its camera.
                hit.gameObject.SetActive(false);
                if (hit.GetComponent<Cutted>() != null)
                {
                    hit.GetComponent<Cutted>().cutted();
                }
            }
            else if (hit.tag == "Wood" && Carries("FireAxe"))
            {
                AudioManager.Instance.PlaySound(AudioManager.Instance.woodDemolishSound, 1f);
                hit.gameObject.SetActive(false);
                FindObjectOfType<EndGameManager>().wood = true;
            }
        }
    }

    bool Carries(string itemName)
    {
        return obj != null && obj.itemName == itemName;
    }

    public void DROP_BTN()
    {
        obj.DROP_ITEM();
        obj = null;
    }

    /// <summary>
    /// Uses the carried key on the lock the player faces. The gold key opens the exit, which
    /// GoldenKeyLock and EndGameManager act on; any other key drops its lock. The key is used up.
    /// </summary>
    public void KEY_BTN()
    {
        KeyLock keyLock = hitForKey.transform.GetComponent<KeyLock>();
        keyLock.keyInteractable.locked = false;
        if (obj.itemName == "Gold Key")
        {
            FindObjectOfType<EndGameManager>().goldenKey = true;
        }
        else
        {
            keyLock.ADDRIGIDBODY();
        }
        Destroy(obj.gameObject);
        obj = null;
        keyButton.SetActive(false);
        dropButton.SetActive(false);
    }
}
