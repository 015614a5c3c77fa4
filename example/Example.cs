// Does the engine's part for src/GameUI.cs: builds the level scene, runs a frame for each command
// read from standard input, and prints what the screen would show.
using System;
using UnityEngine;

/// <summary>
/// Scene references that Build replaces on each build; Run and Print read them, so after a reload
/// they point at the new scene's components.
/// </summary>
public class Example
{
    public static GameUI ui;
    public static PlayerController player;
    public static FlightSystem flight;
    public static Indicator indicator;
    public static modernID crossHair;

    /// <summary>
    /// Creates an object, which the GameObject constructor also adds to Application.sceneObjects,
    /// and sets the active flag that Print uses to decide what is shown.
    /// </summary>
    static GameObject Make(string name, bool shown)
    {
        GameObject go = new GameObject(name);
        go.SetActive(shown);
        return go;
    }

    // Builds the level scene afresh and sends Start, as the engine does when scene 1 loads.
    public static void Build()
    {
        // Both resets are needed before a rebuild: without the first, Print would list objects
        // left from the last scene, and without the second, Run would rebuild after every frame.
        Application.sceneObjects.Clear();
        Application.levelAskedFor = null;
        Application.loadedLevelName = "Level";
        // The AudioSource sits on GameUI's own object, because Component.audio searches only that
        // object's components.
        GameObject game = Make("GameUI", true);
        game.AddComponent<AudioSource>();
        ui = game.AddComponent<GameUI>();
        ui.SoundGun = new AudioClip[] { new AudioClip { name = "Gun0" }, new AudioClip { name = "Gun1" }, new AudioClip { name = "Gun2" } };
        ui.Pause_Panel = Make("Pause_Panel", false);
        ui.Dead_Panel = Make("Dead_Panel", false);
        ui.Succes_Panel = Make("Succes_Panel", false);
        ui.Every_Panel = Make("Every_Panel", true);
        ui.Speed_Panel = Make("Speed_Panel", true);
        // The timer label is the only widget with a UILabel component; Print adds its text after
        // the label's name.
        ui.timeUILabel = Make("timeUILabel", false).AddComponent<UILabel>();
        ui.uiLabel = Make("uiLabel", true);
        ui.SoundGameOJ = Make("SoundGameOJ", false);
        ui.SoundGameOJ1 = Make("SoundGameOJ1", false);
        ui.cMainCamera = Make("cMainCamera", true);
        ui.MobileCamera = Make("MobileCamera", false);
        // The gameplay components go on a second object, so messages sent to GameUI's object never
        // reach them, since Send walks only the receiving object's components.
        GameObject world = Make("World", true);
        world.AddComponent<TasharenWater>();
        player = world.AddComponent<PlayerController>();
        flight = world.AddComponent<FlightSystem>();
        indicator = world.AddComponent<Indicator>();
        crossHair = world.AddComponent<modernID>();
        // Start is sent only after every field above is assigned.
        game.SendMessage("Start");
    }

    // Runs one command, then one frame; loads the level scene again when the code asked for a scene.
    public static void Run(string command)
    {
        // The first word chooses the action; any number is a frame length in seconds, so "171"
        // makes a 171-second frame, which Time.deltaTime then scales by timeScale.
        string[] words = command.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        string word = words.Length > 0 ? words[0] : "";
        float seconds;
        // Both values are reset on each call, so a command that sets neither gives a zero-length
        // frame with no key held.
        Time.unscaledDeltaTime = 0;
        Input.keyDown = KeyCode.None;
        // Any word not matched below is sent to GameUI as a message name, with the second word as
        // an int argument when present, as in "SoundFunc 1"; a second word that is not an integer
        // makes int.Parse throw.
        if (float.TryParse(word, out seconds))
            Time.unscaledDeltaTime = seconds;
        else if (word == "esc")
            Input.keyDown = KeyCode.Escape;
        else if (word == "kill")
            ui.levelAirPlaneCount++;
        else if (word == "win")
            GlovalScripts.Levelsuccesflag = true;
        else if (word == "change")
            flight.changFlag = true;
        else if (words.Length > 1)
            ui.gameObject.SendMessage(word, int.Parse(words[1]));
        else
            ui.gameObject.SendMessage(word);
        // Update runs after the command, so the same frame sees the change the command made.
        ui.gameObject.SendMessage("Update");
        // LoadLevel has already emptied sceneObjects and recorded the name, and the rebuild loads
        // the level scene whatever number was asked for.
        if (Application.levelAskedFor != null)
        {
            // The menu, scene 0, is not in this code: its play button would load the level scene.
            Console.WriteLine("scene " + Application.levelAskedFor + " asked for; the level scene loads");
            Build();
        }
    }

    /// <summary>
    /// Lists the active objects in creation order, adding the timer label's text, then the flags,
    /// the saved level and the name of the playing clip.
    /// </summary>
    static void Print()
    {
        string shown = "";
        foreach (GameObject go in Application.sceneObjects)
            if (go.activeSelf)
                shown += go.name + (go == ui.timeUILabel.gameObject ? " " + ui.timeUILabel.text : "") + ", ";
        Console.WriteLine("shown: " + shown + "timeScale " + Time.timeScale + ", audio paused " + AudioListener.pause
            + ", player active " + player.Active + ", crosshair " + crossHair.CrossHairShowFalg + ", indicator " + indicator.IndiCatDontShowFlag
            + ", autoFalg " + GlovalScripts.autoFalg + ", focusShowflag " + GlovalScripts.focusShowflag + ", timebombflag " + GlovalScripts.timebombflag
            + ", level " + GlovalScripts.Gv_LevelNum + ", saved " + PlayerPrefs.GetInt("Level") + ", playing " + (ui.audio.isPlaying ? ui.audio.clip.name : "none"));
    }

    static void Main(string[] args)
    {
        // An optional first argument sets the saved level before the build, so passing 3 starts
        // with Level 3 saved; a non-numeric argument makes int.Parse throw.
        if (args.Length > 0)
            PlayerPrefs.SetInt("Level", int.Parse(args[0]));
        Build();
        Print();
        string line;
        // Reads until input ends; each line is one command and one frame, followed by a printout.
        while ((line = Console.ReadLine()) != null)
        {
            Run(line);
            Print();
        }
    }
}
