// The host's part, which Unity's player does in the real game: it builds each scene's objects as
// the saved scenes hold them, runs frames of 0.02 s and takes typed commands as keyboard and mouse.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using Timers;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using UnityStandardAssets.Characters.FirstPerson;

/// <summary>
/// Registers five scenes in build order (title screen at index 0, the intro, then level1 to
/// level4), loads index 0, runs one frame and prints the screen. It then hands each input line to
/// Do, which acts on an object found by name or presses buttons, runs one more frame and returns
/// the screen. The scene builders are not called here: the engine calls them when it loads their
/// scene. They share state with the commands: Ui fills the list that Screen prints, and Level sets
/// player and view, which aim and go use.
/// </summary>
public static class Program
{
    /// <summary>
    /// UI objects that Screen lists, in the order they were made. Entries destroyed by a scene load
    /// are pruned in Screen, not here.
    /// </summary>
    static List<GameObject> ui = new List<GameObject>();
    /// <summary>
    /// Set by the latest Level build. Once a load destroys them they compare as null, which is how
    /// aim and go detect that no level is up.
    /// </summary>
    static GameObject player, view;

    public static void Main() => Run(Console.In, Console.Out);

    public static void Run(TextReader input, TextWriter output)
    {
        // Clearing the engine and the ui list lets Run be called again and start from an empty
        // scene list.
        Engine.Reset();
        ui.Clear();
        Engine.AddScene("__TitleScreen", TitleScreen);
        Engine.AddScene("_IntroLevel", () => Level(0));
        // level1 and level2 get 6 buttons, level3 and level4 get 8. Their build indices are 2 to
        // 5.
        for (int i = 1; i <= 4; i++)
        {
            int buttons = i < 3 ? 6 : 8;
            // buttons is declared inside the loop, so each lambda keeps its own count rather than
            // the last one.
            Engine.AddScene("level" + i, () => Level(buttons));
        }
        // This only marks the scene as pending. The Frame that follows builds it, so the first
        // screen already shows the title scene.
        SceneManager.LoadScene(0);
        Engine.Frame();
        output.WriteLine(Screen());
        string line;
        // Stops when Application.Quit sets Engine.quit or when input ends.
        while (!Engine.quit && (line = input.ReadLine()) != null)
            output.WriteLine(Do(line.Trim()));
    }

    static string Do(string line)
    {
        // Splits at the first space only, so a name may hold spaces: "click Restart_Button 1"
        // gives the command "click" and the name "Restart_Button 1".
        var words = line.Split(' ', 2);
        var name = words.Length > 1 ? words[1] : "";
        // Finds the first object with that name whether or not it is active. For commands that
        // take no object the match is unused.
        var target = Engine.objects.FirstOrDefault(g => g.name == name);
        switch (words[0])
        {
            // An empty line reprints the screen without running a frame.
            case "":
                return Screen();
            case "wait":
                // Runs the number of frames nearest to the seconds given: "wait 1" runs 1 / 0.02 =
                // 50 frames. A missing or non-numeric argument makes float.Parse throw
                // FormatException, which is not caught here.
                for (int i = (int)Math.Round(float.Parse(name, CultureInfo.InvariantCulture) / Engine.frameTime); i > 0; i--)
                    Engine.Frame();
                return Screen();
            case "show":
                // show only reports and runs no frame.
                return (target ? Show(target) : "no object " + name) + "\n" + Screen();
            case "aim":
            case "go":
                // On the title screen player is null, so the reply is "no player here" whatever
                // name is given.
                if (!target || !player)
                    return "no " + (player ? "object " + name : "player here") + "\n" + Screen();
                // go puts the player at the target's centre, so a trigger box there, such as the
                // door's, gets its trigger messages in the frame run below.
                if (words[0] == "go")
                    player.transform.position = target.transform.position;
                else
                    Aim(target.transform.position);
                break;
            case "click":
                // Buttons under an inactive parent, such as the hidden pause panel's, cannot be
                // clicked.
                if (!target || !target.activeInHierarchy || !target.GetComponent<Button>())
                    return "no visible button " + name + "\n" + Screen();
                target.GetComponent<Button>().onClick.Invoke();
                break;
            default:
                // Each word is a button name held down for this one frame only, because
                // Engine.Frame clears pressed buttons at its end.
                foreach (var button in line.Split(' ', StringSplitOptions.RemoveEmptyEntries))
                    Engine.Press(button);
                break;
        }
        // Running a frame after each command lets behaviours react, for example by reading a
        // pressed button in Update, before the screen is printed.
        Engine.Frame();
        return Screen();
    }

    // Turns the player's view to face the point.
    static void Aim(Vector3 point)
    {
        // Only the view turns, not the player's body.
        var from = view.transform.position;
        float dx = point.x - from.x, dy = point.y - from.y, dz = point.z - from.z;
        // A yaw of 0 faces +z. Pitch is negated because a positive x rotation turns the forward
        // axis downward. Example: a point 1 along x and 1 along z at eye height gives a yaw of 45°
        // and a pitch of 0.
        float yaw = MathF.Atan2(dx, dz), pitch = -MathF.Atan2(dy, MathF.Sqrt(dx * dx + dz * dz));
        view.transform.rotation = Quaternion.Euler(pitch * 180 / MathF.PI, yaw * 180 / MathF.PI, 0);
    }

    static string Screen()
    {
        // Unity-style equality makes destroyed objects false, so this drops what the last scene
        // load removed.
        ui.RemoveAll(g => !g);
        // Inactive entries are skipped, so a hidden panel and its buttons do not appear.
        var lines = ui.Where(g => g.activeInHierarchy).Select(g => g.name + TextOf(g));
        return string.Join("\n", lines.Prepend("scene: " + SceneManager.GetActiveScene().name)) + "\n";
    }

    static string TextOf(GameObject g)
    {
        // Text is checked before TextMesh. An object with neither prints its name alone.
        if (g.GetComponent<Text>() is Text text)
            return ": " + text.text;
        return g.GetComponent<TextMesh>() is TextMesh mesh ? ": " + mesh.text : "";
    }

    static string Show(GameObject g)
    {
        var shown = g.name + ": " + (g.activeInHierarchy ? "active" : "inactive") + ", position " + g.transform.position + ", rotation " + g.transform.rotation + TextOf(g);
        if (g.GetComponent<Text>() is Text text)
            shown += ", colour " + text.color;
        // LineRenderer derives from Renderer, so it must be tested first, or a laser would be
        // reported as a plain colour.
        if (g.GetComponent<LineRenderer>() is LineRenderer laser)
            shown += ", laser " + (laser.enabled ? "on" : "off") + " from " + laser.GetPosition(0) + " to " + laser.GetPosition(1);
        else if (g.GetComponent<Renderer>() is Renderer renderer)
            shown += ", colour " + renderer.material.color;
        if (g.GetComponent<Light>() is Light light)
            shown += ", intensity " + light.intensity.ToString("F3", CultureInfo.InvariantCulture);
        return shown;
    }

    /// <summary>
    /// x, y and z are world coordinates even when a parent is given. The transform stores them as
    /// an offset from the parent.
    /// </summary>
    static GameObject Make(string name, float x, float y, float z, GameObject parent = null)
    {
        var g = new GameObject(name);
        g.transform.parent = parent ? parent.transform : null;
        g.transform.position = new Vector3(x, y, z);
        return g;
    }

    /// <summary>
    /// Registers the object for Screen. A Text component is added only when text is given.
    /// </summary>
    static GameObject Ui(string name, GameObject parent = null, string text = null)
    {
        var g = Make(name, 0, 0, 0, parent);
        if (text != null)
            g.AddComponent<Text>().text = text;
        ui.Add(g);
        return g;
    }

    static BoxCollider Box(GameObject g, float x, float y, float z, bool trigger = false)
    {
        var box = g.AddComponent<BoxCollider>();
        box.size = new Vector3(x, y, z);
        box.isTrigger = trigger;
        return box;
    }

    static void Clickable(GameObject g, UnityEngine.Events.UnityAction onClick) => g.AddComponent<Button>().onClick.AddListener(onClick);

    // The menu root, kept across loads, with the pause panel and the restart button.
    static void TitleScreen()
    {
        var menu = Make("Menu", 0, 0, 0);
        menu.AddComponent<DontDestroy>();
        var panels = menu.AddComponent<ShowPanels>();
        menu.AddComponent<StartOptions>();
        var pause = menu.AddComponent<Pause>();
        menu.AddComponent<EventSystemChecker>();
        var quit = menu.AddComponent<QuitApplication>();
        menu.AddComponent<Next_Scene_Debug>();
        panels.pausePanel = Ui("PausePanel", menu);
        Clickable(Ui("Resume", panels.pausePanel), pause.UnPause);
        Clickable(Ui("Quit", panels.pausePanel), quit.Quit);
        // The pause panel starts hidden, so Screen omits it until it is shown.
        panels.pausePanel.SetActive(false);
        // The name contains a space, which Do accepts because it splits only at the first space.
        var restart = Ui("Restart_Button 1", menu);
        Clickable(restart, restart.AddComponent<Restart_Level_Button>().OnClick);
    }

    // The intro level (no buttons) or a level with its buttons, timer and objective.
    static void Level(int buttons)
    {
        player = Make("Player", 0, 1, 0);
        player.tag = "Player";
        // A solid 1 by 2 by 1 box, so the player can overlap the trigger boxes of the door and the
        // platforms and send them trigger messages.
        Box(player, 1, 2, 1);
        player.AddComponent<FirstPersonController>();
        view = Make("Camera", 0, 1.6f, 0, player);
        view.AddComponent<Camera>();
        var gunObject = Make("Gun", 0.3f, 1.4f, 0.4f, view);
        var gun = gunObject.AddComponent<RaycastShootComplete>();
        gunObject.AddComponent<RayViewerComplete>();
        gunObject.AddComponent<LineRenderer>().enabled = false;
        gunObject.AddComponent<AudioSource>();
        // GunEnd is 0.5 further along z than the gun, in world coordinates.
        gun.gunEnd = Make("GunEnd", 0.3f, 1.4f, 0.9f, gunObject).transform;

        var door = Make("Door", 0, 1, -10);
        Box(door, 2, 3, 2, true);
        gun.objective = door.AddComponent<Door_Scene_Trigger>();
        // The prompts carry no text, so Screen lists them by name only while they are active.
        gun.objective.guiPrompt_nextRoom = Ui("NextRoomPrompt");
        gun.objective.guiPrompt_noPassage = Ui("NoPassagePrompt");
        gun.fences = Make("Fence", 0, 1, -8).AddComponent<lower_Fences>();

        var target = Make("PracticeTarget", -5.1f, 2, 0);
        Box(target, 1, 1, 1);
        var score = Make("PracticeScore", -5.1f, 3, 0, target);
        // The score is made with Make rather than Ui, so it is added to the list by hand to appear
        // on screen.
        ui.Add(score);
        target.AddComponent<Target_Practice>().score = score.AddComponent<TextMesh>();
        score.GetComponent<TextMesh>().text = "Score: 0";
        var box = Make("Box", 5, 1.6f, 0);
        Box(box, 1, 1, 1);
        box.AddComponent<ShootableBox>();
        box.AddComponent<Rigidbody>();

        var platformX = Make("PlatformX", -10, 0.5f, -15).AddComponent<MovingPlatform_X>();
        Box(platformX.gameObject, 3, 1, 3, true);
        platformX.speed = 1;
        platformX.pos1 = -8;
        platformX.pos2 = -12;
        var platformZ = Make("PlatformZ", 10, 0.5f, -15).AddComponent<MovingPlatform_Z>();
        Box(platformZ.gameObject, 3, 1, 3, true);
        platformZ.speed = 1;
        platformZ.pos1 = -13;
        platformZ.pos2 = -17;
        var rotateX = Make("RotateX", -3, 6, 5).AddComponent<Target_Rotate_X>();
        rotateX.point1 = -0.3f;
        rotateX.point2 = 0.3f;
        Make("RotateY", 0, 6, 5).AddComponent<Target_Rotate_Y>();
        var rotateZ = Make("RotateZ", 3, 6, 5).AddComponent<Target_Rotate_Z>();
        rotateZ.point1 = -0.3f;
        rotateZ.point2 = 0.3f;

        var blueLight = Make("BlueLight", -2, 5, 0);
        blueLight.AddComponent<Light>();
        blueLight.AddComponent<BlueLightFlicker>();
        var redLight = Make("RedLight", 2, 5, 0);
        redLight.AddComponent<Light>();
        // At frames of 0.02 s, an interval of 0.1 s is five frames.
        var timer = new Timer { interval = 0.1f, isLoopable = true };
        timer.callback.AddListener(redLight.AddComponent<RedLightFlicker>().ChangeIntensity);
        redLight.AddComponent<GUI_TimersList>().Timers.Add(timer);

        // The intro level ends here, so its gun has no guiTimer or guiPrompt set.
        if (buttons == 0)
            return;
        var buttonsText = Ui("ButtonsText", null, "Turn all buttons ON: 0/" + buttons).GetComponent<Text>();
        for (int i = 1; i <= buttons; i++)
        {
            // Spreads the buttons 1.5 apart, centred on x = 0. With 6 buttons the centre term is
            // 3.5, so x runs from -3.75 for Button1 to 3.75 for Button6. With 8 it is 4.5, giving
            // -5.25 to 5.25.
            var button = Make("Button" + i, (i - (buttons + 1) / 2f) * 1.5f, 2, 10);
            Box(button, 1, 1, 0.2f);
            button.AddComponent<Renderer>();
            button.AddComponent<Target_ToggleColour>().score = buttonsText;
        }
        gun.guiTimer = Ui("Timer", null, "Time Left: 10.00");
        var clock = gun.guiTimer.AddComponent<GUI_Timer>();
        clock.Timer = gun.guiTimer.GetComponent<Text>();
        clock.timeUp = gun;
        gun.guiPrompt = Ui("ObjectivePrompt");
    }
}
