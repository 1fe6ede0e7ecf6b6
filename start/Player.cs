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

public static class Player
{
    public const float FrameTime = 1f / 30f;

    static Dictionary<string, string> s_lastScreen = new Dictionary<string, string>();
    static readonly Dictionary<string, string> s_changes = new Dictionary<string, string>();
    static readonly HashSet<string> s_closed = new HashSet<string>();
    static readonly Dictionary<string, GameObject> s_tops = new Dictionary<string, GameObject>();

    public static bool Quit { get; private set; }

    /// <summary>Registers the scenes, loads the first one and runs its first frame.</summary>
    public static string Start(string firstScene = "IntroScene")
    {
        Quit = false;
        Engine.Reset();
        Scenes.Register();
        Engine.LoadScene(firstScene);
        s_lastScreen = new Dictionary<string, string>();
        s_changes.Clear();
        s_closed.Clear();
        s_tops.Clear();
        Frame();
        return Changes();
    }

    static void Frame()
    {
        int loads = Engine.SceneLoadCount;
        // While a request is on the way, game time keeps to real time, as on a device.
        if (WWW.Pending > 0) System.Threading.Thread.Sleep((int)(FrameTime * 1000));
        Engine.Step(FrameTime);
        Input.SetTouches();
        Input.SetKeyDown(null);
        if (Engine.QuitRequested && !Quit) DoQuit();
        if (loads == Engine.SceneLoadCount) Track();
    }

    /// <summary>Notes each frame's changed texts, so that a text shown only for a moment is reported too.</summary>
    static void Track()
    {
        Dictionary<string, string> screen = Screen();
        foreach (var pair in screen)
            if (!s_lastScreen.TryGetValue(pair.Key, out string old) || old != pair.Value) s_changes[pair.Key] = pair.Value;
        foreach (GameObject top in s_tops.Values.Where(go => !go.activeInHierarchy)) s_closed.Add(top.name);
        s_tops.Clear();
        foreach (GameObject go in Engine.AllObjects().Where(go => go.activeInHierarchy && (go.GetComponent<DDPanel>() != null || go.GetComponent<DDItem>() != null)))
            s_tops[Path(go)] = go;
        s_lastScreen = screen;
    }

    static void DoQuit()
    {
        Engine.Broadcast("OnApplicationQuit");
        PlayerPrefs.Save();
        Quit = true;
    }

    static bool Locked { get { return DDLoadingLockPanel.Instance != null && DDLoadingLockPanel.Instance.isActiveAndEnabled; } }

    static void Touch(float x, float y, int fingers = 1)
    {
        EventSystem.current.pointerOverUI = Locked;
        Input.SetTouches(Enumerable.Repeat(new Touch { phase = TouchPhase.Began, position = new Vector2(x, y) }, fingers).ToArray());
        Frame();
        EventSystem.current.pointerOverUI = false;
    }

    /// <summary>Carries out one command line and returns what the screen shows after it.</summary>
    public static string Execute(string line)
    {
        string[] words = line.Trim().Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return "";
        string rest = words.Length > 1 ? words[1].Trim() : "";
        string note = "";
        switch (words[0])
        {
            case "tap":
                string[] counts = rest.Split(' ', StringSplitOptions.RemoveEmptyEntries);
                for (int i = 0, n = counts.Length > 0 ? int.Parse(counts[0]) : 1; i < n; i++) Touch(0, 0, counts.Length > 1 ? int.Parse(counts[1]) : 1);
                break;
            case "touch":
                string[] xy = rest.Split(' ');
                Touch(float.Parse(xy[0], CultureInfo.InvariantCulture), float.Parse(xy[1], CultureInfo.InvariantCulture));
                break;
            case "wait":
                for (int i = 0, n = (int)Math.Round(float.Parse(rest, CultureInfo.InvariantCulture) / FrameTime); i < n && !Quit; i++) Frame();
                break;
            case "click":
                note = Click(rest);
                Frame();
                break;
            case "type":
                note = Type(rest);
                Frame();
                break;
            case "back":
                Input.SetKeyDown(KeyCode.Escape);
                Frame();
                break;
            case "pause":
            case "resume":
                Engine.Broadcast("OnApplicationPause", words[0] == "pause");
                Frame();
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
        string[] parts = spec.Split('#');
        int k = parts.Length > 1 ? int.Parse(parts[1]) : 1;
        return Engine.AllObjects().Where(go => go.activeInHierarchy)
            .SelectMany(go => go.GetComponentsInChildren<Component>().Where(c => c.gameObject == go))
            .Where(c => c.GetType().Name == parts[0]).Skip(k - 1).FirstOrDefault();
    }

    static string Click(string spec)
    {
        string[] words = spec.Split(' ', 2);
        int dot = words[0].LastIndexOf('.');
        Component target = dot < 0 ? null : Find(words[0].Substring(0, dot));
        if (target == null) return "(nothing to press: " + words[0] + " is not on the screen)\n";
        if (Locked && !(target is DDLoadingLockPanel)) return "(the screen is locked while loading)\n";
        string name = words[0].Substring(dot + 1);
        MethodInfo method = target.GetType().GetMethods(BindingFlags.Public | BindingFlags.Instance).FirstOrDefault(m => m.Name == name);
        if (method == null) return "(" + target.GetType().Name + " has no handler " + name + ")\n";
        if (name.StartsWith("On") && name.EndsWith("ButtonClicked"))
        {
            string buttonField = "m_" + char.ToLower(name[2]) + name.Substring(3, name.Length - 3 - "Clicked".Length);
            FieldInfo field = target.GetType().GetField(buttonField, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public);
            Selectable button = field?.GetValue(target) as Selectable;
            if (button != null && (!button.isActiveAndEnabled || !button.interactable))
                return "(" + buttonField + " can't be pressed now)\n";
            if (button is Toggle toggle) toggle.isOn = !toggle.isOn;
        }
        object[] args = method.GetParameters().Select(p => Convert.ChangeType(words.Length > 1 ? words[1] : "0", p.ParameterType, CultureInfo.InvariantCulture)).ToArray();
        try { method.Invoke(target, args); }
        catch (TargetInvocationException e) { Debug.LogException(e.InnerException); }
        return "";
    }

    static string Type(string spec)
    {
        string[] words = spec.Split(' ', 2);
        int dot = words[0].LastIndexOf('.');
        Component target = dot < 0 ? null : Find(words[0].Substring(0, dot));
        if (target == null) return "(" + words[0] + " is not on the screen)\n";
        InputField input = (InputField)Scenes.Get(target, words[0].Substring(dot + 1));
        input.text = words.Length > 1 ? words[1] : "";
        MethodInfo changed = target.GetType().GetMethod("OnValueChanged");
        if (changed != null) changed.Invoke(target, changed.GetParameters().Length == 1 ? new object[] { input.text } : new object[0]);
        return "";
    }

    /// <summary>Active texts (and buttons that can't be pressed) as "path: text".</summary>
    static Dictionary<string, string> Screen(string typeName = "")
    {
        Dictionary<string, string> screen = new Dictionary<string, string>();
        IEnumerable<GameObject> roots = typeName == "" ? Engine.AllObjects() : Engine.AllObjects().Where(go => go.activeInHierarchy && go.GetComponentsInChildren<Component>().Any(c => c.gameObject == go && c.GetType().Name == typeName)).SelectMany(go => go.GetComponentsInChildren<Transform>().Select(t => t.gameObject));
        foreach (GameObject go in roots.Distinct())
        {
            if (!go.activeInHierarchy) continue;
            string path = Path(go);
            Text text = go.GetComponent<Text>();
            if (text != null && text.enabled && text.text != "") screen[path] = text.text;
            Image image = go.GetComponent<Image>();
            if (image != null && image.enabled && image.fillAmount > 0 && image.fillAmount < 1) screen[path] = "(filled " + image.fillAmount.ToString("0.00", CultureInfo.InvariantCulture) + ")";
            Selectable button = go.GetComponent<Selectable>();
            if (button != null && !button.interactable) screen[path] = "(can't be pressed)";
            if (button is Toggle toggle) screen[path] = toggle.isOn ? "(on)" : "(off)";
        }
        return screen;
    }

    static string Path(GameObject go)
    {
        List<string> names = new List<string>();
        for (Transform t = go.transform; t != null; t = t.parent)
        {
            string name = t.gameObject.name;
            List<Transform> same = (t.parent == null ? Engine.Roots.Select(r => r.transform) : t.parent.Cast<Transform>()).Where(c => c.gameObject.name == name).ToList();
            names.Insert(0, same.Count > 1 ? name + "#" + (same.IndexOf(t) + 1) : name);
        }
        return string.Join("/", names.Where(n => n != "Canvas"));
    }

    static string Show(string typeName)
    {
        StringBuilder builder = new StringBuilder();
        foreach (var pair in Screen(typeName)) builder.Append(pair.Key).Append(": ").Append(pair.Value.Replace("\r\n", " ")).Append('\n');
        return builder.ToString();
    }

    static string Changes()
    {
        StringBuilder builder = new StringBuilder();
        foreach (var pair in s_changes) builder.Append(pair.Key).Append(": ").Append(pair.Value.Replace("\r\n", " ")).Append('\n');
        foreach (string closed in s_closed) builder.Append(closed).Append(": (closed)\n");
        s_changes.Clear();
        s_closed.Clear();
        return builder.ToString();
    }
}
