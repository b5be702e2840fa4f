// The scene of TypingPro as Unity would load it (no scene file exists): the objects, their wiring, the lists and
// sizes the scripts need, and the prefab templates. Every other unset [SerializeField] gets a component (or blank
// art) of its own, made generically and named after its field.
using System;
using System.Collections.Generic;
using System.Reflection;
using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;

namespace TypingPro.Example
{
    /// <summary>
    /// Builds the whole scene in one Build call. It makes the objects and wires the fields the
    /// scripts expect by name through reflection (Set/Get), fills every field still left null with
    /// a generated placeholder, then hands Root to Engine.Load.
    /// </summary>
    public class SceneBuilder
    {
        /// <summary>
        /// Instance fields of any visibility; Fill adds DeclaredOnly and walks the base types
        /// itself, so private fields declared on base classes are reached too.
        /// </summary>
        const BindingFlags Fields = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;

        /// <summary>
        /// 52 key ids, row by row (13, 14, 12, 12, 1); Rows() turns them into the KKeyRow lists of
        /// KeyboardKeys and of each StatsKeyboard, and the same ids give tkCharDatas its sprites.
        /// </summary>
        static readonly string[][] KeyRows =
        {
            new[] { "tilda", "key-1", "key-2", "key-3", "key-4", "key-5", "key-6", "key-7", "key-8", "key-9", "key-0", "minus", "equal" },
            new[] { "tab", "q", "w", "e", "r", "t", "y", "u", "i", "o", "p", "open-bracket", "close-bracket", "backslash" },
            new[] { "a", "s", "d", "f", "g", "h", "j", "k", "l", "semicolon", "quote", "enter" },
            new[] { "shift-left", "z", "x", "c", "v", "b", "n", "m", "comma", "dot", "slash", "shift-right" },
            new[] { "space" },
        };

        public GameObject Root;
        public SystemMgr SystemMgr;
        /// <summary>
        /// Each component made by Template, kept because templates have no parent under Root, so
        /// the FillDeep(Root) pass would not reach them.
        /// </summary>
        readonly List<Component> templates = new List<Component>();

        /// <summary>
        /// The order matters: Fill only touches fields that are still null, so every explicit
        /// wiring must happen before the FillDeep passes or a generated placeholder would stand in
        /// its place; Engine.Load runs last, on the finished hierarchy.
        /// </summary>
        public void Build()
        {
            // Engine state and both singletons are reset before any object is made, so nothing
            // from an earlier Build stays reachable through them.
            Engine.Reset();
            SystemMgr.Singleton = null;
            GKismet.Singleton = null;
            Root = new GameObject("Scene");

            // The canvas is 1920×1080; the splash, the main UI and the popup mask all match that
            // size.
            var canvasGo = Child("Canvas", Root, 1920, 1080);
            var gk = Add<GKismet>("GKismet", Root);
            gk.canvas = canvasGo.AddComponent<Canvas>();
            gk.uiRoot = canvasGo.transform;

            var sysGo = Child("SystemMgr", Root);
            var mgr = SystemMgr = sysGo.AddComponent<SystemMgr>();
            mgr.jsonReader = sysGo.AddComponent<JsonReader>();
            mgr.userData = sysGo.AddComponent<UserData>();
            // Set reaches private fields by name, which is why most wiring goes through it; a
            // misspelled name throws MissingFieldException during Build.
            Set(mgr, "authDlg", sysGo.AddComponent<PubAuth.AuthDlg>());
            var sound = Add<SndFxMgr>("sndFxMgr", sysGo);
            Set(mgr, "sndFxMgr", sound);
            Set(sound, "soundPlayerPrefab", Template<SoundPlayer>());
            // 20 blank clips named clip0 to clip19; the head sprites below are likewise head0 to
            // head7.
            Set(sound, "audioClips", Blanks<AudioClip>("clip", 20));
            Set(mgr, "spriteHeads", Blanks<Sprite>("head", 8));
            var tkc = new List<TKCData>();
            foreach (var row in KeyRows)
            {
                // Each key id gets two 60×100 sprites, e.g. "q" and "q-bg", so 52 entries come
                // from KeyRows.
                foreach (var id in row) tkc.Add(new TKCData { keyId = id, tkChar = Art(id, 60, 100), tkCharBg = Art(id + "-bg", 60, 100) });
            }
            // "escape" is not in KeyRows, so it gets character art (entry 53) but no key on the
            // on-screen keyboards.
            tkc.Add(new TKCData { keyId = "escape", tkChar = Art("escape", 60, 100), tkCharBg = Art("escape-bg", 60, 100) });
            Set(mgr, "tkCharDatas", tkc);

            // splash
            var splash = Child("Splash", canvasGo, 1920, 1080);
            var ssImage = splash.AddComponent<SSImage>();
            Set(ssImage, "surfaceImgs", new List<Image> { Add<Image>("surface0", splash, 1920, 1080) });
            Set(mgr, "txtEnterTips", Add<Text>("txtEnterTips", splash));
            Set(mgr, "txtEnterVersion", Add<Text>("txtEnterVersion", splash));

            // main UI
            var main = Child("MainUI", canvasGo, 1920, 1080);
            // Splash first, MainUI second.
            Set(mgr, "screenObjs", new List<GameObject> { splash, main });
            var topBar = Add<TopBar>("TopBar", main, 1920, 200);
            // Makes panelModule holding a Text moduleLabel, then panelLesson holding lessonLabel,
            // and sets all four on the TopBar.
            foreach (var (panel, label) in new[] { ("panelModule", "moduleLabel"), ("panelLesson", "lessonLabel") })
            {
                var panelGo = Child(panel, topBar.gameObject);
                Set(topBar, panel, panelGo);
                Set(topBar, label, Add<Text>(label, panelGo));
            }
            var pageHome = Add<PageHome>("PageHome", main, 1920, 880);
            var pageVideo = Add<PageVideo>("PageVideo", main, 1920, 880);
            var pageTyping = Add<PageTyping>("PageTyping", main, 1920, 880);
            Set(mgr, "topBar", topBar);
            Set(mgr, "pageHome", pageHome);
            Set(mgr, "pageVideo", pageVideo);
            Set(mgr, "pageTyping", pageTyping);

            BuildHome(pageHome);
            var typing = BuildTyping(pageTyping);
            // The typing page is filled ahead of the rest because MePanel below reads audioBGM
            // from GFloat and GMonster, a field that only Fill creates.
            FillDeep(pageTyping.gameObject);
            Set(mgr, "keyboardKeys", Get<KeyboardKeys>(pageTyping, "keyboardKeys"));

            var popMask = Add<PopMask>("PopMask", main, 1920, 1080);
            var mePanel = Add<MePanel>("MePanel", main, 1344, 630);
            Set(mgr, "popMask", popMask);
            Set(mgr, "mePanel", mePanel);
            // MePanel gets eight head sprites of its own, separate objects from those given to
            // SystemMgr.
            Set(mePanel, "spriteHeads", Blanks<Sprite>("head", 8));
            Set(mePanel, "audioGFloat", Get<AudioSource>(Get<object>(typing.gfloat, "gFloat"), "audioBGM"));
            Set(mePanel, "audioGMonster", Get<AudioSource>(Get<object>(typing.gmonster, "gMonster"), "audioBGM"));
            Set(mePanel, "statsKeyboardAcc", StatsKeyboard("statsKeyboardAcc", mePanel.gameObject));
            Set(mePanel, "statsKeyboardTtl", StatsKeyboard("statsKeyboardTtl", mePanel.gameObject));
            // Made and set explicitly, so Fill leaves it alone; it starts inactive.
            var clear = Child("btnClearAllData", mePanel.gameObject);
            clear.SetActive(false);
            Set(mePanel, "btnClearAllData", clear);
            Set(mePanel, "leftDataClearnLabel", Add<Text>("leftDataClearnLabel", clear));

            var input = Add<SysKeyInput>("sysKeyInput", sysGo);
            // The event is created here, not left to Fill, because listeners are added before any
            // Fill pass runs.
            input.onUserInputEvent = new SysKeyInput.UserInputEvent();
            input.onUserInputEvent.AddListener(ssImage.OnKeyDown);
            input.onUserInputEvent.AddListener(pageHome.OnKeyDown);
            input.onUserInputEvent.AddListener(pageVideo.OnKeyDown);
            // Listener order is splash, home, video, then the five widgets in typing.widgets;
            // WidgetPractice is not among them.
            foreach (var w in typing.widgets) input.onUserInputEvent.AddListener(w.OnKeyDown);
            Set(mgr, "sysKeyInput", input);

            // MainUI starts inactive, so only the splash is active when the engine loads.
            main.SetActive(false);
            // Fills everything under Root not yet filled, including objects Fill itself creates,
            // since FillDeep visits children after filling their parent.
            FillDeep(Root);
            // Templates last, after their own wiring is done, so Fill only adds what was left
            // unset.
            foreach (var c in templates) FillDeep(c.gameObject);
            Engine.Load(Root);
        }

        /// <summary>
        /// The home grid: a controller over a scroller, with cell templates chained SHCellView →
        /// SHRowCellView and a separate heading template.
        /// </summary>
        void BuildHome(PageHome page)
        {
            var ctrl = Add<SHScrollerCtrlr>("homeGridCtrlr", page.gameObject, 1920, 800);
            ctrl.scroller = Add<EnhancedScroller>("scroller", ctrl.gameObject, 1920, 800);
            // rectMe is the scroller's transform here, not the controller's own one that Fill
            // would have chosen.
            Set(ctrl, "rectMe", ctrl.scroller.transform);
            var row = Template<SHRowCellView>();
            var cell = Template<SHCellView>();
            Set(cell, "rowCellViewPrefab", row);
            Set(cell, "hLayoutGroup", cell.gameObject.AddComponent<HorizontalLayoutGroup>());
            Set(row, "spriteStars", Blanks<Sprite>("stars", 6));
            ctrl.cellViewPrefab = cell;
            ctrl.cellViewHeadingPrefab = Template<SHCellViewHeading>();
            Set(page, "homeGridCtrlr", ctrl);
        }

        /// <summary>
        /// What BuildTyping returns for the rest of Build: the widgets that get key input, and the
        /// two game widgets whose background audio MePanel uses.
        /// </summary>
        public class Typing
        {
            public List<WidgetBase> widgets = new List<WidgetBase>();
            public WidgetGFloat gfloat;
            public WidgetGMonster gmonster;
        }

        /// <summary>
        /// Every typing widget and helper is a child of the page; shared pieces (summary, goodJob,
        /// topTips) are made once and set on each user.
        /// </summary>
        Typing BuildTyping(PageTyping page)
        {
            var go = page.gameObject;
            var t = new Typing();
            Set(page, "rectContent", Child("rectContent", go, 1920, 880).transform);
            var keys = Add<KeyboardKeys>("keyboardKeys", go, 900, 300);
            Set(keys, "keyItemPrefab", Template<KeyItem>());
            Set(keys, "kKeyRows", Rows());
            // rectKeyboard and transKeyboard are the same transform.
            keys.rectKeyboard = Child("rectKeyboard", keys.gameObject, 900, 300).transform;
            Set(keys, "transKeyboard", keys.rectKeyboard);
            var handBtns = Child("rectHandSwichBtns", keys.gameObject);
            Set(keys, "rectHandSwichBtns", handBtns.transform);
            var btns = new List<HandBtn>();
            // Five HandBtn children, in this order, become rectHandBtns.
            foreach (var n in new[] { "handLeft", "handRight", "handBoth", "handHide", "handNothing" }) btns.Add(Add<HandBtn>(n, handBtns));
            Set(keys, "rectHandBtns", btns);
            Set(page, "keyboardKeys", keys);

            var summary = Add<WidgetSummary>("summary", go, 1920, 880);
            var stars = Add<SumStars>("sumStars", summary.gameObject);
            var starList = new List<SumStar>();
            for (int i = 0; i < 5; i++) starList.Add(Add<SumStar>("star" + i, stars.gameObject));
            Set(stars, "sumStars", starList);
            Set(summary, "sumStars", stars);
            var tips = Add<TypingBottomTips>("typingBottomTips", go, 900, 100);
            Set(page, "typingBottomTips", tips);
            Set(page, "rectBottomTips", tips.transform);
            // One goodJob object is shared by the page and WidgetLearn, and one summary by the
            // page, review, float and monster widgets.
            var goodJob = Add<WidgeGoodJob>("goodJob", go);
            var topTips = Add<TopTips>("topTips", go);
            Set(page, "summary", summary);
            Set(page, "goodJob", goodJob);

            var wk = Add<WidgetKeys>("widgetKeys", go, 900, 600);
            var wl = Add<WidgetLearn>("widgetLearn", go, 900, 150);
            var learnContent = Child("rectContent", wl.gameObject, 900, 150);
            Set(wl, "rectContent", learnContent.transform);
            Set(wl, "horizontal", learnContent.AddComponent<HorizontalLayoutGroup>());
            Set(wl, "keyCharPrefab", Template<KeyChar>());
            Set(wl, "goodJob", goodJob);
            var wr = Add<WidgetReview>("widgetReview", go, 900, 600);
            // The review content is both the ScrollRect content and the parent of the focus line.
            var reviewContent = Child("rectContent", wr.gameObject, 900, 600);
            Set(wr, "rectContent", reviewContent.transform);
            Set(wr, "focusLine", Add<TKCFocusLine>("focusLine", reviewContent));
            var scroll = wr.gameObject.AddComponent<ScrollRect>();
            scroll.content = reviewContent.transform;
            Set(wr, "scrollRect", scroll);
            Set(wr, "tkcPrefab", Template<TextKeyChar>());
            Set(wr, "wordRangePrefab", Template<TKCWordRange>());
            Set(wr, "summary", summary);
            var wp = Add<WidgetPractice>("widgetPractice", go, 900, 600);

            var wf = t.gfloat = Add<WidgetGFloat>("widgetGFloat", go, 1920, 880);
            var gfloat = Add<GFloat>("gFloat", wf.gameObject);
            var ice = Template<IceFloat>();
            var cliff = Template<CliffFragment>();
            var frags = new List<Rigidbody>();
            // The cliff template carries three Rigidbody fragments, cloned with it wherever it is
            // instantiated.
            for (int i = 0; i < 3; i++) frags.Add(Add<Rigidbody>("fragment" + i, cliff.gameObject));
            Set(cliff, "rigFragments", frags);
            Set(ice, "cliffFragmentPrefab", cliff);
            Set(gfloat, "iceFloatPrefab", ice);
            Set(wf, "gFloat", gfloat);
            var life = Add<GLifeCount>("lifeCount", wf.gameObject);
            Set(life, "playerHeadPrefab", Template<PlayerHead>());
            Set(wf, "lifeCount", life);
            Set(wf, "summary", summary);

            var wm = t.gmonster = Add<WidgetGMonster>("widgetGMonster", go, 1920, 880);
            var boxes = new List<CharBox>();
            for (int i = 0; i < 8; i++) boxes.Add(Add<CharBox>("charBox" + i, wm.gameObject));
            Set(wm, "charBoxes", boxes);
            var gmonster = Add<GMonster>("gMonster", wm.gameObject);
            Set(wm, "gMonster", gmonster);
            // Both marks are 1×1 under GMonster, at local x = 6 and x = 3.
            Set(gmonster, "monsterPos", Child("monsterPos", gmonster.gameObject, 1, 1, 6).transform);
            Set(gmonster, "monsterEndPos", Child("monsterEndPos", gmonster.gameObject, 1, 1, 3).transform);
            var sergeant = Add<Sergeant>("gSergeant", gmonster.gameObject);
            Set(gmonster, "gSergeant", sergeant);
            var parts = new List<BodyParts>();
            // Three BodyParts, each with three child objects, named part0_0 to part2_2.
            for (int p = 0; p < 3; p++)
            {
                var bp = new BodyParts();
                for (int i = 0; i < 3; i++) bp.lstParts.Add(Child("part" + p + "_" + i, sergeant.gameObject));
                parts.Add(bp);
            }
            Set(sergeant, "bodyParts", parts);
            var bloods = new List<ParticleSystem>();
            for (int i = 0; i < 3; i++) bloods.Add(Add<ParticleSystem>("blood" + i, sergeant.gameObject));
            Set(sergeant, "particleBloods", bloods);
            var ani = sergeant.gameObject.AddComponent<Animator>();
            ani.AddAnimationEvent("Attack", "OnAttackPlayer", 1f);
            Set(sergeant, "ani", ani);
            // The HP bar sits under the widget, not the sergeant, and follows it through
            // attachTrans.
            var hp = Add<HPBar>("hPBar", wm.gameObject);
            Set(hp, "attachTrans", sergeant.transform);
            Set(sergeant, "hPBar", hp);
            Set(wm, "summary", summary);

            // topTips goes to five widgets; WidgetPractice is not given one.
            foreach (var w in new WidgetBase[] { wk, wl, wr, wf, wm }) Set(w, "topTips", topTips);
            // The page gets all six widgets by field name, WidgetPractice included.
            foreach (var (name, w) in new (string, WidgetBase)[] { ("widgetKeys", wk), ("widgetLearn", wl), ("widgetReview", wr), ("widgetPractice", wp), ("widgetGFloat", wf), ("widgetGMonster", wm) }) Set(page, name, w);
            t.widgets.AddRange(new WidgetBase[] { wk, wl, wr, wf, wm });
            return t;
        }

        /// <summary>
        /// Each call makes its own StatsKeyItem template with a red-to-green gradient (red at 0,
        /// green at 1).
        /// </summary>
        StatsKeyboard StatsKeyboard(string name, GameObject parent)
        {
            var sk = Add<StatsKeyboard>(name, parent, 600, 300);
            var item = Template<StatsKeyItem>();
            Set(item, "gradient", new Gradient { colorKeys = new[] { new GradientColorKey(Color.red, 0f), new GradientColorKey(Color.green, 1f) } });
            Set(sk, "keyItemPrefab", item);
            Set(sk, "kKeyRows", Rows());
            return sk;
        }

        /// <summary>
        /// Copies every row into a new list, so a script changing its rows cannot alter KeyRows or
        /// the other keyboard's rows.
        /// </summary>
        static List<KKeyRow> Rows()
        {
            var rows = new List<KKeyRow>();
            foreach (var r in KeyRows) rows.Add(new KKeyRow { keyId = new List<string>(r) });
            return rows;
        }

        // ---- generic pieces

        // A prefab template: outside the scene, active, filled like a scene object once the build has wired it.
        T Template<T>() where T : Component
        {
            // A parentless object named after the type, e.g. "KeyItem", and recorded for the final
            // Fill pass.
            var c = new GameObject(typeof(T).Name).AddComponent<T>();
            templates.Add(c);
            return c;
        }

        /// <summary>
        /// Fills components before children, so children created by Fill are visited by the second
        /// loop too.
        /// </summary>
        static void FillDeep(GameObject go)
        {
            // A copy of the list, so components added while filling don't disturb the loop.
            foreach (var c in new List<Component>(go.AllComponents)) Fill(c);
            foreach (Transform child in go.transform) FillDeep(child.gameObject);
        }

        /// <summary>
        /// Size is set on the transform's sizeDelta; SetParent with false keeps the local values,
        /// and x offsets the local position.
        /// </summary>
        static GameObject Child(string name, GameObject parent, float w = 100, float h = 100, float x = 0)
        {
            var go = new GameObject(name);
            go.transform.sizeDelta = new Vector2(w, h);
            go.transform.SetParent(parent.transform, false);
            // Set after parenting, so it is a position relative to the parent.
            go.transform.localPosition = new Vector3(x, 0f, 0f);
            return go;
        }

        /// <summary>
        /// Always a new child object holding the component, 100×100 unless given.
        /// </summary>
        static T Add<T>(string name, GameObject parent, float w = 100, float h = 100) where T : Component =>
            Child(name, parent, w, h).AddComponent<T>();

        /// <summary>
        /// A blank texture of w×h (truncated to int), with a rect covering all of it.
        /// </summary>
        static Sprite Art(string name, float w, float h) => new Sprite(new Texture2D((int)w, (int)h), new Rect(0, 0, w, h)) { name = name };

        static List<T> Blanks<T>(string name, int n) where T : UnityEngine.Object
        {
            var list = new List<T>();
            for (int i = 0; i < n; i++) list.Add(Blank<T>(name + i));
            return list;
        }

        /// <summary>
        /// Only Sprite (100×100) and AudioClip are made; for any other T the cast throws.
        /// </summary>
        static T Blank<T>(string name) where T : UnityEngine.Object =>
            (T)(typeof(T) == typeof(Sprite) ? Art(name, 100, 100) : (UnityEngine.Object)new AudioClip { name = name });

        // Gives every unset serialized field of the game's scripts a child of its own named after the field (a
        // RectTransform named rectMe/rectTransform/rectKey is the object's own), blank art, or a new serializable value.
        static void Fill(Component c)
        {
            // Only the game's own scripts are filled; stub and library components are skipped.
            if (c.GetType().Assembly != typeof(SystemMgr).Assembly) return;
            // From the concrete type up to, not including, MonoBehaviour, one declared level at a
            // time.
            for (var t = c.GetType(); t != typeof(MonoBehaviour); t = t.BaseType)
            {
                foreach (var f in t.GetFields(Fields | BindingFlags.DeclaredOnly))
                {
                    // Only Inspector-visible fields (public or [SerializeField], not ReadOnly or
                    // HideInInspector) that are still null are filled.
                    if (!(f.IsPublic || f.IsDefined(typeof(SerializeField))) || f.IsDefined(typeof(ReadOnlyAttribute))
                        || f.IsDefined(typeof(HideInInspector)) || f.GetValue(c) != null) continue;
                    var ft = f.FieldType;
                    object v = null;
                    // A GameObject field gets a new child named after the field; a Transform field
                    // gets such a child's transform, unless its name marks it as the object's own.
                    if (ft == typeof(GameObject)) v = Child(f.Name, c.gameObject);
                    else if (typeof(Transform).IsAssignableFrom(ft))
                        v = f.Name == "rectMe" || f.Name == "rectTransform" || f.Name == "rectKey" ? c.transform : Child(f.Name, c.gameObject).transform;
                    else if (typeof(Component).IsAssignableFrom(ft) && !ft.IsAbstract)
                    {
                        // The new component is stored before it is filled, and it is filled at
                        // once; abstract component types stay null.
                        var made = Child(f.Name, c.gameObject).AddComponent(ft);
                        f.SetValue(c, made);
                        // continue skips the shared SetValue below, which already ran.
                        Fill(made);
                        continue;
                    }
                    else if (ft == typeof(Sprite) || ft == typeof(AudioClip)) v = ft == typeof(Sprite) ? Art(f.Name, 100, 100) : new AudioClip { name = f.Name };
                    else if (ft.IsClass && ft.IsDefined(typeof(SerializableAttribute), false) && !ft.Namespace.StartsWith("System"))
                        v = Activator.CreateInstance(ft);
                    if (v != null) f.SetValue(c, v);
                }
            }
        }

        public static void Set(object o, string field, object value) => FieldOf(o.GetType(), field).SetValue(o, value);

        public static T Get<T>(object o, string field) => (T)FieldOf(o.GetType(), field).GetValue(o);

        /// <summary>
        /// The most derived declaration of the name wins, base types are searched after it, and a
        /// name found nowhere throws MissingFieldException.
        /// </summary>
        static FieldInfo FieldOf(Type t, string field)
        {
            for (; t != null; t = t.BaseType)
            {
                var f = t.GetField(field, Fields | BindingFlags.DeclaredOnly);
                if (f != null) return f;
            }
            throw new MissingFieldException(field);
        }
    }
}
