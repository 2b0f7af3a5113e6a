// The host's scene builders: each scene is a short text description (example/scenes/*.scene) read by this loader.
//
//   # comment
//   include NAME                      the lines of NAME.scene, here
//   Name | Comp Comp(field=value, ...) layer=9 active=false pos=(x,y,z) scale=(x,y,z) rot=(x,y,z)
//       Child | ...                   indented lines are children of the line above
//   prefab Name | ...                 the object and its children become a prefab asset (Instantiate copies it)
//   +Name | Comp(...) key=value       adds components (or sets the fields of one it has) or sets attributes on an
//                                     object built earlier
//
// Components are added in the order written, which is the order their Awake, Start and Update run in.
// Values: numbers, true/false, "text" or bare text, (x,y,z) vectors and (r,g,b,a) colours, enum names,
// @Name or @Path/Child (an object built in the scene: the field's type picks the object, its transform or a
// component), res:Path (Resources.Load), new:Name (a blank asset of the field's type: missing art),
// Type.Method[@Object] (for an NGUI onClick list: a delegate calling that method of the first object holding
// Type, or of the named object).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Object = UnityEngine.Object;

public static class SceneLoader
{
    /// <summary>
    /// Concrete Component types from the game's assembly and from UnityEngine, keyed by short name.
    /// When names clash, the game's type wins because it comes first in the Concat and GroupBy
    /// keeps that order.
    /// </summary>
    static readonly Dictionary<string, Type> componentTypes = typeof(GameManager).Assembly.GetTypes()
        .Concat(typeof(GameObject).Assembly.GetTypes())
        .Where(t => typeof(Component).IsAssignableFrom(t) && !t.IsAbstract)
        .GroupBy(t => t.Name).ToDictionary(g => g.Key, g => g.First());

    /// <summary>
    /// A setting recorded while reading and applied only after every object exists, so an @
    /// reference can name an object written later in the file. component is set for field=value
    /// inside parentheses, and target for an object attribute.
    /// </summary>
    class Pending
    {
        public Component component;
        public GameObject target;
        public string member, value;
        public int line;
    }

    /// <summary>
    /// The embedded resources ending ".scene", minus those six characters. Text adds the extension
    /// back, so these names round-trip.
    /// </summary>
    public static string[] Names()
    {
        return typeof(SceneLoader).Assembly.GetManifestResourceNames()
            .Where(n => n.EndsWith(".scene")).Select(n => n.Substring(0, n.Length - 6)).ToArray();
    }

    public static string Text(string scene)
    {
        using (Stream s = typeof(SceneLoader).Assembly.GetManifestResourceStream(scene + ".scene"))
        {
            if (s == null) throw new ArgumentException("no scene description " + scene + ".scene");
            return new StreamReader(s).ReadToEnd();
        }
    }

    /// <summary>Builds the objects of a scene description (called by the engine inside a level load).</summary>
    public static void Build(string scene)
    {
        // built is in file order, which decides which object Find returns first. parents is a
        // stack of (indent, object) for nesting.
        var built = new List<GameObject>();
        var pending = new List<Pending>();
        var assets = new Dictionary<string, Object>();
        var parents = new List<KeyValuePair<int, GameObject>>();
        var prefabs = new List<GameObject>();
        foreach (var (raw, lineNo) in Lines(scene))
        {
            // Measured after Lines has turned tabs into four spaces.
            int indent = raw.Length - raw.TrimStart().Length;
            string line = raw.Trim();
            // "prefab " is stripped before "+", so "prefab +X" parses, while "+prefab X" looks for
            // an object named "prefab X".
            bool prefab = line.StartsWith("prefab ");
            if (prefab) line = line.Substring(7).Trim();
            bool existing = line.StartsWith("+");
            if (existing) line = line.Substring(1);
            // Only " | " with a space on both sides separates the name. Without it the whole line
            // is the name and nothing is set.
            int bar = line.IndexOf(" | ");
            string name = (bar < 0 ? line : line.Substring(0, bar)).Trim();
            string rest = bar < 0 ? "" : line.Substring(bar + 3);

            GameObject go;
            if (existing)
            {
                // A "+" line does not touch the parent stack, so indented lines after it still
                // nest under the last new object. Find only sees objects built so far.
                go = Find(built, name);
                if (go == null) throw new FormatException(scene + ":" + lineNo + ": no object " + name + " to add to");
            }
            else
            {
                go = new GameObject(name);
                while (parents.Count > 0 && parents[parents.Count - 1].Key >= indent) parents.RemoveAt(parents.Count - 1);
                // worldPositionStays is false, so the object starts at its parent's origin. The
                // later pos=, scale= and rot= are local anyway.
                if (parents.Count > 0) go.transform.SetParent(parents[parents.Count - 1].Value.transform, false);
                parents.Add(new KeyValuePair<int, GameObject>(indent, go));
                built.Add(go);
                // Only the line marked "prefab" is recorded; its children go along with it as part
                // of its hierarchy.
                if (prefab) prefabs.Add(go);
            }

            foreach (string token in Tokens(rest))
            {
                int eq = TopLevelIndex(token, '=');
                int paren = token.IndexOf('(');
                // An attribute is a top-level '=' that comes before any '('. So "pos=(1,2,3)" is
                // an attribute, while "Comp(a=1)" is a component.
                if (eq > 0 && (paren < 0 || eq < paren))
                {
                    pending.Add(new Pending { target = go, member = token.Substring(0, eq), value = token.Substring(eq + 1), line = lineNo });
                    continue;
                }
                string typeName = paren < 0 ? token : token.Substring(0, paren);
                Type type;
                if (!componentTypes.TryGetValue(typeName, out type))
                    throw new FormatException(scene + ":" + lineNo + ": unknown component " + typeName);
                // Transform is reused rather than added. On "+" lines the first existing component
                // of the type is reused so its fields are set. On new objects, each token adds
                // another instance, even when a type is repeated.
                Component c = type == typeof(Transform) ? go.transform : existing ? go.GetComponent(type) : null;
                if (c == null) c = go.AddComponent(type);
                if (paren > 0)
                    foreach (string arg in Split(token.Substring(paren + 1, token.Length - paren - 2), ','))
                    {
                        int aeq = arg.IndexOf('=');
                        if (aeq < 0) throw new FormatException(scene + ":" + lineNo + ": expected field=value in " + arg);
                        // Quotes are kept in the value; Parse strips them later.
                        pending.Add(new Pending { component = c, member = arg.Substring(0, aeq).Trim(), value = arg.Substring(aeq + 1).Trim(), line = lineNo });
                    }
            }
        }
        // Settings apply in file order. A field set twice keeps the later value, and each list
        // value appends another element.
        foreach (Pending p in pending)
        {
            try
            {
                if (p.component != null) SetMember(p.component, p.member, p.value, built, assets);
                else SetAttribute(p.target, p.member, p.value);
            }
            catch (Exception e) when (!(e is FormatException))
            {
                throw new FormatException(scene + ":" + p.line + ": " + p.member + "=" + p.value + ": " + e.Message);
            }
        }
        // Runs after all settings, so prefab copies carry the finished fields.
        foreach (GameObject go in prefabs) Engine.MakePrefab(go);
    }

    static IEnumerable<(string, int)> Lines(string scene)
    {
        // Lines are numbered in their own file, so errors in included lines point into the
        // included description.
        string[] lines = Text(scene).Replace("\r", "").Split('\n');
        for (int i = 0; i < lines.Length; i++)
        {
            string l = lines[i].TrimEnd();
            // Blank lines and comment lines are dropped, at any indent.
            if (l.Trim().Length == 0 || l.TrimStart().StartsWith("#")) continue;
            // Tested before trimming, so only an unindented include expands. An indented one is
            // read as an object named "include ...". Included lines keep their own indentation and
            // nest on the current stack.
            if (l.StartsWith("include "))
            {
                foreach (var inner in Lines(l.Substring(8).Trim())) yield return inner;
                continue;
            }
            yield return (l.Replace("\t", "    "), i + 1);
        }
    }

    // Tokens separated by spaces, keeping (...) and "..." together.
    static IEnumerable<string> Tokens(string s)
    {
        int depth = 0, start = 0;
        bool quote = false;
        // The loop runs one index past the end and treats it as a space, so the last token is
        // flushed. For example, Comp(text="a b") pos=(1,2,3) gives two tokens.
        for (int i = 0; i <= s.Length; i++)
        {
            char ch = i < s.Length ? s[i] : ' ';
            if (ch == '"') quote = !quote;
            else if (!quote && ch == '(') depth++;
            else if (!quote && ch == ')') depth--;
            else if (!quote && depth == 0 && ch == ' ')
            {
                if (i > start) yield return s.Substring(start, i - start);
                start = i + 1;
            }
        }
    }

    static IEnumerable<string> Split(string s, char sep)
    {
        int depth = 0, start = 0;
        bool quote = false;
        for (int i = 0; i <= s.Length; i++)
        {
            // Same scan as Tokens, but blank pieces are dropped: "a=1,,b=2" gives two pieces.
            char ch = i < s.Length ? s[i] : sep;
            if (ch == '"') quote = !quote;
            else if (!quote && ch == '(') depth++;
            else if (!quote && ch == ')') depth--;
            else if (!quote && depth == 0 && ch == sep)
            {
                if (s.Substring(start, i - start).Trim().Length > 0) yield return s.Substring(start, i - start);
                start = i + 1;
            }
        }
    }

    /// <summary>
    /// Counts parentheses but not quotes, unlike Tokens and Split.
    /// </summary>
    static int TopLevelIndex(string s, char c)
    {
        int depth = 0;
        for (int i = 0; i < s.Length; i++)
        {
            if (s[i] == '(') depth++;
            else if (s[i] == ')') depth--;
            else if (s[i] == c && depth == 0) return i;
        }
        return -1;
    }

    static GameObject Find(List<GameObject> built, string path)
    {
        foreach (GameObject go in built)
        {
            // A destroyed object compares equal to null through Unity's operator and is skipped.
            if (go == null) continue;
            // Matches a name, a full path, or a path ending at a '/' boundary; the earliest built
            // object wins.
            if (go.name == path || FullPath(go) == path || FullPath(go).EndsWith("/" + path)) return go;
        }
        return null;
    }

    static string FullPath(GameObject go)
    {
        return go.transform.parent == null ? go.name : FullPath(go.transform.parent.gameObject) + "/" + go.name;
    }

    static void SetAttribute(GameObject go, string key, string value)
    {
        switch (key)
        {
            // Attributes set the transform's local values, and an unknown key is a
            // FormatException.
            case "layer": go.layer = int.Parse(value); break;
            case "active": go.SetActive(bool.Parse(value)); break;
            case "pos": go.transform.localPosition = (Vector3)Parse(typeof(Vector3), value); break;
            case "scale": go.transform.localScale = (Vector3)Parse(typeof(Vector3), value); break;
            case "rot": go.transform.localEulerAngles = (Vector3)Parse(typeof(Vector3), value); break;
            default: throw new FormatException("unknown attribute " + key);
        }
    }

    static void SetMember(Component c, string member, string value, List<GameObject> built, Dictionary<string, Object> assets)
    {
        // Walks from the runtime type to its bases, public and non-public, so private fields of
        // base classes can be set. At each level a writable property wins over a field; a
        // read-only property falls through to a field of the same name.
        for (Type t = c.GetType(); t != null; t = t.BaseType)
        {
            const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly;
            PropertyInfo p = t.GetProperty(member, flags);
            if (p != null && p.CanWrite)
            {
                p.SetValue(c, Value(p.PropertyType, value, built, assets));
                return;
            }
            FieldInfo f = t.GetField(member, flags);
            if (f != null)
            {
                // A non-null list field given a value not starting with "[" gets one element
                // appended. For example, int[] {1} with "2" becomes {1,2}. A List<T> is added to
                // in place.
                if (f.GetValue(c) is IList list && !value.StartsWith("["))
                {
                    // The element type comes from the array, or from the list's first generic
                    // argument.
                    Type item = f.FieldType.IsArray ? f.FieldType.GetElementType() : f.FieldType.GetGenericArguments()[0];
                    if (list.IsFixedSize) f.SetValue(c, new ArrayList(list) { Value(item, value, built, assets) }.ToArray(item));   // an array can't grow: a copy with the value added
                    else list.Add(Value(item, value, built, assets));
                }
                else f.SetValue(c, Value(f.FieldType, value, built, assets));
                return;
            }
        }
        throw new FormatException(c.GetType().Name + " has no member " + member);
    }

    static object Value(Type type, string value, List<GameObject> built, Dictionary<string, Object> assets)
    {
        if (value.StartsWith("@"))
        {
            // The field's type picks what is returned: the GameObject, its transform, or its
            // component of that type. A missing object or component is a FormatException.
            GameObject go = Find(built, value.Substring(1));
            if (go == null) throw new FormatException("no object " + value);
            if (type == typeof(GameObject)) return go;
            if (type == typeof(Transform)) return go.transform;
            Component comp = go.GetComponent(type);
            if (comp == null) throw new FormatException(value + " has no " + type.Name);
            return comp;
        }
        if (value.StartsWith("res:")) return Resources.Load(value.Substring(4), type);
        if (value.StartsWith("new:"))
        {
            // Keyed by type and name, so within one Build every field naming the same new: asset
            // shares one instance. A Material is made from the text after "new:"; other types use
            // their parameterless constructor.
            string key = type.Name + ":" + value.Substring(4);
            Object asset;
            if (!assets.TryGetValue(key, out asset))
            {
                asset = type == typeof(Material) ? new Material(value.Substring(4)) : (Object)Activator.CreateInstance(type);
                asset.name = value.Substring(4);
                assets[key] = asset;
            }
            return asset;
        }
        if (type == typeof(EventDelegate))
        {
            // "T.M" is split at the last dot. Without "@", the target is the first built object
            // holding a T, in file order; with "@Obj", it is that object's T. The method M is
            // bound by name to that instance.
            int at = value.IndexOf('@');
            string call = at < 0 ? value : value.Substring(0, at);
            int dot = call.LastIndexOf('.');
            Type owner = componentTypes[call.Substring(0, dot)];
            Component target = at < 0 ? built.Select(g => g.GetComponent(owner)).First(x => x != null)
                : Find(built, value.Substring(at + 1)).GetComponent(owner);
            return new EventDelegate((EventDelegate.Callback)Delegate.CreateDelegate(typeof(EventDelegate.Callback), target, call.Substring(dot + 1)));
        }
        return Parse(type, value);
    }

    static object Parse(Type type, string value)
    {
        string v = value.Trim();
        // Surrounding quotes are stripped, so "text" and bare text read the same.
        if (v.StartsWith("\"") && v.EndsWith("\"")) v = v.Substring(1, v.Length - 2);
        var inv = System.Globalization.CultureInfo.InvariantCulture;
        if (type == typeof(string)) return v;
        if (type == typeof(bool)) return bool.Parse(v);
        if (type == typeof(int)) return int.Parse(v, inv);
        if (type == typeof(float)) return float.Parse(v, inv);
        if (type.IsEnum) return Enum.Parse(type, v);
        // Vectors and colours take the numbers inside the parentheses. "(2,3)" becomes
        // Vector3(2,3,0), and colour "(1,0,0)" gets alpha 1.
        float[] n = v.Trim('(', ')').Split(',').Select(x => float.Parse(x.Trim(), inv)).ToArray();
        if (type == typeof(Vector3)) return new Vector3(n[0], n[1], n.Length > 2 ? n[2] : 0);
        if (type == typeof(Vector2)) return new Vector2(n[0], n[1]);
        if (type == typeof(Color)) return new Color(n[0], n[1], n[2], n.Length > 3 ? n[3] : 1);
        // Reached only when the value reads as numbers; other text throws from float.Parse first.
        throw new FormatException("can't read a " + type.Name + " from " + value);
    }
}
