/*
 * Reports the start cliff's own position and rotation, which GFloat uses as the player's starting
 * pose.
 */
using UnityEngine;

namespace TypingPro
{
    public class StartCliff : MonoBehaviour
    {
        public Vector3 GetPos()
        {
            return this.transform.position;
        }

        public Quaternion GetRotate()
        {
            return this.transform.rotation;
        }
    }
}
