// Stand-in for Unity's Input System package (UnityEngine.InputSystem): an action with a name and the callback context
// the host builds when it delivers a key; no devices are read.
namespace UnityEngine.InputSystem
{
    public class InputAction
    {
        public InputAction(string name) { this.name = name; }

        public string name { get; }

        public struct CallbackContext
        {
            public CallbackContext(InputAction action, bool performed)
            {
                this.action = action;
                this.performed = performed;
            }

            public InputAction action { get; }
            public bool performed { get; }
        }
    }
}
