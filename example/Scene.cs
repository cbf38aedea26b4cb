// The game's scene, built in code as Unity would load it, wired as the scripts read it, and run on the host's commands.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Reflection;
using UnityEngine;
using UnityEngine.UI;

public static class Scene
{
    /// <summary>
    /// One frame of simulated time, 1/60 of a second; every command moves the game on in steps of
    /// this size.
    /// </summary>
    public const float frame = 1f / 60f;

    // The panels, in the order they are printed.
    public static List<GameObject> panels = new List<GameObject>();
    /// <summary>
    /// Objects to switch on together at the end of Load; they are made inactive so that no Awake or
    /// OnEnable runs before every field below is wired.
    /// </summary>
    static List<GameObject> shown = new List<GameObject>();

    // Builds the scene afresh and runs its first frame.
    public static void Load()
    {
        // Clears every object, pending invoke, coroutine and the clock, and rereads saved
        // preferences, so a second Load starts a new scene but keeps saved progress.
        Engine.Reset();
        panels.Clear();
        shown.Clear();

        GameObject camera = Make("Main Camera", new Vector3(0f, 0f, -10f), true);
        camera.AddComponent<Camera>();
        camera.AddComponent<MoveCamera>();
        Make("Ball", new Vector3(0.5f, 0.86f, 0.5f), true).AddComponent<UserMotor>();

        // The prefab is made with new GameObject instead of Make and marked as an asset, so it
        // stays out of the scene's searches and frames and only its clones take part.
        GameObject prefab = new GameObject("Cube");
        Engine.Asset(prefab);
        CubeInfo cube = Cube(prefab, 0.79f);
        // Each cube carries five hidden crystals, each with a Shadow child, listed in
        // bonus_cristals; a clone's list points to the clone's own crystals.
        for (int i = 0; i < 5; i++)
        {
            GameObject cristal = Child(prefab, "Crystal");
            cristal.AddComponent<Crystal>().shadow = Child(cristal, "Shadow");
            cristal.SetActive(false);
            cube.bonus_cristals.Add(cristal);
        }
        CubeInfo start = Cube(Make("Start", Vector3.zero, true), 4f);
        start.isStartElement = true;

        GeneratorLevel level = Make("Level", Vector3.zero, true).AddComponent<GeneratorLevel>();
        level.cube_instance = prefab;
        level.start_element = start;
        level.default_color = Color.white;
        level.listRandomColors.AddRange(new[] { new Color(1f, 0.2f, 0.6f), new Color(0.2f, 0.8f, 1f), new Color(0.5f, 1f, 0.3f), new Color(1f, 0.8f, 0.2f) });
        level.listLevelElementsInWork.Add(start);

        SoundController sound = Make("Sound", Vector3.zero, true).AddComponent<SoundController>();
        sound.sources = new AudioSource[4];
        // Sources are indexed by SoundController.SingleType, so their order is BACK, INTERFACE,
        // TXT, CRYSTAL, and index 0 is the looping music.
        for (int i = 0; i < 4; i++)
        {
            sound.sources[i] = sound.gameObject.AddComponent<AudioSource>();
        }
        sound.sources[0].loop = true;
        Make("Save", Vector3.zero, true).AddComponent<SaveManager>();
        Make("Ads", Vector3.zero, true).AddComponent<GoogleAdMobManager>();

        GameObject background = Make("Background", new Vector3(0f, 0f, 5f), true);
        background.AddComponent<SpriteRenderer>();
        XScaleModifayer scaler = background.AddComponent<XScaleModifayer>();
        scaler.XMaxSize = 100f;
        scaler.calulateStartOnly = true;

        Core core = Make("Core", Vector3.zero, true).AddComponent<Core>();
        // Only the start menu is shown at load; every other panel starts hidden. Button names are
        // commands for Run: "Core.OpenShop" calls Core's OpenShop.
        core.mc_StartMenu_GUI = Panel<StartMenu_GUI>(true, "Core.HideStartMenu", "Core.OpenShop", "Core.OpenCristalPanel", "Core.SocialShare_btn", "Core.Rating_btn", "Core.Like_btn", "Core.MoreGame_btn", "Core.RemoveAd_btn");
        core.mc_StartMenu_GUI.games_played_label = Label(core.mc_StartMenu_GUI);
        core.mc_StartMenu_GUI.best_touch_score_label = Label(core.mc_StartMenu_GUI);
        core.mc_StartMenu_GUI.crystal_label = Label(core.mc_StartMenu_GUI);
        core.mc_Game_GUI = Panel<Game_GUI>(false);
        core.mc_Game_GUI.touch_score_label = Label(core.mc_Game_GUI);
        core.mc_Game_GUI.touch_cristal_label = Label(core.mc_Game_GUI);
        core.mc_Keepgame_GUI = Panel<Keepgame_GUI>(false, "Core.ContinueGame", "Core.GameOver 0");
        core.mc_Keepgame_GUI.cristal_count = Label(core.mc_Keepgame_GUI);
        core.mc_GameOver_GUI = Panel<GameOver_GUI>(false, "Core.RetryGame", "Core.SocialShare_btn");
        core.mc_GameOver_GUI.curr_touch_score_label = Label(core.mc_GameOver_GUI);
        core.mc_GameOver_GUI.best_touch_score_label = Label(core.mc_GameOver_GUI);
        core.mc_Shop_GUI = Panel<Shop_GUI>(false, "Core.CloseShop");
        // One lock object per skin, 36 in all; the host prints the indexes of the hidden ones.
        core.mc_Shop_GUI.skin_locks = new GameObject[36];
        for (int i = 0; i < 36; i++)
        {
            core.mc_Shop_GUI.skin_locks[i] = Child(core.mc_Shop_GUI.gameObject, "Lock");
        }
        core.mc_Cristal_GUI = Panel<Cristal_panel>(false, "Cristal_panel.BuyCristal crystals_100", "Core.CloseCristalPanel").gameObject;
        core.mc_Message_GUI = Panel<TitlePopController>(false);
        core.mc_Message_GUI.gameObject.AddComponent<CanvasGroup>();
        // The curve rises from 0 to 1 by 0.3, stays at 1 until 2 and falls back to 0 at 2.5.
        core.mc_Message_GUI.gameObject.AddComponent<ArrowAlphaEffect>().moveCurveA = new AnimationCurve(new Keyframe(0f, 0f), new Keyframe(0.3f, 1f), new Keyframe(2f, 1f), new Keyframe(2.5f, 0f));
        core.mc_Message_GUI.title = Label(core.mc_Message_GUI);
        core.mc_Message_GUI.reward = Label(core.mc_Message_GUI);

        // Switching on in creation order runs Awake and OnEnable in that order, camera first; the
        // frame after it sends every Start, so each Start runs after all Awakes.
        foreach (GameObject go in shown)
        {
            go.SetActive(true);
        }
        Engine.Frame(frame);
    }

    // A command: "tap", "wait S", or a button's "Class.Method [argument]"; then at least one frame.
    public static void Run(string _command)
    {
        // Splits into the command and at most one argument: "Cristal_panel.BuyCristal
        // crystals_100" gives words "Cristal_panel.BuyCristal" and "crystals_100", and call
        // "Cristal_panel" and "BuyCristal".
        string[] words = _command.Trim().Split(' ', 2);
        string[] call = words[0].Split('.');
        if (words[0] == "tap")
        {
            // The press lasts only for the frame at the end of Run, which clears it.
            Engine.Tap();
        }
        else if (words[0] == "wait")
        {
            // One frame fewer runs here, since the frame at the end makes up the count: "wait 1"
            // gives Round(60) = 60, so 59 frames here and 1 after; "wait 0" still runs one frame.
            for (int i = 1; i < Math.Round(float.Parse(words[1], CultureInfo.InvariantCulture) / frame); i++)
            {
                Engine.Frame(frame);
            }
        }
        else
        {
            // Inactive objects are searched too, so a hidden panel's script can be called; the
            // first behaviour whose class name matches wins.
            MonoBehaviour target = Array.Find(UnityEngine.Object.FindObjectsOfType<MonoBehaviour>(true), b => b.GetType().Name == call[0]);
            MethodInfo method = target == null || call.Length < 2 ? null : target.GetType().GetMethod(call[1]);
            if (method == null)
            {
                Console.WriteLine("Unknown command: " + _command);
                return;
            }
            ParameterInfo[] args = method.GetParameters();
            // Only the first parameter is filled, from the argument text converted with the
            // invariant culture to that parameter's type, such as the "0" of "Core.GameOver 0".
            method.Invoke(target, args.Length == 0 ? null : new[] { Convert.ChangeType(words[1], args[0].ParameterType, CultureInfo.InvariantCulture) });
        }
        Engine.Frame(frame);
    }

    // A scene object, hidden until the scene is loaded, or for good.
    static GameObject Make(string _name, Vector3 _pos, bool _shown)
    {
        GameObject go = new GameObject(_name);
        go.SetActive(false);
        go.transform.position = _pos;
        if (_shown)
        {
            shown.Add(go);
        }
        return go;
    }

    static GameObject Child(GameObject _parent, string _name)
    {
        GameObject go = new GameObject(_name);
        // Setting the parent keeps the world position, so the child stays at the origin; every
        // parent here sits at the origin too, so children end at local zero.
        go.transform.parent = _parent.transform;
        return go;
    }

    static CubeInfo Cube(GameObject _go, float _width)
    {
        _go.AddComponent<BoxCollider>().size = new Vector3(_width, 1f, _width);
        CubeInfo cube = _go.AddComponent<CubeInfo>();
        cube.spr_top = Child(_go, "Top").AddComponent<SpriteRenderer>();
        cube.gran_1 = Child(_go, "Gran");
        cube.gran_2 = Child(_go, "Gran");
        cube.gran_3 = Child(_go, "Gran");
        cube.gran_4 = Child(_go, "Gran");
        cube.bonus_cristals = new List<GameObject>();
        return cube;
    }

    // A panel with its buttons, each named by the command that it runs.
    static T Panel<T>(bool _shown, params string[] _buttons) where T : Component, new()
    {
        GameObject panel = Make(typeof(T).Name, Vector3.zero, _shown);
        panels.Add(panel);
        foreach (string name in _buttons)
        {
            GameObject button = new GameObject(name);
            // The RectTransform replaces the default Transform, so it has to be added before the
            // parent is set, or the parent link would stay on the discarded Transform.
            button.AddComponent<RectTransform>();
            button.transform.parent = panel.transform;
            button.AddComponent<Image>();
            button.AddComponent<ButtonSize>();
        }
        return panel.AddComponent<T>();
    }

    static Text Label(Component _panel)
    {
        return Child(_panel.gameObject, "Label").AddComponent<Text>();
    }
}
