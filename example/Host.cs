// The host's part of TypingPro (what Unity's player does): loads the scene, runs frames, delivers typed keys and
// clicks, and reports the texts on screen.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.InputSystem;

namespace TypingPro.Example
{
    /// <summary>
    /// Test driver: each command runs frames on Engine and returns the text lines that changed on
    /// screen.
    /// </summary>
    public class Host
    {
        /// <summary>
        /// Seconds of frames run after each key, after each click and at start.
        /// </summary>
        public const float KeySeconds = 0.2f;

        /// <summary>
        /// The last text reported for each component; Changes compares against it. Components that
        /// are no longer active are dropped from it.
        /// </summary>
        readonly Dictionary<Component, string> shown = new Dictionary<Component, string>();

        public SceneBuilder Scene { get; private set; }

        // Builds the scene as Unity loads it (Awake for all); no frame has run yet.
        public void Build()
        {
            Scene = new SceneBuilder();
            Scene.Build();
        }

        // Builds the scene and runs the first frames (the data loads).
        public void Start()
        {
            Build();
            Engine.Run(KeySeconds);
        }

        /// <summary>
        /// An empty line only reports changes. Any first word that is not a known command makes the
        /// whole line a list of key ids, each followed by KeySeconds of frames, so "a s d" runs 0.6
        /// s.
        /// </summary>
        public IEnumerable<string> Command(string line)
        {
            var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
            if (words.Length == 0) return Changes();
            switch (words[0])
            {
                case "wait":
                    Engine.Run(float.Parse(words[1], CultureInfo.InvariantCulture));
                    break;
                case "screen":
                    // Returns without calling Changes, so the next report still includes changes
                    // seen here.
                    return Texts().Where(t => t.text != "").Select(t => t.path + ": " + t.text).ToList();
                case "show":
                    // Changes is taken before the value is appended, so the shown value always
                    // comes last.
                    return Changes().Append(words[1] + ": " + Show(words[1])).ToList();
                case "click":
                    Click(words[1], words.Skip(2).ToArray());
                    Engine.Run(KeySeconds);
                    break;
                default:
                    foreach (var id in words) Key(id);
                    break;
            }
            return Changes();
        }

        // A key as the Input System delivers it, followed by 0.2 s of frames.
        public void Key(string id)
        {
            Find<SysKeyInput>().onKeyboardInput(new InputAction.CallbackContext(new InputAction(id), true));
            Engine.Run(KeySeconds);
        }

        // What a click on a UI button or slider wired to that method does.
        public object Click(string target, params string[] args)
        {
            // The method name is what follows the last dot. A target with no dot gives dot = -1,
            // and Substring(0, -1) throws.
            int dot = target.LastIndexOf('.');
            string method = target.Substring(dot + 1);
            var comp = Target(target.Substring(0, dot));
            // Picks the first method with this name and argument count. Overloads are told apart
            // only by how many arguments they take.
            var mi = comp.GetType().GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                .FirstOrDefault(m => m.Name == method && m.GetParameters().Length == args.Length)
                ?? throw new ArgumentException("no method " + method + " with " + args.Length + " args on " + comp.GetType().Name);
            var ps = mi.GetParameters();
            var values = new object[args.Length];
            for (int i = 0; i < args.Length; i++)
            {
                var pt = ps[i].ParameterType;
                // Conversion order: an enum from its name, byte[] as the contents of the file at
                // that path, a delegate bound through Bound, anything else by ChangeType with
                // invariant culture.
                values[i] = pt.IsEnum ? Enum.Parse(pt, args[i]) : pt == typeof(byte[]) ? File.ReadAllBytes(args[i])
                    : typeof(Delegate).IsAssignableFrom(pt) ? Bound(pt, args[i]) : Convert.ChangeType(args[i], pt, CultureInfo.InvariantCulture);
            }
            return mi.Invoke(comp, values);
        }

        // a `<Type>.<Method>` argument: that method of the first active component of that type, as a callback
        static Delegate Bound(Type delegateType, string target)
        {
            int dot = target.LastIndexOf('.');
            return Delegate.CreateDelegate(delegateType, Target(target.Substring(0, dot)), target.Substring(dot + 1));
        }

        // A value the screen shows without text (a slider, a colour, an image, whether something is shown): the
        // fields or properties after the first dot, read one after another from `<Type>[#n]`.
        public static object Show(string target)
        {
            var names = target.Split('.');
            object o = Target(names[0]);
            const BindingFlags all = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
            for (int i = 1; i < names.Length && o != null; i++)
            {
                var t = o.GetType();
                while (t.GetField(names[i], all) == null && t.GetProperty(names[i], all) == null && t.BaseType != null) t = t.BaseType;
                var f = t.GetField(names[i], all);
                var p = f == null ? t.GetProperty(names[i], all) ?? throw new ArgumentException("no " + names[i]) : null;
                o = f != null ? f.GetValue(o) : p.GetValue(o);
            }
            // Floats use invariant culture so the text is "0.5" whatever the locale; a null value
            // prints as "null".
            return o is float v ? v.ToString(CultureInfo.InvariantCulture) : o ?? "null";
        }

        // `<Type>` or `<Type>#<n>`: the first (or n-th, from 0) active component of that type in scene order
        static Component Target(string spec)
        {
            var parts = spec.Split('#');
            // The index counts from 0, so "Text#2" is the third match.
            int n = parts.Length > 1 ? int.Parse(parts[1]) : 0;
            // ElementAtOrDefault gives null past the end, which turns into the exception.
            return Engine.ActiveComponents().Where(c => IsType(c.GetType(), parts[0])).ElementAtOrDefault(n)
                ?? throw new ArgumentException("no active " + spec);
        }

        /// <summary>
        /// Compares the class name and every base class name, so a base name also matches
        /// subclasses. Interfaces never match.
        /// </summary>
        static bool IsType(Type t, string name)
        {
            for (; t != null; t = t.BaseType)
            {
                if (t.Name == name) return true;
            }
            return false;
        }

        // The first active component of that type in scene order.
        public static T Find<T>() where T : Component => Engine.ActiveComponents().OfType<T>().FirstOrDefault();

        // Every active text, in scene order, with its GameObject path.
        public static List<(Component comp, string path, string text)> Texts()
        {
            var list = new List<(Component, string, string)>();
            foreach (var c in Engine.ActiveComponents())
            {
                string text = c is UnityEngine.UI.Text t ? t.text : c is TMPro.TMP_Text tmp ? tmp.text : null;
                // the games' lives (heads) and the monster's HP (a filled bar) are pictures: shown as text
                if (c is GLifeCount lc) text = "lives " + SceneBuilder.Get<List<PlayerHead>>(lc, "playerHeads").Count;
                // fillAmount 0.456 shows as "HP 46%".
                if (c is HPBar hp) text = "HP " + Mathf.RoundToInt(SceneBuilder.Get<UnityEngine.UI.Image>(hp, "hpVal").fillAmount * 100) + "%";
                // Newlines are escaped so each text stays on one output line.
                if (text != null) list.Add((c, PathOf(c.transform), text.Replace("\n", "\\n")));
            }
            return list;
        }

        public static string PathOf(Transform t) => t.parent == null ? t.name : PathOf(t.parent) + "/" + t.name;

        // The active texts that changed (or appeared) since the last call, one line each.
        public List<string> Changes()
        {
            var now = Texts();
            var lines = new List<string>();
            var seen = new HashSet<Component>();
            foreach (var (comp, path, text) in now)
            {
                seen.Add(comp);
                // A component seen for the first time is reported only if its text is non-empty. A
                // known one is reported on any change, including a change to "".
                if (shown.TryGetValue(comp, out var old) ? old != text : text != "") lines.Add(path + ": " + text);
                shown[comp] = text;
            }
            // ToList copies the keys before removal, since the dictionary cannot change while it
            // is enumerated. A component that comes back is treated as new.
            foreach (var gone in shown.Keys.Where(k => !seen.Contains(k)).ToList()) shown.Remove(gone);
            return lines;
        }
    }
}
