// The start's stand-in for the Unity player: runs the frame loop and carries out one typed command
// at a time, returning what the screen then shows (the texts that changed).
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.UI;

/// <summary>
/// Keeps one report state across commands: each command runs frames, Track folds every frame's
/// screen into pending changes, and Changes turns them into the returned text and makes the last
/// frame the new baseline.
/// </summary>
public static class Player
{
    /// <summary>
    /// Seconds per frame; wait turns seconds into frames with it, so wait 1 runs 30 frames and wait
    /// 0.5 runs 15.
    /// </summary>
    public const float FrameTime = 1f / 30f;

    // The screen of the last frame (path: the object and what it shows), the screen at the last report,
    // and what changed since then.
    static Dictionary<string, (GameObject go, string value)> s_lastScreen = new Dictionary<string, (GameObject, string)>();
    /// <summary>
    /// The value of each path as of the last report; Changes compares against it, so a text that
    /// returns to its reported value is not repeated.
    /// </summary>
    static Dictionary<string, string> s_reported = new Dictionary<string, string>();
    /// <summary>
    /// Pending changes gathered over every frame since the last report, holding the latest value
    /// per path.
    /// </summary>
    static readonly Dictionary<string, string> s_changes = new Dictionary<string, string>();
    /// <summary>
    /// Panels and items that stopped being active since the last report; they are printed as
    /// closed, and their children's changes are held back.
    /// </summary>
    static readonly HashSet<string> s_closed = new HashSet<string>();
    /// <summary>
    /// Active objects carrying DDPanel or DDItem at the last frame, keyed by path, used to tell a
    /// closed panel from a single vanished text.
    /// </summary>
    static readonly Dictionary<string, GameObject> s_tops = new Dictionary<string, GameObject>();
    // The one-shots each audio source had played at the last frame, and those played since the last report.
    static readonly Dictionary<AudioSource, int> s_heard = new Dictionary<AudioSource, int>();
    /// <summary>
    /// Each sound description with how many times it played since the last report, printed with x n
    /// when above one.
    /// </summary>
    static readonly Dictionary<string, int> s_sounds = new Dictionary<string, int>();
    /// <summary>
    /// Set between pause and resume: input commands are refused, and wait sleeps in real time
    /// instead of running frames.
    /// </summary>
    static bool s_background;

    public static bool Quit { get; private set; }

    /// <summary>Registers the scenes, loads the first one and runs its first frame.</summary>
    public static string Start(string firstScene = "IntroScene")
    {
        Quit = false;
        s_background = false;
        Engine.Reset();
        Scenes.Register();
        Engine.LoadScene(firstScene);
        Forget();
        Frame();
        return Changes();
    }

    /// <summary>A new scene: what the old one showed is gone, and the new one is reported whole.</summary>
    static void Forget()
    {
        s_lastScreen.Clear();
        s_reported.Clear();
        s_changes.Clear();
        s_closed.Clear();
        s_tops.Clear();
        s_heard.Clear();
        s_sounds.Clear();
    }

    static void Frame()
    {
        // Counted before the step, so a scene load during it can be noticed below.
        int loads = Engine.SceneLoadCount;
        // While a request is on the way, game time keeps to real time, as on a device.
        if (WWW.Pending > 0) System.Threading.Thread.Sleep((int)(FrameTime * 1000));
        Engine.Step(FrameTime);
        // Touches and the back key are cleared after each step, so one set by Touch or Execute
        // lasts exactly one frame.
        Input.SetTouches();
        Input.SetKeyDown(null);
        if (Engine.QuitRequested && !Quit) DoQuit();
        // After a scene load, the new scene's first frame (its Start) runs before it is shown.
        if (loads != Engine.SceneLoadCount) { Forget(); Frame(); }
        else Track();
    }

    /// <summary>Notes each frame's changes, so that a text shown only for a moment is reported too:
    /// what appears or changes, what goes away (and why), and the panels that close.</summary>
    static void Track()
    {
        var screen = Screen();
        // A path is pending when it is new or its value differs from the last frame; if it changes
        // again before the report, only the newest value stays.
        foreach (var pair in screen)
            if (!s_lastScreen.TryGetValue(pair.Key, out var old) || old.value != pair.Value.value) s_changes[pair.Key] = pair.Value.value;
        // Tops seen at the last frame that are no longer active count as closed.
        List<string> closed = s_tops.Where(top => !top.Value.activeInHierarchy).Select(top => top.Key).ToList();
        foreach (var pair in s_lastScreen.Where(p => !screen.ContainsKey(p.Key)))
        {
            // Entries under a closed top are dropped because the close itself is reported. Any
            // other vanished entry gets a reason, except one still pending from after the last
            // report, which keeps its shown value so a text shown for one frame still reaches the
            // report.
            if (closed.Any(top => pair.Key == top || pair.Key.StartsWith(top + "/"))) s_changes.Remove(pair.Key);
            else if (s_reported.ContainsKey(pair.Key) || !s_changes.ContainsKey(pair.Key)) s_changes[pair.Key] = Gone(pair.Value.go);
        }
        s_closed.UnionWith(closed);
        s_tops.Clear();
        foreach (GameObject go in Engine.AllObjects().Where(go => go.activeInHierarchy && (go.GetComponent<DDPanel>() != null || go.GetComponent<DDItem>() != null)))
            s_tops[Path(go)] = go;
        // A top that closed and became active again before the report is not listed as closed.
        s_closed.ExceptWith(s_tops.Keys);
        s_lastScreen = screen;
        // Inactive children are included, so one-shots from a source on a hidden object are
        // counted too.
        foreach (AudioSource source in Engine.Roots.SelectMany(r => r.GetComponentsInChildren<AudioSource>(true)))
        {
            s_heard.TryGetValue(source, out int heard);
            // Only one-shots beyond the count seen at the last frame are new; a source seen for
            // the first time starts at zero.
            foreach (var shot in source.PlayedOneShots.Skip(heard))
            {
                string sound = Path(source.gameObject) + ": (played " + shot.clip.name + ", volume " + shot.volume.ToString("0.00", CultureInfo.InvariantCulture) + ")";
                s_sounds[sound] = s_sounds.GetValueOrDefault(sound) + 1;
            }
            s_heard[source] = source.PlayedOneShots.Count;
        }
    }

    /// <summary>Why something that was on the screen is not reported any more.</summary>
    static string Gone(GameObject go)
    {
        // The checks run in order. An inactive object is hidden. A button that can now be pressed
        // left the screen because only buttons that can't be pressed are listed. An enabled empty
        // text or an empty input field is empty, and anything else, such as a disabled image, is
        // hidden.
        if (!go.activeInHierarchy) return "(hidden)";
        if (go.GetComponent<Selectable>() is Selectable button && button.interactable) return "(can be pressed)";
        if (go.GetComponent<Text>() is Text text && text.enabled && text.text == "" || go.GetComponent<InputField>()?.text == "") return "(empty)";
        return "(hidden)";
    }

    static void DoQuit()
    {
        // Objects get OnApplicationQuit before prefs are saved; setting Quit then stops any wait
        // loop.
        Engine.Broadcast("OnApplicationQuit");
        PlayerPrefs.Save();
        Quit = true;
    }

    static bool Locked { get { return DDLoadingLockPanel.Instance != null && DDLoadingLockPanel.Instance.isActiveAndEnabled; } }

    static void Touch(float x, float y, int fingers = 1)
    {
        // The touch counts as over UI only while the loading lock panel is shown, and only for the
        // one frame the touch lasts.
        EventSystem.current.pointerOverUI = Locked;
        Input.SetTouches(Enumerable.Repeat(new Touch { phase = TouchPhase.Began, position = new Vector2(x, y) }, fingers).ToArray());
        Frame();
        EventSystem.current.pointerOverUI = false;
    }

    /// <summary>Carries out one command line and returns what the screen shows after it.</summary>
    public static string Execute(string line)
    {
        // The first word picks the command; the rest, trimmed, is its argument.
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "";
        string rest = words.Length > 1 ? words[1].Trim() : "";
        string note = "";
        switch (words[0])
        {
            case "tap":
            case "touch":
            case "click":
            case "type":
            case "back":
                // Input commands do nothing in the background and leave the pending changes for
                // later.
                if (s_background) return "(the game is in the background: resume first)\n";
                if (words[0] == "tap")
                {
                    string[] counts = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                    // tap n fingers runs n frames, each with that many touches at the origin: tap
                    // 3 2 gives three frames of two touches, and a bare tap gives one of one.
                    for (int i = 0, n = counts.Length > 0 ? int.Parse(counts[0]) : 1; i < n; i++) Touch(0, 0, counts.Length > 1 ? int.Parse(counts[1]) : 1);
                }
                else if (words[0] == "touch")
                {
                    string[] xy = rest.Split(' ');
                    Touch(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture));
                }
                else
                {
                    // click and type act at once, and back only sets the key; the frame that
                    // follows lets the game react before the changes are collected.
                    if (words[0] == "click") note = Click(rest);
                    else if (words[0] == "type") note = Type(rest);
                    else Input.SetKeyDown(KeyCode.Escape);
                    Frame();
                }
                break;
            case "wait":
                float seconds = float.Parse(rest, CultureInfo.InvariantCulture);
                // In the background no frame runs, and the clock goes on.
                if (s_background) System.Threading.Thread.Sleep(TimeSpan.FromSeconds(seconds));
                // The loop stops early when the game quits or is paused during the wait.
                for (int i = 0, n = (int)Math.Round(seconds / FrameTime); i < n && !Quit && !s_background; i++) Frame();
                break;
            case "pause":
            case "resume":
                if (s_background == (words[0] == "pause")) return "(the game is " + (s_background ? "already in the background" : "not in the background") + ")\n";
                s_background = words[0] == "pause";
                Engine.Broadcast("OnApplicationPause", s_background);
                // On pause no frame runs, so Track alone captures what the pause handlers changed;
                // resume runs one frame.
                if (s_background) Track();
                else Frame();
                break;
            case "quit":
                DoQuit();
                return "bye";
            case "show":
                return Show(rest);
            case "analytics":
                return string.Join("\n", GoogleAnalyticsV4.Hits) + "\n";
            case "notifications":
                return string.Concat(LocalNotification.Pending.Select(n => "#" + n.Id + " in " + TimeSpan.FromSeconds(n.DelaySeconds) + " (" + DateTime.Now.AddSeconds(n.DelaySeconds).ToString("yyyy-MM-dd HH:mm") + "): " + n.Title + " - " + n.Message + "\n"));
            default:
                return "unknown command: " + words[0] + " (tap [n] [fingers], touch x y, wait s, click Type[#k].Method [arg], type Type[#k].field text, show [Type], analytics, notifications, back, pause, resume, quit)";
        }
        return note + Changes();
    }

    /// <summary>The k-th active component of a type named as in the game (Type or Type#k, k from 1).</summary>
    static Component Find(string spec)
    {
        // Type#k picks the k-th match, counting from 1, among components sitting directly on
        // active objects, so DDSupporterScrollItem#3 is the third active supporter row.
        string[] parts = spec.Split('#');
        int k = parts.Length > 1 ? int.Parse(parts[1]) : 1;
        return Engine.AllObjects().Where(go => go.activeInHierarchy)
            .SelectMany(go => go.GetComponentsInChildren<Component>().Where(c => c.gameObject == go))
            .Where(c => c.GetType().Name == parts[0]).Skip(k - 1).FirstOrDefault();
    }

    /// <summary>Presses the button that the scene wired to the handler (for a row of buttons, the one
    /// wired with that argument), if it is shown and can be pressed.</summary>
    static string Click(string spec)
    {
        string[] words = spec.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        int dot = words[0].LastIndexOf('.');
        // The method name follows the last dot, and everything before it is the component spec.
        Component target = dot < 0 ? null : Find(words[0].Substring(0, dot));
        if (target == null) return "(nothing to press: " + words[0] + " is not on the screen)\n";
        if (Locked && !(target is DDLoadingLockPanel)) return "(the screen is locked while loading)\n";
        string name = words[0].Substring(dot + 1);
        // Buttons are searched under every root, inactive ones included, so a hidden button is
        // reported as unpressable rather than missing.
        List<Selectable> wired = Engine.Roots.SelectMany(r => r.GetComponentsInChildren<Selectable>(true)).Where(b => b.onClickTarget == target && b.onClickHandler == name).ToList();
        if (wired.Count == 0) return "(no button calls " + target.GetType().Name + "." + name + ")\n";
        string argument = words.Length > 1 ? words[1].Trim() : null;
        // The argument is compared as invariant text, and no argument matches only a button wired
        // without one: click DDAutoMouseQuestionPanel.OnAnswerButtonClicked 2 presses the choice
        // wired with 2.
        Selectable button = wired.FirstOrDefault(b => argument == (b.onClickArgument == null ? null : Convert.ToString(b.onClickArgument, CultureInfo.InvariantCulture)));
        if (button == null) return "(no button of " + name + " for " + (argument == null ? "no argument" : "the argument " + argument) + "; its buttons take: " + string.Join(", ", wired.Select(b => b.onClickArgument ?? "none")) + ")\n";
        if (!button.isActiveAndEnabled || !button.interactable) return "(" + button.gameObject.name + " can't be pressed now)\n";
        button.Press();
        return "";
    }

    static string Type(string spec)
    {
        string[] words = spec.Split(' ', 2);
        int dot = words[0].LastIndexOf('.');
        Component target = dot < 0 ? null : Find(words[0].Substring(0, dot));
        if (target == null) return "(" + words[0] + " is not on the screen)\n";
        InputField input = Scenes.Get(target, words[0].Substring(dot + 1), false) as InputField;
        if (input == null) return "(" + target.GetType().Name + " has no input field " + words[0].Substring(dot + 1) + ")\n";
        if (!input.isActiveAndEnabled || !input.interactable) return "(" + input.gameObject.name + " can't be typed into now)\n";
        input.text = words.Length > 1 ? words[1] : "";
        MethodInfo changed = target.GetType().GetMethod("OnValueChanged");
        // A method named OnValueChanged on the component runs after the text is set: it gets the
        // text when it takes one parameter and nothing otherwise.
        if (changed != null) changed.Invoke(target, changed.GetParameters().Length == 1 ? new object[] { input.text } : new object[0]);
        return "";
    }

    /// <summary>What the screen shows, as path: the object and what it shows: texts, typed text, images
    /// and effects ("(shown)", the sprite when it is named, "(filled x)"), buttons that can't be pressed,
    /// toggles.</summary>
    static Dictionary<string, (GameObject go, string value)> Screen(string typeName = "")
    {
        var screen = new Dictionary<string, (GameObject, string)>();
        // With a type name, only active objects carrying that component and everything beneath
        // them are read.
        IEnumerable<GameObject> roots = typeName == "" ? Engine.AllObjects() : Engine.AllObjects().Where(go => go.activeInHierarchy && go.GetComponentsInChildren<Component>().Any(c => c.gameObject == go && c.GetType().Name == typeName)).SelectMany(go => go.GetComponentsInChildren<Transform>().Select(t => t.gameObject));
        foreach (GameObject go in roots.Distinct())
        {
            if (!go.activeInHierarchy) continue;
            string value = null;
            Image image = go.GetComponent<Image>();
            // A partial fill wins over the sprite, so fillAmount 0.25 reads (filled 0.25); an
            // unnamed sprite or one named blank reads (shown).
            if (image != null && image.enabled)
                value = image.fillAmount < 1 ? "(filled " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) + ")"
                    : string.IsNullOrEmpty(image.sprite?.name) || image.sprite.name == "blank" ? "(shown)" : "(shown: " + image.sprite.name + ")";
            if (go.GetComponent<ParticleSystem>()?.isPlaying == true) value = "(shown)";
            if (go.GetComponent<AudioSource>() is AudioSource audio && audio.isPlaying)
                value = "(playing " + audio.clip.name + (audio.loop ? ", looping" : "") + ", volume " + audio.volume.ToString("0.00", CultureInfo.InvariantCulture) + ")";
            // Later checks override earlier ones, so a text beats its image, a button that can't
            // be pressed beats its text, and a toggle always reads on or off.
            Text text = go.GetComponent<Text>();
            if (text != null && text.enabled && text.text != "") value = text.text;
            if (go.GetComponent<InputField>() is InputField input && input.text != "") value = input.text;
            Selectable button = go.GetComponent<Selectable>();
            if (button != null && !button.interactable) value = "(can't be pressed)";
            if (button is Toggle toggle) value = toggle.isOn ? "(on)" : "(off)";
            if (value != null) screen[Path(go)] = (go, value);
        }
        return screen;
    }

    static string Path(GameObject go)
    {
        List<string> names = new List<string>();
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            string name = t.gameObject.name;
            // Siblings with the same name are told apart from the second one on: two Row objects
            // under List become List/Row and List/Row#2. Roots use the engine's root list as their
            // siblings, and Canvas levels are left out.
            List<Transform> same = (t.parent == null ? Engine.Roots.Select(r => r.transform) : t.parent.Cast<Transform>()).Where(c => c.gameObject.name == name).ToList();
            names.Insert(0, same.IndexOf(t) > 0 ? name + "#" + (same.IndexOf(t) + 1) : name);
        }
        return string.Join("/", names.Where(n => n != "Canvas"));
    }

    static string Show(string typeName)
    {
        StringBuilder builder = new StringBuilder();
        foreach (var pair in Screen(typeName)) builder.Append(pair.Key).Append(": ").Append(pair.Value.value.Replace("\r\n", " ")).Append('\n');
        return builder.ToString();
    }

    static string Changes()
    {
        StringBuilder builder = new StringBuilder();
        // A pending value is printed only if it differs from the last report and lies under no
        // closed top, so a text that went from 1 to 2 and back to 1 between reports prints
        // nothing.
        foreach (var pair in s_changes)
            if ((!s_reported.TryGetValue(pair.Key, out string old) || old != pair.Value) && !s_closed.Any(top => pair.Key.StartsWith(top + "/")))
                builder.Append(pair.Key).Append(": ").Append(pair.Value.Replace("\r\n", " ")).Append('\n');
        foreach (string closed in s_closed) builder.Append(closed).Append(": (closed)\n");
        foreach (var sound in s_sounds) builder.Append(sound.Key).Append(sound.Value > 1 ? " x" + sound.Value : "").Append('\n');
        s_sounds.Clear();
        s_changes.Clear();
        s_closed.Clear();
        // The last frame's screen becomes the baseline that the next report is compared with.
        s_reported = s_lastScreen.ToDictionary(pair => pair.Key, pair => pair.Value.value);
        return builder.ToString();
    }
}
