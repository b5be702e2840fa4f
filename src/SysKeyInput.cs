/*
 * Normalises keyboard input from three sources into lowercase string key ids and funnels them all
 * through onKeyInput. The three sources are a KeyCode switch, ids passed to onKeyInputFromIOS, and
 * Input System action callbacks. In onKeyInput, "tilda" toggles the Me panel and "escape" goes to
 * the home page no matter what. Every other id is forwarded to the onUserInputEvent listeners,
 * unless StopKeyboardInput(true) has paused them.
 */
using UnityEngine;
using System;
using UnityEngine.InputSystem;
using UnityEngine.Events;

namespace TypingPro
{
    /*
     *  Sample keyboard input: key-1, key-2, ..., key-0, minus, equal, tab, q, w,...
     */
    public class SysKeyInput : MonoBehaviour
    {
        /// <summary>
        /// A serializable UnityEvent subclass, so listeners that take the key id can be wired up in
        /// the Inspector.
        /// </summary>
        [Serializable]
        public class UserInputEvent : UnityEvent<string> { }

        [SerializeField]
        public UserInputEvent onUserInputEvent;

        /// <summary>
        /// Gates only the listener event. It defaults to false, so input flows until something
        /// pauses it.
        /// </summary>
        private bool stopKeyboardInput;

        void Start()
        {

        }

        private void OnDestroy()
        {

        }
            
        /// <summary>
        /// Translates a KeyCode into the same id scheme onKeyInput expects: digits become "key-N",
        /// letters become their lowercase letter, and punctuation becomes a spelled-out name. A key
        /// with no case here is dropped without calling onKeyInput.
        /// </summary>
        private void HandleExternalInputPress(KeyCode receivedKeyCode)
        {

            Debug.Log("HandleExternalInputPress" + receivedKeyCode.ToString() + " ..............");
            switch (receivedKeyCode)
            {
                // Number-row ids carry a "key-" prefix, so the 1 key arrives as "key-1", not "1".
                case KeyCode.Alpha1:
                    onKeyInput("key-1");
                    break;
                case KeyCode.Alpha2:
                    onKeyInput("key-2");
                    break;
                case KeyCode.Alpha3:
                    onKeyInput("key-3");
                    break;
                case KeyCode.Alpha4:
                    onKeyInput("key-4");
                    break;
                case KeyCode.Alpha5:
                    onKeyInput("key-5");
                    break;
                case KeyCode.Alpha6:
                    onKeyInput("key-6");
                    break;
                case KeyCode.Alpha7:
                    onKeyInput("key-7");
                    break;
                case KeyCode.Alpha8:
                    onKeyInput("key-8");
                    break;
                case KeyCode.Alpha9:
                    onKeyInput("key-9");
                    break;
                case KeyCode.Alpha0:
                    onKeyInput("key-0");
                    break;
                case KeyCode.Minus:
                    onKeyInput("minus");
                    break;
                case KeyCode.Equals:
                    onKeyInput("equal");
                    break;
                case KeyCode.Tab:
                    onKeyInput("tab");
                    break;

                // "space" is the id that SSImage.OnKeyDown checks for to leave the entry screen.
                case KeyCode.Space:
                    onKeyInput("space");
                    break;

                case KeyCode.Backslash:
                    onKeyInput("backslash");
                    break;
                // The id is spelled "tilda". onKeyInput matches exactly this spelling to toggle
                // the Me panel, so the two strings must change together.
                case KeyCode.Tilde:
                    onKeyInput("tilda");
                    break;
                case KeyCode.Q:
                    onKeyInput("q");
                    break;
                case KeyCode.W:
                    onKeyInput("w");
                    break;
                case KeyCode.E:
                    onKeyInput("e");
                    break;
                case KeyCode.R:
                    onKeyInput("r");
                    break;
                case KeyCode.T:
                    onKeyInput("t");
                    break;
                case KeyCode.Y:
                    onKeyInput("y");
                    break;
                case KeyCode.U:
                    onKeyInput("u");
                    break;
                case KeyCode.I:
                    onKeyInput("i");
                    break;
                case KeyCode.O:
                    onKeyInput("o");
                    break;
                case KeyCode.P:
                    onKeyInput("p");
                    break;
                case KeyCode.LeftBracket:
                    onKeyInput("open-bracket");
                    break;
                case KeyCode.RightBracket:
                    onKeyInput("close-bracket");
                    break;
                case KeyCode.A:
                    onKeyInput("a");
                    break;
                case KeyCode.S:
                    onKeyInput("s");
                    break;
                case KeyCode.D:
                    onKeyInput("d");
                    break;
                case KeyCode.F:
                    onKeyInput("f");
                    break;
                case KeyCode.G:
                    onKeyInput("g");
                    break;
                case KeyCode.H:
                    onKeyInput("h");
                    break;
                case KeyCode.J:
                    onKeyInput("j");
                    break;
                case KeyCode.K:
                    onKeyInput("k");
                    break;
                case KeyCode.L:
                    onKeyInput("l");
                    break;
                case KeyCode.Semicolon:
                    onKeyInput("semicolon");
                    break;

                case KeyCode.Quote:
                    onKeyInput("quote");
                    break;
                // Only Return maps to "enter"; there is no case for KeypadEnter.
                case KeyCode.Return://Enter
                    onKeyInput("enter");
                    break;

                // Left and right Shift get distinct ids, so listeners can tell the two apart.
                case KeyCode.LeftShift:
                    onKeyInput("shift-left");
                    break;
                case KeyCode.Z:
                    onKeyInput("z");
                    break;
                case KeyCode.X:
                    onKeyInput("x");
                    break;
                case KeyCode.C:
                    onKeyInput("c");
                    break;
                case KeyCode.V:
                    onKeyInput("v");
                    break;
                case KeyCode.B:
                    onKeyInput("b");
                    break;
                case KeyCode.N:
                    onKeyInput("n");
                    break;
                case KeyCode.M:
                    onKeyInput("m");
                    break;
                case KeyCode.Comma://,
                    onKeyInput("comma");
                    break;
                case KeyCode.Period://.
                    onKeyInput("dot");
                    break;
                case KeyCode.Slash:
                    onKeyInput("slash");
                    break;
                case KeyCode.RightShift:
                    onKeyInput("shift-right");
                    break;
                // Escape becomes "escape", which onKeyInput turns into a jump to the home page.
                case KeyCode.Escape:
                    //回首页
                    onKeyInput("escape");
                    break;

            }
        }

        /// <summary>
        /// The id "empty" is discarded here; every other id goes straight into onKeyInput.
        /// </summary>
        public void onKeyInputFromIOS(string kId)
        {
            if(kId == "empty"){
                return;
            }
            onKeyInput(kId);
        }

        /// <summary>
        /// Set to true to mute ordinary keys; "tilda" and "escape" keep working while muted.
        /// </summary>
        public void StopKeyboardInput(bool val){
            stopKeyboardInput = val;
        }


        /// <summary>
        /// The special ids are checked before the pause flag, so pausing never blocks the Me panel
        /// toggle or the home shortcut. Example: with input stopped, "a" returns early, while
        /// "escape" still calls ShowPageHome.
        /// </summary>
        public void onKeyInput(string kId)
        {
            if (kId == "tilda")
            {
                SystemMgr.Singleton.OnShowMePanel();
            }
            else if ("escape" == kId)
            {
                SystemMgr.Singleton.ShowPageHome();
            }
            else
            {
                if (stopKeyboardInput)
                {
                    return;
                }
                if (null != onUserInputEvent)
                {
                    onUserInputEvent.Invoke(kId);
                }
            }
        }

        /// <summary>
        /// The action's name is used as the key id, so actions must be named in the same scheme
        /// ("key-1", "space", and so on). Only the performed phase is forwarded, so started and
        /// canceled callbacks for the same press add no extra ids.
        /// </summary>
        public void onKeyboardInput(InputAction.CallbackContext ctx)
        {
            if (ctx.performed)
            {
                onKeyInput(ctx.action.name);
            }
        }
    }
}
