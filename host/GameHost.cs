// Plays Unity's part at the start: builds what the first scene holds, builds each level's root when src
// loads a level, drives the frame loop and does the player's part (click, type, show).
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;
using Object = UnityEngine.Object;

public class GameHost
{
    /// <summary>The src component that runs each level, created on the level's root object.</summary>
    static readonly Dictionary<string, Type> s_levels = new Dictionary<string, Type>
    {
        { GameManager.LoginLevel, typeof(LoginPanel) },
        { "Game_Town2", typeof(TownControl) },
        { "Game_MapS1", typeof(MapUI) },
        { "Game_Jjc", typeof(JjcInit) },
        { "Game_Precious", typeof(PreciousMainControl) },
        { "Game_Arena", typeof(ArenaField) },
        { "Game_Legion", typeof(LegionMain) },
        { "Game_Burning", typeof(BcMapField) },
        { "Game_Def", typeof(BattleDefField) },
        { "Game_Activity", typeof(ActivityField) },
        { "Game_Battle", typeof(BattleField) },
    };

    /// <summary>The screen a level's scene holds beside its root, placed under the UI root.</summary>
    static readonly Dictionary<string, Type> s_levelScreens = new Dictionary<string, Type>
    {
        { "Game_Def", typeof(BattleDefUIPanel) },
    };

    /// <summary>The managers that the boot object holds, in the order the first scene wakes them.</summary>
    static readonly Type[] s_managers =
    {
        typeof(GameManager), typeof(ConfigManager), typeof(LocalizationManager), typeof(NetworkManager),
        typeof(CacheData), typeof(RedPointManager), typeof(GameUIManager), typeof(EffectManager),
        typeof(BattleManager), typeof(TableManager), typeof(TaskManager), typeof(ChatManager),
        typeof(GameUpdater), typeof(GuideManager), typeof(GameBattleSecurity), typeof(BgmHelp),
        typeof(PlusinUnitySend),
    };

    /// <summary>Creates the first scene: the main camera and the boot object with its managers.</summary>
    public void Boot()
    {
        Platform.PlatformSdk.Install();
        EngineHost.LevelLoader = BuildLevel;
        var cam = new GameObject("Main Camera");
        cam.tag = "MainCamera";
        cam.AddComponent<Camera>();
        Object.DontDestroyOnLoad(cam);
        GameObject root = Spawn("AppRoot");
        foreach (Type type in s_managers)
        {
            root.GetComponent(type);
        }
        Spawn("GatMSDKCallBack").transform.parent = root.transform;
        root.transform.Find("GatMSDKCallBack").GetComponent<GatMSDKCallBack>();
    }

    /// <summary>A blank object standing for the scene's object of that name (its components get wired).</summary>
    static GameObject Spawn(string name)
    {
        var go = (GameObject)Object.Instantiate(Resources.Load(name));
        go.name = name;
        return go;
    }

    void BuildLevel(string level)
    {
        Type type;
        if (!s_levels.TryGetValue(level, out type))
        {
            Debug.LogWarning("host: no root for level " + level);
            return;
        }
        GameObject go = Spawn(level == "Game_Town2" ? "home" : level == "Game_Def" ? "DefenceManager" : type.Name);
        if (typeof(SUIPanel).IsAssignableFrom(type) || type == typeof(LoginPanel))
        {
            go.transform.parent = SUIManager.UIRoot;
        }
        if (level == "Game_Burning")
        {
            Spawn("MainCamera").GetComponent<CameraDrag>(); // the burning scene's camera rig, found by name
        }
        if (level == "Game_MapS1")
        {
            Spawn("MapController"); // the map scene's controller, found by name (BuyEngryUI)
        }
        Component c = go.GetComponent(type);
        Type screen;
        if (s_levelScreens.TryGetValue(level, out screen))
        {
            GameObject ui = Spawn(screen.Name);
            ui.transform.parent = SUIManager.UIRoot;
            ui.GetComponent(screen);
        }
        if (level == "Game_Town2" || level == "Game_Arena")
        {
            Spawn("EffCamObj").GetComponent<EffectCamera3D>(); // the town's and the arena's skill camera rig, found by name
        }
        if (level == "Game_Arena")
        {
            Spawn("eftlayer"); // the arena scene's effects layer (ArenaHurtAction finds it by name)
            ((ArenaField)c).LeftTown.name = "ba"; // the scene's gates are named as the fight log calls them
            ((ArenaField)c).RightTown.name = "bb";
            ((ArenaField)c).LeftTown.InitArenaStates(); // their states act for them (ArenaStart moves the gates too)
            ((ArenaField)c).RightTown.InitArenaStates();
            ((ArenaField)c).UI.BattleManager = go; // the arena panel's BattleManager is the scene's field object
            foreach (Component node in new Component[] { ((ArenaField)c).LeftTown, ((ArenaField)c).RightTown })
            {
                node.GetComponent<ArenaHurtAction>(); // the gates carry their hurt action from the start
                node.GetComponent<MusicPlayer>();
            }
        }
        if (level == "Game_Precious")
        {
            // the scene's cities bg/Building/<id> (clickable), each with its picture, its name and its banner
            var cities = new GameObject("Building").transform;
            cities.parent = new GameObject("bg").transform;
            cities.parent.parent = go.transform;
            for (int i = 1; i <= 9; i++)
            {
                var city = new GameObject(i.ToString());
                city.AddComponent<BoxCollider>();
                city.transform.parent = cities;
                foreach (string part in new[] { "bg", "name", "banner" })
                {
                    var p = new GameObject(part);
                    p.AddComponent<UISprite>();
                    p.AddComponent<BoxCollider>();
                    p.transform.parent = city.transform;
                }
            }
        }
        if (level == "Game_Burning")
        {
            // the scene's map bg/Map, the stages and their boxes (named by number) laid out in a row, the mask's offsets at them
            go.name = "Map";
            go.transform.parent = new GameObject("bg").transform;
            var map = (BcMapField)c;
            map.OffsetArr = new Vector3[map.bcNodes.Length];
            for (int i = 0; i < map.bcNodes.Length; i++)
            {
                map.bcNodes[i].name = map.bcBoxs[i].name = (i + 1).ToString();
                map.OffsetArr[i] = map.bcNodes[i].transform.position = new Vector3(200f * i - 1400f, 0f, 0f);
            }
        }
        if (level == "Game_Legion")
        {
            // the scene's nine cities, named by their key, each one's button calling its OnCityClick
            for (int i = 1; i <= 9; i++)
            {
                GameObject city = Spawn(i.ToString());
                city.transform.parent = go.transform;
                city.GetComponent<LegionCityControl>();
                city.AddComponent<UIButtonMessage>().functionName = "OnCityClick";
            }
            GameObject bandit = ((LegionMain)c).Bandit; // the bandits' camp, its button calling OnBtnClick
            bandit.GetComponent<LegionBanditControl>();
            bandit.AddComponent<UIButtonMessage>().functionName = "OnBtnClick";
        }
        var login = c as LoginPanel;
        if (login != null)
        {
            login.Config = Resources.Load<LocalizationConfig>("Config/Localization_GAT");
            login.SignInUrl = NetworkManager.ServerUrl + "oapi/signin";
        }
    }

    /// <summary>Runs n frames, then on as a player waits for the screen: until 10 frames have passed since a request of
    /// the game last awaited its reply (the game takes the reply and goes on, e.g. loads a level that asks more), at most 3000 more.</summary>
    public void Frames(int n)
    {
        int quiet = 10; // frames since a request last awaited its reply
        for (int i = 0; (i < n || quiet < 10 && i < n + 3000) && !Application.QuitRequested; i++)
        {
            EngineHost.Step();
            System.Threading.Thread.Sleep(1);
            quiet = EngineHost.AwaitingReply ? 0 : quiet + 1;
        }
    }

    /// <summary>Runs frames until the condition holds; false when it never did within the limit.</summary>
    public bool WaitUntil(Func<bool> condition, int maxFrames = 3000)
    {
        for (int i = 0; i < maxFrames; i++)
        {
            if (condition())
            {
                return true;
            }
            EngineHost.Step();
            System.Threading.Thread.Sleep(1);
        }
        return condition();
    }

    /// <summary>The active object of that name ("a/b/name": the one whose parents are named a/b), the one shown
    /// last (deepest, newest) when several are; with nth, the nth of them (1 the first) in the order they were made, as rows show.</summary>
    public static GameObject FindShown(string name, int nth = 0, Transform under = null)
    {
        var shown = EngineHost.AllObjects.Where(o => o != null && o.activeInHierarchy && Named(o.transform, name) && (under == null || Under(o.transform, under))).ToList();
        return nth > 0 ? shown.ElementAtOrDefault(nth - 1) : shown.LastOrDefault();
    }

    static bool Named(Transform t, string path)
    {
        int slash = path.LastIndexOf('/');
        return t != null && t.name == path.Substring(slash + 1) && (slash < 0 || Named(t.parent, path.Substring(0, slash)));
    }

    /// <summary>
    /// Clicks the shown object of that name. "Panel.Method" stands for a button of Panel's prefab
    /// (missing art) whose UIButtonMessage calls Method on the panel, as NGUI does; "Panel.Method:Button" names
    /// that button (e.g. a list row's "btn_buy", a tab "btn_1"), which the method gets as its sender.
    /// Of several shown objects (rows) of that name, nth names which (1 the first); 0 takes the last.
    /// </summary>
    public bool Click(string name, int nth = 0)
    {
        GameObject go = FindShown(name, nth);
        if (go != null)
        {
            if (Off(go))
            {
                return false;
            }
            UICamera.Notify(go, "OnClick", null);
            return true;
        }
        int dot = name.IndexOf('.');
        if (dot < 0)
        {
            return false;
        }
        string type = name.Substring(0, dot);
        var panels = EngineHost.AllObjects.Where(o => o != null && o.activeInHierarchy)
            .SelectMany(o => o.GetComponents<MonoBehaviour>()).Where(m => m.GetType().Name == type).ToList();
        MonoBehaviour panel = panels.LastOrDefault();
        if (panel == null)
        {
            return false;
        }
        string method = name.Substring(dot + 1);
        object sender = panel.gameObject;
        int colon = method.IndexOf(':');
        if (colon >= 0)
        {
            // "Panel.Method:Button": that button of the prefab (the shown one under the panel; none that the screen
            // does not hold) is the sender; a method taking a component gets that. A tab is tapped, as it leaves it checked.
            string child = method.Substring(colon + 1);
            method = method.Substring(0, colon);
            // where each row is such a panel, the Nth button of them all, handed to its own row
            var shown = EngineHost.AllObjects.Where(o => o != null && o.activeInHierarchy && Named(o.transform, child) && panels.Any(p => Under(o.transform, p.transform))).ToList();
            GameObject button = nth > 0 ? shown.ElementAtOrDefault(nth - 1) : shown.LastOrDefault();
            if (button == null || Off(button))
            {
                return false;
            }
            panel = panels.Last(p => Under(button.transform, p.transform));
            if (button.GetComponents<Component>().OfType<UICheckbox>().Any(c => c.enabled))
            {
                UICamera.Notify(button, "OnClick", null);
                return true;
            }
            var m = panel.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
            Type p = m != null && m.GetParameters().Length == 1 ? m.GetParameters()[0].ParameterType : null;
            if (p != null && typeof(Component).IsAssignableFrom(p))
            {
                Component part = button.GetComponents<Component>().FirstOrDefault(p.IsInstanceOfType);
                if (part == null && (part = button.GetComponent(p)) is Behaviour)
                {
                    ((Behaviour)part).enabled = false; // made only to carry this click: it does not run by itself
                }
                sender = part;
            }
            else
            {
                sender = button;
            }
        }
        // the prefab's own buttons for that method (where its layout names them): none taps while all are off or hidden
        var buttons = panel.GetComponentsInChildren<UIButtonMessage>(true).Where(b => b.functionName == method).ToList();
        if (buttons.Count > 0 && buttons.All(b => Off(b.gameObject) || !b.gameObject.activeInHierarchy))
        {
            return false;
        }
        panel.SendMessage(method, sender, SendMessageOptions.DontRequireReceiver);
        return true;
    }

    /// <summary>
    /// Drags the shown object of that name by (dx, dy) screen units as NGUI delivers a touch that moves: its press,
    /// the drag and its release (no click after a drag; no object lies under the touch to take an OnDrop).
    /// </summary>
    public bool Drag(string name, float dx, float dy)
    {
        GameObject go = FindShown(name);
        if (go == null || Off(go))
        {
            return false;
        }
        UICamera.Notify(go, "OnPress", true);
        Frames(1);
        UICamera.Notify(go, "OnDrag", new Vector2(dx, dy));
        Frames(1);
        UICamera.Notify(go, "OnPress", false);
        return true;
    }

    /// <summary>A button whose collider is off (a greyed button): NGUI's touch does not reach it.</summary>
    static bool Off(GameObject go)
    {
        return go.GetComponents<Collider>().Any(c => !c.enabled);
    }

    static bool Under(Transform t, Transform root)
    {
        for (; t != null; t = t.parent)
        {
            if (t == root)
            {
                return true;
            }
        }
        return false;
    }

    public bool Type(string name, string text)
    {
        GameObject go = FindShown(name);
        UIInput input = go != null ? go.GetComponents<Component>().OfType<UIInput>().FirstOrDefault() : null;
        if (input == null)
        {
            // An input's own label (the screens name it) shows the typed text, as NGUI's UIInput does.
            UILabel label = go != null ? go.GetComponents<Component>().OfType<UILabel>().FirstOrDefault() : null;
            if (label == null)
            {
                return false;
            }
            label.text = text;
            return true;
        }
        input.text = text;
        return true;
    }

    /// <summary>Each active panel (a screen, a level's root, a floating word) with its labels' text, one a line.</summary>
    public string Show()
    {
        var sb = new StringBuilder();
        foreach (GameObject go in EngineHost.AllObjects.Where(o => o != null && o.activeInHierarchy))
        {
            var panel = go.GetComponents<MonoBehaviour>().FirstOrDefault(m => m is SUIPanel || m is RiseWord || s_levels.ContainsValue(m.GetType()));
            if (panel == null)
            {
                continue;
            }
            var texts = go.GetComponentsInChildren<UILabel>()
                .Where(l => l.gameObject.activeInHierarchy && !string.IsNullOrEmpty(l.text))
                .Select(l => l.name + "=" + l.text);
            sb.AppendLine("[" + panel.GetType().Name + "] " + string.Join(" | ", texts));
        }
        return sb.ToString();
    }

    /// <summary>Does one line of the player's input; returns false on quit.</summary>
    public bool Command(string line)
    {
        string[] parts = line.Trim().Split(new[] { ' ' }, 3);
        switch (parts[0])
        {
            case "click":
                int nth = 0;
                bool clicked = parts.Length > 2 ? int.TryParse(parts[2], out nth) && Click(parts[1], nth) : Click(parts[1]);
                Say(clicked ? "clicked " + string.Join(" ", parts.Skip(1)) : "no " + string.Join(" ", parts.Skip(1)) + " shown");
                Frames(20); // fewer than a floating word's 30, so that `show` still sees a refusal's word
                break;
            case "drag":
                string[] d = line.Trim().Split(' ');
                int dx = 0, dy = 0;
                bool dragged = d.Length == 4 && int.TryParse(d[2], out dx) && int.TryParse(d[3], out dy) && Drag(d[1], dx, dy);
                Say(dragged ? "dragged " + string.Join(" ", d.Skip(1)) : "no " + (d.Length > 1 ? d[1] : string.Empty) + " shown");
                Frames(20);
                break;
            case "type":
                Say(Type(parts[1], parts.Length > 2 ? parts[2] : string.Empty) ? "typed into " + parts[1] : "no input " + parts[1]);
                break;
            case "show":
                Say(Show());
                break;
            case "wait":
                Frames(parts.Length > 1 ? int.Parse(parts[1]) : 30);
                break;
            case "open":
                // The town's menu buttons (missing art) open a function: GameUIManager.Show(EmMainUIBtnFuncType).
                EmMainUIBtnFuncType func = EmMainUIBtnFuncType.None;
                bool known = parts.Length > 1 && Enum.TryParse(parts[1], out func) && Enum.IsDefined(typeof(EmMainUIBtnFuncType), func);
                if (known)
                {
                    GameUIManager.Show(func);
                }
                Say(known ? "opened " + parts[1] : "no function " + (parts.Length > 1 ? parts[1] : string.Empty));
                Frames(20);
                break;
            case "quit":
                return false;
            case "":
                break;
            default:
                Say("commands: click NAME [N] | drag NAME DX DY | type NAME TEXT | open FUNCTION | show | wait FRAMES | quit");
                break;
        }
        return !Application.QuitRequested;
    }

    void Say(string text)
    {
        Console.WriteLine(text);
    }
}
