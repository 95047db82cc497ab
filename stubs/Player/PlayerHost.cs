// Stand-in for the Unity player: it does the engine's part that a scene and the player would do.
// It sets the paths and the screen size, creates the boot scene's objects, runs frames about 30 a
// second and carries out the commands click, press and release, drag, type, gm, wait, show and quit. A click on a
// button that only the screen's (unshipped) prefab holds, or that a blank placeholder made without
// the prefab's listener, reaches the screen's "NameOnClick" handler (on any component of the
// screen's object), a button that is a prefab of its own its own component's; a click on a
// screen's window is a tap on its background.
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using System.Text;
using System.Threading;
using UnityEngine;

public class PlayerHost
{
    const float FrameSeconds = 1f / 30f;

    public TextWriter Output = Console.Out;
    /// <summary>Whether a frame waits for the rest of its 1/30 second (a test's run needs not).</summary>
    public bool Paced = true;

    /// <summary>Sets the paths and the screen, then creates the objects of the boot scene.</summary>
    public void Boot(string resourcesPath, string dataPath)
    {
        EngineLoop.ResourcesPath = resourcesPath;
        Application.dataPath = Path.Combine(dataPath, "Data");
        Application.persistentDataPath = Path.Combine(dataPath, "Persistent");
        Application.streamingAssetsPath = Path.Combine(dataPath, "StreamingAssets");
        Application.temporaryCachePath = Path.Combine(dataPath, "Cache");
        Directory.CreateDirectory(Application.persistentDataPath);
        Directory.CreateDirectory(Application.temporaryCachePath);
        Screen.width = 1280;
        Screen.height = 720;
        new GameObject("AssetBundleDownloader").AddComponent<AssetBundleDownloader>();
        new GameObject("BackgroundLoadManager").AddComponent<BackgroundLoadManager>();
        new GameObject("Cheat").AddComponent<Cheat>();
        new GameObject("SDKManager_Tw").AddComponent<SDKManager_Tw>();
        new GameObject("LocalPushManager").AddComponent<LocalPushManager>();
        new GameObject("GameDirector").AddComponent<GameDirector>();
    }

    /// <summary>Runs one frame and waits for the rest of its 1/30 second.</summary>
    public void Frame()
    {
        DateTime start = DateTime.UtcNow;
        EngineLoop.RunFrame(FrameSeconds);
        TimeSpan left = Paced ? TimeSpan.FromSeconds(FrameSeconds) - (DateTime.UtcNow - start) : TimeSpan.FromMilliseconds(2);
        if (left > TimeSpan.Zero)
            Thread.Sleep(left);
    }

    /// <summary>Carries out one command line; false once the Player is to stop.</summary>
    public bool Execute(string line)
    {
        string[] parts = line.Trim().Split(new[] { ' ' }, 2, StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length == 0)
            return true;
        string arg = parts.Length > 1 ? parts[1] : string.Empty;
        switch (parts[0])
        {
            case "click":
                GameObject target = Find(arg);
                if (target != null ? !Click(target) : !ClickPrefabButton(arg))
                    Output.WriteLine((target != null ? "disabled object " : "no active object ") + arg);
                break;
            case "press":
                // The finger stays down (a long press shows a press hint) until "release".
                if (!UICamera.SimulatePress(Find(arg)))
                    Output.WriteLine("no active object " + arg);
                break;
            case "release":
                if (!UICamera.SimulateRelease())
                    Output.WriteLine("nothing pressed");
                break;
            case "drag":
                // Both paths hold spaces: FROM is the first part before " UI Root" or another root's name that names an object.
                int split = arg.IndexOf(' ');
                while (split > 0 && (Find(arg.Substring(0, split)) == null || Find(arg.Substring(split + 1)) == null))
                    split = arg.IndexOf(' ', split + 1);
                if (split < 0 || !UICamera.SimulateDragDrop(Find(arg.Substring(0, split)), Find(arg.Substring(split + 1))))
                    Output.WriteLine("no drag " + arg);
                break;
            case "type":
                // Paths hold spaces ("UI Root/..."): the path is the first part before a space that names an object.
                int cut = arg.IndexOf(' ');
                while (cut > 0 && Find(arg.Substring(0, cut)) == null)
                    cut = arg.IndexOf(' ', cut + 1);
                GameObject input = cut > 0 ? Find(arg.Substring(0, cut)) : Find(arg);
                if (input == null || !UIInput.SimulateType(input, cut > 0 ? arg.Substring(cut + 1) : string.Empty))
                    Output.WriteLine("no input " + arg);
                break;
            case "gm":
                GUI.typedText = arg;
                GUI.enterPressed = true;
                break;
            case "wait":
                int frames;
                for (int i = int.TryParse(arg, out frames) ? frames : 1; i > 0 && !EngineLoop.QuitRequested; i--)
                    Frame();
                break;
            case "show":
                Show();
                break;
            case "quit":
                // The user closes the game: the frame after it tells the game OnApplicationQuit.
                Application.Quit();
                Frame();
                return false;
            default:
                Output.WriteLine("unknown command " + parts[0]);
                break;
        }
        return !EngineLoop.QuitRequested;
    }

    /// <summary>
    /// The active GameObject at PATH: names from a root object, joined by '/'; "name[N]" is the Nth
    /// active child of that name (from 0), as show prints it, and a plain name the first active one.
    /// </summary>
    public static GameObject Find(string path)
    {
        string[] names = path.Split('/');
        foreach (GameObject root in EngineLoop.RootObjects)
        {
            if (root.name != names[0] || !root.activeInHierarchy)
                continue;
            Transform t = root.transform;
            for (int i = 1; i < names.Length && t != null; i++)
                t = ActiveChild(t, names[i]);
            if (t != null)
                return t.gameObject;
        }
        return null;
    }

    static Transform ActiveChild(Transform parent, string name)
    {
        int n = 0, open = name.EndsWith("]") ? name.LastIndexOf('[') : -1;
        if (open > 0 && int.TryParse(name.Substring(open + 1, name.Length - open - 2), out n))
            name = name.Substring(0, open);
        for (int i = 0; i < parent.childCount; i++)
        {
            Transform c = parent.GetChild(i);
            if (c.name == name && c.gameObject.activeSelf && n-- == 0)
                return c;
        }
        // A placeholder's container makes a child of the prefab's that is asked for by name.
        Transform made = n == 0 ? parent.Find(name) : null;
        return made != null && made.gameObject.activeSelf ? made : null;
    }

    /// <summary>
    /// A tap on target. On a screen's window it is a tap on the screen's background (its modal
    /// collider tells the screen OnModalClick). A button that a blank placeholder made lacks the
    /// listener that the prefab's button holds and that UILogicBase.InitMenuProc wires to the
    /// screen's "NameOnClick": it gets it as GUIHelper.RegistUIEvents wires it.
    /// </summary>
    static bool Click(GameObject target)
    {
        foreach (IMenuEntry menu in MenuPlatform.Ins.OpenMenus)
        {
            Component screen = menu as Component;
            if (screen == null || menu.GetWinObj() == null)
                continue;
            if (menu.GetWinObj() == target)
            {
                screen.gameObject.SendMessage("OnModalClick", SendMessageOptions.DontRequireReceiver);
                return true;
            }
            UIEventListener listener = NGUITools.Peek<UIEventListener>(target);
            Transform t = target.transform;
            while (t != null && t != menu.GetWinObj().transform)
                t = t.parent;
            if ((listener == null || listener.onClick == null) && t != null && Handles(screen.gameObject, target.name + "OnClick"))
            {
                if (listener == null)
                    target.AddComponent<UIEventListener>();
                GUIHelper.RegistUIEvents(screen.gameObject, target);
                break;
            }
        }
        // A button that is a prefab of its own (e.g. GUIPrefabs/HelpButton, named "HelpButton(Clone)")
        // calls its own component's "NameOnClick", which the prefab's button is wired to.
        string own = target.name.Replace("(Clone)", string.Empty) + "OnClick";
        UIEventListener mine = NGUITools.Peek<UIEventListener>(target);
        if ((mine == null || mine.onClick == null) && Handles(target, own))
            UIEventListener.Get(target).onClick += go => go.SendMessage(own, SendMessageOptions.DontRequireReceiver);
        return UICamera.SimulateClick(target);
    }

    /// <summary>Whether a component of receiver (which SendMessage reaches) has the method.</summary>
    static bool Handles(GameObject receiver, string method)
    {
        foreach (MonoBehaviour c in receiver.GetComponents<MonoBehaviour>())
            if (c.GetType().GetMember(method, MemberTypes.Method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).Length > 0)
                return true;
        return false;
    }

    /// <summary>
    /// A button of a screen's prefab, which a blank placeholder window lacks: the screen names it
    /// by its "NameOnClick" handler. It is made at PATH on the first click, with a listener wired
    /// as GUIHelper.RegistUIEvents wires a prefab's buttons, so later clicks find it. Where the
    /// screen holds a button of that name elsewhere, the tap is that button's (refused when it is
    /// hidden or off).
    /// </summary>
    static bool ClickPrefabButton(string path)
    {
        int slash = path.LastIndexOf('/');
        GameObject parent = slash > 0 ? Find(path.Substring(0, slash)) : null;
        // A button that the screen holds but hides can't be tapped.
        if (parent == null || parent.transform.Find(path.Substring(slash + 1)) != null)
            return false;
        string handler = path.Substring(slash + 1) + "OnClick";
        foreach (IMenuEntry menu in MenuPlatform.Ins.OpenMenus)
        {
            Component screen = menu as Component;
            GameObject window = menu.GetWinObj();
            Transform t = parent.transform;
            while (t != null && window != null && t != window.transform)
                t = t.parent;
            if (t == null || window == null || screen == null || !Handles(screen.gameObject, handler))
                continue;
            // The screen's own button of that name elsewhere in it (its accessor's, named as the
            // prefab names it) is the button: hidden or off, it refuses the tap as it would.
            GameObject own = null;
            foreach (Transform c in window.GetComponentsInChildren<Transform>(true))
                if (c.name == path.Substring(slash + 1) && (own == null || !own.activeInHierarchy))
                    own = c.gameObject;
            if (own != null)
                return Click(own);
            GameObject button = new GameObject(path.Substring(slash + 1));
            button.transform.SetParent(parent.transform, false);
            button.AddComponent<UIEventListener>();
            GUIHelper.RegistUIEvents(screen.gameObject, button);
            return UICamera.SimulateClick(button);
        }
        return false;
    }

    /// <summary>Prints each open screen under a UI root and the text of its active labels (on active
    /// objects, not switched off) and text meshes.</summary>
    public void Show()
    {
        foreach (GameObject root in EngineLoop.RootObjects)
        {
            if (!root.activeInHierarchy || root.GetComponents<UIRoot>().Length == 0)
                continue;
            for (int i = 0; i < root.transform.childCount; i++)
            {
                Transform screen = root.transform.GetChild(i);
                if (!screen.gameObject.activeSelf)
                    continue;
                Output.WriteLine("screen " + root.name + "/" + screen.name);
                foreach (UILabel label in screen.GetComponentsInChildren<UILabel>())
                    if (label.enabled && !string.IsNullOrEmpty(label.text))
                        Output.WriteLine("  " + PathOf(label.transform, root.transform) + ": " + label.text);
                // The game's own text meshes (the chat's lines) are labels too.
                foreach (CustomFontMesh mesh in screen.GetComponentsInChildren<CustomFontMesh>())
                    if (!string.IsNullOrEmpty(mesh.Text))
                        Output.WriteLine("  " + PathOf(mesh.transform, root.transform) + ": " + mesh.Text);
            }
        }
    }

    public static string PathOf(Transform t, Transform root)
    {
        StringBuilder path = new StringBuilder(NameOf(t));
        for (Transform p = t.parent; p != null && p != root; p = p.parent)
            path.Insert(0, NameOf(p) + "/");
        return root.name + "/" + path;
    }

    /// <summary>The name, with "[N]" where N active siblings before it share it or one after it does.</summary>
    static string NameOf(Transform t)
    {
        if (t.parent == null)
            return t.name;
        int index = -1, count = 0;
        for (int i = 0; i < t.parent.childCount; i++)
        {
            Transform c = t.parent.GetChild(i);
            if (c.name != t.name || !c.gameObject.activeSelf)
                continue;
            if (c == t)
                index = count;
            count++;
        }
        return count > 1 && index >= 0 ? t.name + "[" + index + "]" : t.name;
    }
}
