/*
 * Destroys its object once its y position drops below deepZ, checked every frame.
 */
using UnityEngine;

namespace TypingPro
{
    public class LowDelete : MonoBehaviour
    {
        [SerializeField]
        private float deepZ = -5f;

        void Update()
        {
            if (this.transform.position.y < deepZ)
                Destroy(this.gameObject);
        }
    }
}
