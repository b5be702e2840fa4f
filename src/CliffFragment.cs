/*
 * Drives the shattered-ice effect by switching a list of fragment rigidbodies between frozen and
 * falling, with an underlying floor body that drops last. FragmentMe gives a short shake, freezing
 * the pieces again after 0.2 seconds. FragmentMeEnd lets them fall for good, drops the floor after
 * one second and destroys the object after three, so the stored callback runs from OnDestroy.
 */
using System.Collections.Generic;
using UnityEngine;

namespace TypingPro
{
    public class CliffFragment : MonoBehaviour
    {
        [SerializeField]
        private List<Rigidbody> rigFragments = new List<Rigidbody>();

        [SerializeField]
        private Rigidbody underFloor;

        public void FragmentMe()
        {
            for (int i = 0; i < rigFragments.Count; i++)
            {
                rigFragments[i].isKinematic = false;
                rigFragments[i].useGravity = true;
            }
            // Cancelling pending invokes makes a repeated hit restart the 0.2 s freeze timer
            // rather than stack several of them.
            CancelInvoke();
            Invoke("StopFragment", 0.2f);
        }

        private System.Action failedFxEnd;
        public void FragmentMeEnd(System.Action onFailedFxEnd)
        {
            failedFxEnd = onFailedFxEnd;
            for (int i = 0; i < rigFragments.Count; i++)
            {
                rigFragments[i].isKinematic = false;
                rigFragments[i].useGravity = true;
            }
            Invoke("FallFloor", 1f);
            Destroy(this.gameObject, 3f);
        }

        void OnDestroy()
        {
            failedFxEnd?.Invoke();
        }

        void StopFragment()
        {
            for (int i = 0; i < rigFragments.Count; i++)
            {
                rigFragments[i].isKinematic = true;
                rigFragments[i].useGravity = false;
            }
        }

        private void FallFloor()
        {
            underFloor.isKinematic = false;
            underFloor.useGravity = true;
        }
    }
}
