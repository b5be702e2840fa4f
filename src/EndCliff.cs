/*
 * Marks the goal cliff: it can be moved to a spot, and reports the pose of a child point where the
 * player lands.
 */
using UnityEngine;

namespace TypingPro
{
    public class EndCliff : MonoBehaviour
    {
        [SerializeField]
        private Transform playerPos;

        public void SetPos(Vector3 pos)
        {
            this.transform.position = pos;
        }

        public Vector3 GetPos()
        {
            return playerPos.position;
        }

        public Quaternion GetRotate()
        {
            return playerPos.rotation;
        }
    }
}
