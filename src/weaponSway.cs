using UnityEngine;

/// <summary>
/// Eases a carried item toward where it started in its holder, offset against the mouse.
/// </summary>
public class weaponSway : MonoBehaviour
{
    public float speed;
    public float amount = 0.02f;
    Vector3 startPos;

    // Start runs a step after Obj adds this, once the item sits in its holder.
    void Start()
    {
        startPos = transform.localPosition;
    }

    // Update is called once per frame
    void Update()
    {
        Vector3 target = startPos - new Vector3(Input.GetAxis("Mouse X"), Input.GetAxis("Mouse Y"), 0) * amount;
        transform.localPosition = Vector3.Lerp(transform.localPosition, target, speed * Time.deltaTime);
    }
}
