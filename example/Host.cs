// Stand-in for the Unity engine's host part: builds a panel as its scene would hold it, runs frames
// and turns typed clicks and keys into button calls and input. One command a line from standard input.
using System;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using UnityEngine.EventSystems;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Commands run one per line until standard input ends, each through Command.
/// </summary>
public static class Host
{
    const string Commands = "commands: open <Script> | click <Method> [arg] | key A | drag <dx> <seconds> | wait <seconds> | set <Script>.<field> <int> | show";
    // The screens a panel switches to: hidden at first, beside the panel.
    static readonly string[] Screens = { "menuobj", "_vehiclese", "_previouspage", "_shopanel", "t1", "t2", "t3" };
    /// <summary>
    /// Every type compiled with Complete: searched by name for open and set, and walked by show to
    /// print public static ints.
    /// </summary>
    static readonly Type[] Scripts = typeof(Complete).Assembly.GetTypes();
    /// <summary>
    /// Set by each open; click and show act on it.
    /// </summary>
    public static MonoBehaviour script;
    /// <summary>
    /// Selected in the EventSystem before every click except LevelActions.
    /// </summary>
    static GameObject button;
    /// <summary>
    /// Gives each sprite its own width, counting across opens: 110, then 120, and on.
    /// </summary>
    static int sprites;

    public static void Main()
    {
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            Command(line);
        }
    }

    public static void Command(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        // The command word with its count of words, e.g. "open2".
        string command = words.Length > 0 ? words[0] + words.Length : "";
        // Any MonoBehaviour type but PluginManager, which every open adds itself.
        Type open = command == "open2" ? Scripts.FirstOrDefault(t => t.Name == words[1] && t.IsSubclassOf(typeof(MonoBehaviour)) && t != typeof(PluginManager)) : null;
        string[] set = command == "set3" ? words[1].Split('.') : new string[0];
        // "set Menu.menuopen 2" looks up a public static field; an unknown type or field leaves
        // null, and the line then prints the usage.
        FieldInfo field = set.Length == 2 ? Scripts.FirstOrDefault(t => t.Name == set[0])?.GetField(set[1], BindingFlags.Public | BindingFlags.Static) : null;
        float a = 0, b = 0;
        // Both arguments must parse as invariant floats: "drag 300 0.5" gives a = 300 and b = 0.5.
        bool numbers = words.Length > 1 && float.TryParse(words[1], CultureInfo.InvariantCulture, out a) && (words.Length < 3 || float.TryParse(words[2], CultureInfo.InvariantCulture, out b));
        if (open != null)
        {
            Open(open);
        }
        else if ((command == "click2" || command == "click3") && script != null)
        {
            Click(words[1], words.Length > 2 ? words[2] : null);
        }
        else if (command == "key2" && Enum.TryParse(words[1], out KeyCode key))
        {
            // The key is down for the next frame only, whichever command runs it.
            Input.keysDown.Add(key);
        }
        else if (command == "drag3" && numbers)
        {
            // A first pressed frame at x 0 gives GetMouseButtonDown; the pointer then moves by dx
            // and stays held.
            Input.mousePosition = Vector3.zero;
            Input.mouseHeld = true;
            Engine.Frame();
            Input.mousePosition = new Vector3(a, 0, 0);
            Engine.Run(b);
            // The release frame gives GetMouseButtonUp; "drag 300 0.5" runs 1 + 25 + 1 frames.
            Input.mouseHeld = false;
            Engine.Frame();
        }
        else if (command == "wait2" && numbers)
        {
            // "wait 1" runs 50 frames; "wait 0.005" rounds to none.
            Engine.Run(a);
        }
        else if (field != null && field.FieldType == typeof(int) && int.TryParse(words[2], out int value))
        {
            field.SetValue(null, value);
        }
        else if (command == "show1")
        {
            Show();
        }
        else
        {
            Console.WriteLine(Commands);
        }
    }

    // A new scene: its EventSystem and PluginManager, then the panel with its fields set, made active.
    static void Open(Type type)
    {
        // Old objects test false afterwards, and pending Invokes, coroutines and scene loads are
        // dropped.
        Engine.Clear();
        new GameObject("EventSystem").AddComponent<EventSystem>();
        new GameObject("PluginManager").AddComponent<PluginManager>();
        GameObject panel = new GameObject(type.Name);
        // Inactive while filled, so Awake and OnEnable wait for SetActive(true) below and see the
        // fields.
        panel.SetActive(false);
        script = (MonoBehaviour)panel.AddComponent(type);
        button = Make("button", panel);
        foreach (FieldInfo f in type.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic))
        {
            // Only public fields and those marked SerializeField are filled; others keep what the
            // script gives them.
            if (!f.IsPublic && !f.IsDefined(typeof(SerializeField)))
            {
                continue;
            }
            bool array = f.FieldType.IsArray;
            Type t = array ? f.FieldType.GetElementType() : f.FieldType;
            // Arrays get 15 slots for _levels, 7 for daytex, coinstexts and totalcoinsadded, and 3
            // otherwise.
            Array values = Array.CreateInstance(t, !array ? 1 : f.Name == "_levels" ? 15 : f.Name == "daytex" || f.Name == "coinstexts" || f.Name == "totalcoinsadded" ? 7 : 3);
            for (int i = 0; i < values.Length; i++)
            {
                // Slots are named from 1, as "_levels 1" to "_levels 15".
                string name = array ? f.Name + " " + (i + 1) : f.Name;
                // thisobj is the panel itself; a component field gets a new object holding one;
                // int arrays hold 100, 200, 300; string arrays "fail text 1" on; clips and sprites
                // take the slot's name.
                values.SetValue(t == typeof(GameObject) ? (name == "thisobj" ? panel : Make(name, panel))
                    : t.IsSubclassOf(typeof(Component)) ? Make(name, panel).AddComponent(t)
                    : t == typeof(Sprite) ? new Sprite(name, 100 + 10 * ++sprites, 100)
                    : t == typeof(AudioClip) ? new AudioClip { name = name }
                    : t == typeof(int) && array ? (i + 1) * 100
                    : t == typeof(string) && array ? "fail text " + (i + 1)
                    : null, i);
            }
            // Single values that are not engine objects keep their initializers; an array of
            // another value type, such as float, is still set, holding zeros.
            if (values.GetValue(0) is UnityEngine.Object || array && values.GetValue(0) != null)
            {
                f.SetValue(script, array ? values : values.GetValue(0));
            }
        }
        if (script is Complete complete)
        {
            // Adds a Button to Complete's _doublereward object; show reports it when not
            // interactable.
            complete._doublereward.AddComponent<Button>();
        }
        if (script is LevelSelection levels)
        {
            panel.AddComponent<AudioSource>();
            // Each level gets a RectTransform in place of its Transform, moves under holder, and
            // gets an Image and two Text children.
            foreach (GameObject level in levels._levels)
            {
                level.AddComponent<RectTransform>().SetParent(levels.holder.transform);
                level.AddComponent<Image>();
                Make(level.name + " status", level).AddComponent<Text>();
                Make(level.name + " number", level).AddComponent<Text>();
            }
        }
        // A _vehiclese screen gets a VehicleSelection and a Menu, each with a Text child; their
        // Awake waits until the screen is shown.
        if (type.GetField("_vehiclese")?.GetValue(script) is GameObject vehicles)
        {
            vehicles.AddComponent<VehicleSelection>()._coinstext = Make("vehicleselection coins", vehicles).AddComponent<Text>();
            vehicles.AddComponent<Menu>().coinstext = Make("menu coins", vehicles).AddComponent<Text>();
        }
        // Awake and OnEnable run here; the frame then runs Start and the first Update.
        panel.SetActive(true);
        Engine.Frame();
    }

    static GameObject Make(string name, GameObject panel)
    {
        GameObject o = new GameObject(name);
        // Screens stay hidden at the scene root, so only their own SetActive shows them.
        if (Screens.Contains(name))
        {
            o.SetActive(false);
        }
        else
        {
            o.transform.SetParent(panel.transform);
        }
        return o;
    }

    // A Button's OnClick: the button is selected, then the open script's method is called.
    static void Click(string method, string arg)
    {
        MethodInfo m = script.GetType().GetMethod(method);
        // The method must be public and take an argument exactly when one is given.
        if (m == null || m.GetParameters().Length != (arg == null ? 0 : 1))
        {
            Console.WriteLine(Commands);
        }
        else if (!script.gameObject.activeInHierarchy)
        {
            Console.WriteLine(script.GetType().Name + " is not shown: no button to tap");
        }
        else
        {
            try
            {
                // Converts the text to the parameter's type with invariant culture; text that
                // cannot convert is caught below.
                object[] args = arg == null ? null : new[] { Convert.ChangeType(arg, m.GetParameters()[0].ParameterType, CultureInfo.InvariantCulture) };
                // LevelActions selects slot arg - 1, so 3 selects "_levels 3".
                EventSystem.current.SetSelectedGameObject(method == "LevelActions" ? ((LevelSelection)script)._levels[(int)args[0] - 1] : button);
                m.Invoke(script, args);
            }
            catch (Exception e)
            {
                // Invoke wraps the method's exception, so its inner message is printed.
                Console.WriteLine((e.InnerException ?? e).Message);
            }
        }
    }

    static void Show()
    {
        // Each object in creation order, then only what differs from a fresh one, such as a fill
        // other than 1.
        foreach (GameObject o in Engine.objects)
        {
            Text text = o.GetComponent<Text>();
            Image image = o.GetComponent<Image>();
            Button b = o.GetComponent<Button>();
            Console.WriteLine(o.name + ": " + (o.activeInHierarchy ? "shown" : "hidden")
                + (text != null && text.text != "" ? ", text \"" + text.text + "\"" : "")
                + (text != null && !text.enabled ? ", text off" : "")
                + (image != null && image.sprite != null ? ", sprite " + image.sprite.name : "")
                + (image != null && image.fillAmount != 1 ? ", fill " + image.fillAmount : "")
                + (b != null && !b.interactable ? ", not interactable" : "")
                + (!o.transform.localScale.Equals(Vector3.one) ? ", scale " + o.transform.localScale : "")
                + (!o.transform.localPosition.Equals(Vector3.zero) ? ", position " + o.transform.localPosition : ""));
        }
        // Only the script's own public instance fields.
        foreach (FieldInfo f in script.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.DeclaredOnly))
        {
            Console.WriteLine(script.GetType().Name + "." + f.Name + " = " + Describe(f.GetValue(script)));
        }
        foreach (Type t in Scripts)
        {
            foreach (FieldInfo f in t.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(int)))
            {
                Console.WriteLine(t.Name + "." + f.Name + " = " + f.GetValue(null));
            }
        }
        Console.WriteLine("Time.timeScale = " + Time.timeScale);
        Console.WriteLine("scene = " + SceneManager.GetActiveScene().name);
        // The prefs file as saved, or nothing if none exists.
        Console.Write(File.Exists(PlayerPrefs.file) ? File.ReadAllText(PlayerPrefs.file) : "");
    }

    static string Describe(object v)
    {
        // Arrays join element by element, a component shows its object's name, and null shows as
        // none.
        return v is Array a ? string.Join(", ", a.Cast<object>().Select(Describe))
            : v is Component c ? c.gameObject.name
            : v is UnityEngine.Object o ? o.name
            : v == null ? "none" : v.ToString();
    }
}
