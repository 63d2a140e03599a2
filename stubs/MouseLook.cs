// Stand-in for the engine's Standard Assets MouseLook script, written for this project: while
// enabled it turns its object by one mouse axis, yaw for "Mouse X" and pitch for "Mouse Y".
using UnityEngine;

namespace UnityStandardAssets.Characters.FirstPerson
{
    public class MouseLook : MonoBehaviour
    {
        public string axis = "Mouse X";
        public float sensitivity = 2f;

        void Update()
        {
            float turn = Input.GetAxis(axis) * sensitivity;
            transform.localRotation *= axis == "Mouse X" ? Quaternion.Euler(0, turn, 0) : Quaternion.Euler(-turn, 0, 0);
        }
    }
}
