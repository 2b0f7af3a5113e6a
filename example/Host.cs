// The host's part of the game (what Unity does for it): registers a builder for every scene, starts in the boot
// scene, runs the frames, and passes on the player's clicks, touches, keys and the contacts of the world.
using System;
using System.Collections;
using System.Globalization;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

public static class Host
{
    /// <summary>
    /// Invariant culture, so numbers in commands parse with a dot as the decimal separator and
    /// printed floats use one, whatever the machine's locale.
    /// </summary>
    static readonly CultureInfo inv = CultureInfo.InvariantCulture;

    /// <summary>A new run: everything reset, every scene registered, the boot scene's frame run, which loads "Main Menu".</summary>
    public static void Start(string prefsFile = null)
    {
        Engine.Reset();
        Engine.PrefsFile = prefsFile;
        // A fixed 1280×720 screen, with the Android display metrics set to the same width, so
        // layout comes out the same on every run.
        Engine.SetScreen(1280, 720);
        DisplayMetricsAndroid.WidthPixels = 1280;
        DisplayMetricsAndroid.YDPI = 320;
        PlayGameServices.Reset();
        NGUITools.soundVolume = 1;
        // These statics keep their values across scenes and across runs in one process, so each
        // one is cleared here.
        UICamera.hoveredObject = null;
        MoreGamesButton.IsMoreGamesOpen = false;
        MoreGamesButton.MoreGamesJustClosed = false;
        // Scenes whose names start with "level" are not registered under their own name. The
        // lambda captures the foreach variable, which is fresh on each pass, so each builder
        // builds its own scene.
        foreach (string scene in SceneLoader.Names())
            if (!scene.StartsWith("level")) Engine.RegisterScene(scene, () => SceneLoader.Build(scene));
        // Each challenge's level file name is registered, but it builds the description of its
        // world. For example, levelWorld 2 builds "level 2". Levels of one world therefore share
        // one description.
        foreach (LevelChallenge level in GameManager.Instance.challengeDictionary.Values)
        {
            string world = "level " + level.levelWorld;   // the level, with its world's sky
            Engine.RegisterScene(level.levelFileName, () => SceneLoader.Build(world));
        }
        // The boot scene is loaded at once, and one frame runs its scripts.
        Engine.LoadLevelNow("Boot");
        Engine.Frame();
    }

    /// <summary>Runs one command line of the example (see README); returns false when the game has quit.</summary>
    public static bool Execute(string line)
    {
        // Blank lines and lines whose first word starts with "#" do nothing and are not logged.
        // They count as still running.
        string[] a = Words(line);
        if (a.Length == 0 || a[0].StartsWith("#")) return true;
        // The command is echoed before anything it logs, so the log reads as a transcript.
        Engine.Log("> " + line.Trim());
        switch (a[0])
        {
            case "load": Application.LoadLevel(a[1]); Engine.Frames(2); break;   // the load, then the scene's first frame
            case "wait": Engine.Seconds(float.Parse(a[1], inv)); break;
            case "frames": Engine.Frames(int.Parse(a[1], inv)); break;
            case "click": Click(a[1]); break;
            // A refused press is logged, and the frame runs either way.
            case "press": if (!Button(a[1]).Press()) Engine.Log("(\"" + a[1] + "\" does not take touches now)"); Engine.Frame(); break;
            case "release": Button(a[1]).Release(); Engine.Frame(); break;
            // Press and release each get their own frame, so scripts see the button held for
            // exactly one frame. A refused press is not reported here.
            case "tap": Button(a[1]).Press(); Engine.Frame(); Button(a[1]).Release(); Engine.Frame(); break;
            case "stick": Stick(a); Engine.Frame(); break;
            case "swipe": (Object(a[1]).GetComponent<SpringPanel>() ?? throw new ArgumentException("\"" + a[1] + "\" has no spring panel")).target = new Vector3(float.Parse(a[2], inv), 0, 0); Engine.Frame(); break; // a drag that NGUI springs to x
            // "open" sets only IsMoreGamesOpen and "closed" sets only MoreGamesJustClosed. Any
            // other word clears both.
            case "moregames": MoreGamesButton.IsMoreGamesOpen = a[1] == "open"; MoreGamesButton.MoreGamesJustClosed = a[1] == "closed"; Engine.Frame(); break; // the cross-promotion overlay: open, closed
            // Any third word other than "down" sets the key up.
            case "key": Engine.SetKey(a[1], a[2] == "down"); Engine.Frame(); break;
            case "axis": Engine.SetAxis(a[1], float.Parse(a[2], inv)); Engine.Frame(); break;
            case "tilt": Engine.SetAcceleration(new Vector3(float.Parse(a[1], inv), 0, 0)); Engine.Frame(); break;
            // The first object gives its trigger collider and the second its solid one, where they
            // have them. Any fourth word other than "exit" means they overlap.
            case "touch": Engine.SetOverlap(ColliderOf(a[1], true), ColliderOf(a[2], false), a[3] != "exit"); Engine.Frame(); break;
            case "contact":
                // The first word may join several objects with '+'. Each gets a contact with the
                // same other object, which is "Ground" when no fourth word is given. "on" starts
                // the contacts and any other word ends them, all in one frame. For example,
                // "contact A+B on" sets A–Ground and B–Ground.
                foreach (string part in a[1].Split('+'))
                    Engine.SetContact(ColliderOf(part, false), ColliderOf(a.Length > 3 ? a[3] : "Ground", false), a[2] == "on");
                Engine.Frame();
                break;
            // show, inspect and prefs only read state and log it; they run no frame.
            case "show": Engine.Log(Show(a[1])); break;
            case "inspect": Engine.Log(Inspect(a[1], a[2])); break;
            case "prefs": Engine.Log(Prefs(a.Length > 1 ? a[1] : null)); break;
            default: Engine.Log("unknown command: " + a[0]); break;
        }
        // Checked after every command, unknown ones included, so the caller stops reading lines.
        if (Application.quitRequested) { Engine.Log("(the game has quit)"); return false; }
        return true;
    }

    /// <summary>An NGUI click (press, release, click) on an active object whose collider takes events.</summary>
    public static void Click(string name)
    {
        GameObject go = Object(name);
        // The reason logged depends only on activeInHierarchy. The frame still runs after a
        // refused click.
        if (!UICamera.Click(go))
            Engine.Log("(\"" + name + "\" does not take clicks: " + (go.activeInHierarchy ? "no enabled collider" : "it is inactive") + ")");
        Engine.Frame();
    }

    static void Stick(string[] a)
    {
        // Uses the first joystick found in the scene. The "x y" form needs two numbers; with only
        // one, a[2] throws IndexOutOfRangeException.
        VCAnalogJoystickBase stick = UnityEngine.Object.FindObjectOfType(typeof(VCAnalogJoystickBase)) as VCAnalogJoystickBase;
        if (stick == null) throw new ArgumentException("no joystick in this scene");
        if (a[1] == "off") stick.ReleaseStick();
        else if (a[1] == "tap") stick.Tap();
        else stick.SetStick(float.Parse(a[1], inv), float.Parse(a[2], inv));
    }

    /// <summary>The object of that name or path; "NAME#N" is the Nth of them in the scene (clones share one name).</summary>
    public static GameObject Object(string name)
    {
        int hash = name.LastIndexOf('#'), n;
        // A suffix after the last '#' counts only when '#' is not the first character and the rest
        // is an integer. For example, "Coin#3" becomes name "Coin" with n = 3, while "A#b" stays
        // whole with n = 1.
        if (hash < 1 || !int.TryParse(name.Substring(hash + 1), out n)) n = 1; else name = name.Substring(0, hash);
        // For n = 1, GameObject.Find is tried first. Otherwise the scene is scanned for an exact
        // name, a full path, or a path ending in "/name", skipping n−1 matches. With n of 0 or
        // less, Skip skips nothing and the first match is returned.
        GameObject go = (n == 1 ? GameObject.Find(name) : null) ?? Engine.SceneObjects().Where(o => o.name == name || Path(o) == name || Path(o).EndsWith("/" + name)).Skip(n - 1).FirstOrDefault();
        if (go == null) throw new ArgumentException("no object \"" + name + "\" in " + Application.loadedLevelName);
        return go;
    }

    static VCButtonBase Button(string name)
    {
        VCButtonBase b = Object(name).GetComponent<VCButtonBase>();
        if (b == null) throw new ArgumentException("\"" + name + "\" is not a Virtual Controls button");
        return b;
    }

    static Collider ColliderOf(string name, bool trigger)
    {
        Collider[] all = Object(name).GetComponents<Collider>();
        // Prefers a collider whose isTrigger matches the request, and otherwise takes the object's
        // first collider of either kind.
        Collider c = all.FirstOrDefault(x => x.isTrigger == trigger) ?? all.FirstOrDefault();
        if (c == null) throw new ArgumentException("\"" + name + "\" has no collider");
        return c;
    }

    static string Path(GameObject go)
    {
        // The root-to-object path joined with '/', such as "UI/Panel/Button". Object and Show
        // match against this.
        return go.transform.parent == null ? go.name : Path(go.transform.parent.gameObject) + "/" + go.name;
    }

    /// <summary>
    /// Member names tried on every component. Those a component lacks are left out, and the rest
    /// print in this order.
    /// </summary>
    static readonly string[] shown = { "enabled", "isEnabled", "text", "color", "defaultColor", "spriteName", "alpha", "value",
        "mainTexture", "material", "sharedMesh", "isPlaying", "volume", "Emit", "Pressed", "target", "isTrigger" };

    /// <summary>The object's state: active, position, and the main state of each component.</summary>
    public static string Show(string name)
    {
        GameObject go = Object(name);
        // "inactive (parent)" means the object itself is active but an ancestor is not. "inactive"
        // means the object itself is switched off.
        string s = "\"" + Path(go) + "\": " + (go.activeInHierarchy ? "active" : go.activeSelf ? "inactive (parent)" : "inactive")
            + ", position " + go.transform.position + ", scale " + go.transform.localScale;
        foreach (Component c in go.GetComponents<Component>())
        {
            // Transform is skipped because position and scale are already on the first line.
            if (c is Transform) continue;
            // Member wraps the value in a Tuple. A member that exists but holds null still prints
            // "=null", while a missing member gives no tuple and is omitted.
            var parts = shown.Select(p => new { p, v = Member(c, p) }).Where(x => x.v != null).Select(x => x.p + "=" + Format(x.v.Item1));
            s += "\n  " + c.GetType().Name + " " + string.Join(", ", parts);
        }
        return s;
    }

    /// <summary>The public fields and properties of one component.</summary>
    public static string Inspect(string name, string component)
    {
        // The component is matched by short type name, and the first one wins when several share
        // it.
        Component c = Object(name).GetComponents<Component>().FirstOrDefault(x => x.GetType().Name == component);
        if (c == null) return "(\"" + name + "\" has no " + component + ")";
        string s = component + " on \"" + name + "\":";
        // Walks from the runtime type up to, but not into, MonoBehaviour, Behaviour or Component.
        // DeclaredOnly lists each member once, at the class that declares it, most derived first.
        for (Type t = c.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                s += "\n  " + f.Name + " = " + Format(f.GetValue(c));
            foreach (PropertyInfo p in t.GetProperties(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
                if (p.GetIndexParameters().Length == 0 && p.CanRead)
                    s += "\n  " + p.Name + " = " + Format(p.GetValue(c));
        }
        return s;
    }

    public static string Prefs(string key)
    {
        // A null key lists every stored pref; otherwise only the exact key is listed.
        var all = Engine.Prefs.Where(p => key == null || p.Key == key).Select(p => "  " + p.Key + " = " + Format(p.Value)).ToArray();
        return "PlayerPrefs" + (key == null ? "" : " " + key) + ":" + (all.Length == 0 ? " (none)" : "\n" + string.Join("\n", all));
    }

    static Tuple<object> Member(Component c, string name)
    {
        PropertyInfo p = c.GetType().GetProperty(name, BindingFlags.Instance | BindingFlags.Public);
        // An indexer with that name falls through to a field lookup.
        if (p != null && p.GetIndexParameters().Length == 0) return Tuple.Create(p.GetValue(c));
        FieldInfo f = c.GetType().GetField(name, BindingFlags.Instance | BindingFlags.Public);
        return f != null ? Tuple.Create(f.GetValue(c)) : null;
    }

    static string Format(object v)
    {
        // A destroyed Unity object compares false through its implicit bool, so it prints as
        // "null" like a real null.
        if (v == null || (v is Object && !(Object)v)) return "null";
        if (v is string) return "\"" + v + "\"";
        // Up to three decimals, with trailing zeros dropped: 0.5f prints as "0.5" and 1.23456f as
        // "1.235".
        if (v is float) return ((float)v).ToString("0.###", inv);
        Material m = v as Material;   // with the shader values the scripts set (vertexColor's _Color, BlurControl's _blurSizeXY)
        // _Color is tested first, so a material with both properties shows only _Color.
        if (m != null && m.HasProperty("_Color")) return m.name + " (_Color=" + m.color + ")";
        if (m != null && m.HasProperty("_blurSizeXY")) return m.name + " (_blurSizeXY=" + Format(m.GetFloat("_blurSizeXY")) + ")";
        if (v is Object) return ((Object)v).name;
        // List elements are formatted one by one through this same method.
        if (v is IList) return "[" + string.Join(", ", ((IList)v).Cast<object>().Select(Format)) + "]";
        return Convert.ToString(v, inv);
    }

    /// <summary>
    /// Splits only on spaces. A quoted word keeps its spaces and loses its quotes, and an unclosed
    /// quote runs to the end of the line. Text right after a closing quote starts a new word: "a
    /// b"c gives "a b" and "c".
    /// </summary>
    static string[] Words(string line)
    {
        var words = new System.Collections.Generic.List<string>();
        string s = line.Trim();
        for (int i = 0; i < s.Length;)
        {
            if (s[i] == ' ') { i++; continue; }
            int end;
            if (s[i] == '"') { end = s.IndexOf('"', i + 1); if (end < 0) end = s.Length; words.Add(s.Substring(i + 1, end - i - 1)); i = end + 1; }
            else { end = s.IndexOf(' ', i); if (end < 0) end = s.Length; words.Add(s.Substring(i, end - i)); i = end; }
        }
        return words.ToArray();
    }
}
