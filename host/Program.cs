// The start of the program: does what the Unity scene and engine do for the game. It builds the scene's manager
// objects with their components and serialized fields, the main camera, then Main (whose Awake starts the game), and
// then reads commands, one a line, from standard input and runs the frames they ask for.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;

/// <summary>
/// Builds the scene once, then turns each line of standard input into simulated frames, touches,
/// clicks or printouts of the object tree.
/// </summary>
public static class Program
{
    /// <summary>
    /// The invariant culture makes "0.5" parse with a dot whatever the machine's locale, and makes
    /// the numbers printed by Show use dots as well.
    /// </summary>
    static readonly CultureInfo Inv = CultureInfo.InvariantCulture;

    public static void Main()
    {
        BuildScene();
        string line;
        while ((line = Console.ReadLine()) != null)
        {
            line = line.Trim();
            // Blank lines and lines that start with # are skipped without echo, so a command file
            // can carry notes.
            if (line.Length == 0 || line.StartsWith("#"))
            {
                continue;
            }
            // Each command is echoed with "> " before it runs, so every host line that follows in
            // the output can be matched to the command that caused it.
            Console.WriteLine("> " + line);
            // An exception from one command, such as a missing argument, a bad number or an
            // unknown object, is printed as "host: message" and the loop goes on with the next
            // line.
            try
            {
                Run(line.Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
            }
            catch (Exception e)
            {
                Console.WriteLine("host: " + e.Message);
            }
        }
        // End of input, when ReadLine gives null, ends the run through Application.Quit.
        Application.Quit();
    }

    static void BuildScene()
    {
        GameObject camera = new GameObject("Main Camera");
        // The MainCamera tag is what lets Camera.main find this camera later in ScreenPointOf.
        camera.tag = "MainCamera";
        camera.AddComponent<Camera>();
        camera.transform.position = new Vector3(0, 0, -1000);

        // The manager objects first, then their components, as the scene holds them all before any Awake runs.
        string[] names = { "BlockManager", "InputManager", "NetworkManager", "PlayerManager", "ObjectPoolManager",
            "UIManager", "PopupManager", "GameDataManager", "EffectManager", "InAppManager", "TutorialManager",
            "SoundManager", "LocalDataManager", "AssetBundleManager", "PluginManager", "tk2dUIManager" };
        // The types are matched to the names by index, so both arrays must keep the same length
        // and order; the "PluginManager" object gets the Plugin_Manager component.
        Type[] types = { typeof(BlockManager), typeof(InputManager), typeof(NetworkManager), typeof(PlayerManager),
            typeof(ObjectPoolManager), typeof(UIManager), typeof(PopupManager), typeof(GameDataManager),
            typeof(EffectManager), typeof(InAppManager), typeof(TutorialManager), typeof(SoundManager),
            typeof(LocalDataManager), typeof(AssetBundleManager), typeof(Plugin_Manager), typeof(tk2dUIManager) };
        GameObject[] objects = new GameObject[names.Length];
        for (int i = 0; i < names.Length; i++)
        {
            objects[i] = new GameObject(names[i]);
            objects[i].SetActive(false);
        }
        for (int i = 0; i < names.Length; i++)
        {
            Component c = objects[i].AddComponent(types[i]);
            // The pool's serialized fields are filled here, while its object is still inactive:
            // eight prefabs, of which Prefab[0] is tagged Block and has a 76 by 76 box collider.
            if (c is ObjectPoolManager)
            {
                ObjectPoolManager pool = (ObjectPoolManager)c;
                pool.m_goMainPool = Engine.NewPlaceholder("MainPool", false);
                pool.Prefab = new GameObject[8];
                for (int p = 0; p < pool.Prefab.Length; p++)
                {
                    pool.Prefab[p] = Engine.NewPlaceholder("Prefab" + p, true);
                }
                pool.Prefab[0].tag = "Block";
                pool.Prefab[0].AddComponent<BoxCollider>().size = new Vector3(76, 76, 0);
            }
        }
        foreach (GameObject go in objects)
        {
            go.SetActive(true);
        }

        GameObject main = new GameObject("Main");
        main.SetActive(false);
        // GA3 is set while Main's object is inactive, so the field is already filled when
        // activation brings on Main's Awake; Main comes after every manager is active.
        Main game = main.AddComponent<Main>();
        game.GA3 = main.AddComponent<GoogleAnalyticsV3>();
        main.SetActive(true);
    }

    /// <summary>
    /// cmd[0] is the verb; a verb with too few arguments throws an index error, which Main prints.
    /// </summary>
    static void Run(string[] cmd)
    {
        switch (cmd[0])
        {
            case "wait":
                // Seconds become frames at 60 a second: "wait 0.5" runs Round(30) = 30 frames, and
                // "wait 0.01" gives 0.6, which rounds to 1 frame.
                Frames((int)Math.Round(float.Parse(cmd[1], Inv) * 60f));
                break;
            case "tap":
                {
                    // "tap x y" uses screen coordinates, and "tap Name" uses the named object's
                    // screen point; the touch is held for one frame and then released, with one
                    // more frame after release.
                    Vector2 at = cmd.Length >= 3 ? Point(cmd[1], cmd[2]) : ScreenPointOf(cmd[1]);
                    Input.BeginTouch(at);
                    Frames(1);
                    Input.EndTouch();
                    Frames(1);
                }
                break;
            case "drag":
                {
                    // "drag x1 y1 x2 y2" has five tokens; otherwise "drag A B" names two objects.
                    Vector2 from = cmd.Length >= 5 ? Point(cmd[1], cmd[2]) : ScreenPointOf(cmd[1]);
                    Vector2 to = cmd.Length >= 5 ? Point(cmd[3], cmd[4]) : ScreenPointOf(cmd[2]);
                    Input.BeginTouch(from);
                    Frames(1);
                    const int steps = 6;
                    // The touch moves in six equal steps, i/6 of the way each time: from (0,0) to
                    // (60,0) it visits 10, 20 and so on up to 60, so the last step lands on the
                    // target; a drag takes 8 frames in all.
                    for (int i = 1; i <= steps; i++)
                    {
                        Input.MoveTouch(from + (to - from) * ((float)i / steps));
                        Frames(1);
                    }
                    Input.EndTouch();
                    Frames(1);
                }
                break;
            case "click":
                Click(cmd[1]);
                break;
            case "key":
                // Enum.Parse is case-sensitive here, and an unknown key name throws, which Main
                // prints.
                Input.PressKey((KeyCode)Enum.Parse(typeof(KeyCode), cmd[1]));
                Frames(2);
                break;
            case "show":
                Show(Find(cmd[1]).transform, 0);
                break;
            case "pause":
                // Pause sends the focus loss before the pause, and resume sends the two messages
                // in the reverse order.
                Engine.SendToAll("OnApplicationFocus", false);
                Engine.SendToAll("OnApplicationPause", true);
                break;
            case "resume":
                Engine.SendToAll("OnApplicationPause", false);
                Engine.SendToAll("OnApplicationFocus", true);
                break;
            case "quit":
                Application.Quit();
                break;
            default:
                Console.WriteLine("host: unknown command " + cmd[0]);
                break;
        }
    }

    static void Frames(int count)
    {
        for (int i = 0; i < count; i++)
        {
            Engine.RunFrame();
        }
    }

    static Vector2 Point(string x, string y)
    {
        return new Vector2(float.Parse(x, Inv), float.Parse(y, Inv));
    }

    static GameObject Find(string name)
    {
        // An unknown name throws, so Main prints "host: no object" followed by the name.
        GameObject go = Engine.Lookup(name);
        if (go == null)
        {
            throw new Exception("no object " + name);
        }
        return go;
    }

    static Vector2 ScreenPointOf(string name)
    {
        GameObject go = Find(name);
        BoxCollider box = Existing<BoxCollider>(go);
        // The collider's center, turned into world space, is used when the object has a
        // BoxCollider; otherwise the transform's position is used.
        Vector3 world = box != null ? go.transform.TransformPoint(box.center) : go.transform.position;
        return Camera.main.WorldToScreenPoint(world);
    }

    // GetComponent would add a missing component to a placeholder; the host only reads what is there.
    static T Existing<T>(GameObject go) where T : Component
    {
        T[] all = go.GetComponents<T>();
        return all.Length > 0 ? all[0] : null;
    }

    static void Click(string name)
    {
        // Clicks go through the item's SimulateClick rather than through screen coordinates, and
        // they are refused for an object without a tk2dUIItem or one that is inactive in the
        // hierarchy.
        tk2dUIItem item = Existing<tk2dUIItem>(Find(name));
        if (item == null)
        {
            Console.WriteLine("host: " + name + " has no tk2dUIItem");
        }
        else if (!item.gameObject.activeInHierarchy)
        {
            Console.WriteLine("host: click refused, " + name + " is not active");
        }
        else
        {
            try
            {
                if (!item.SimulateClick())
                {
                    Console.WriteLine("host: click refused, input is disabled");
                }
            }
            catch (Exception e)
            {
                // An exception thrown during the click is logged here instead of reaching Main, so
                // the frame after it still runs.
                Debug.LogException(e);
            }
        }
        // One frame runs after every click attempt, whether it was refused or not.
        Frames(1);
    }

    // The object and its children: active, position, sprite, text, value, alpha, clip, sound.
    static void Show(Transform t, int depth)
    {
        Vector3 p = t.position;
        // The indent is two spaces per depth, and "0.#" gives at most one decimal: a position of
        // (12.345, -40) prints as "(12.3, -40)".
        string line = new string(' ', depth * 2) + t.name + (t.gameObject.activeInHierarchy ? " active" : " inactive")
            + string.Format(Inv, " ({0:0.#}, {1:0.#})", p.x, p.y);
        // The values come out in the fixed order that Values yields them in, each written as
        // key=value.
        foreach (KeyValuePair<string, object> v in Values(t.gameObject))
        {
            line += " " + v.Key + "=" + v.Value;
        }
        Console.WriteLine(line);
        // Enumerating a Transform visits its direct children, so the recursion prints the whole
        // subtree depth-first.
        foreach (Transform child in t)
        {
            Show(child, depth + 1);
        }
    }

    static IEnumerable<KeyValuePair<string, object>> Values(GameObject go)
    {
        tk2dBaseSprite sprite = Existing<tk2dBaseSprite>(go);
        // A sprite with an empty name is left out of the line.
        if (sprite != null && sprite.CurrentSprite.name != string.Empty)
        {
            yield return new KeyValuePair<string, object>("sprite", sprite.CurrentSprite.name);
        }
        tk2dTextMesh text = Existing<tk2dTextMesh>(go);
        if (text != null)
        {
            // The text is quoted so that spaces or an empty text can be seen.
            yield return new KeyValuePair<string, object>("text", "\"" + text.text + "\"");
        }
        tk2dUIProgressBar bar = Existing<tk2dUIProgressBar>(go);
        if (bar != null)
        {
            // "0.###" prints 0.5 as "0.5" and 1/3 as "0.333".
            yield return new KeyValuePair<string, object>("value", bar.Value.ToString("0.###", Inv));
        }
        Renderer renderer = Existing<Renderer>(go);
        if (renderer != null && renderer.sharedMaterial != null)
        {
            yield return new KeyValuePair<string, object>("alpha", renderer.sharedMaterial.color.a.ToString("0.##", Inv));
        }
        tk2dSpriteAnimator animator = Existing<tk2dSpriteAnimator>(go);
        // The clip is listed only while the animator is playing, and the sound only while a clip
        // is set and playing.
        if (animator != null && animator.Playing)
        {
            yield return new KeyValuePair<string, object>("clip", animator.CurrentClip.name);
        }
        AudioSource sound = Existing<AudioSource>(go);
        if (sound != null && sound.clip != null && sound.isPlaying)
        {
            yield return new KeyValuePair<string, object>("sound", sound.clip.name);
        }
    }
}
