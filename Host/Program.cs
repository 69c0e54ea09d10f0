using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using ChartboostSDK;
using UnityEngine;

/// <summary>
/// The start: plays the Unity player's part. It loads the first scene (or the one named on the
/// command line), then takes typed commands, one a line, until the input ends or quit.
/// </summary>
public static class Program
{
    const string Usage = "commands: touch ID began|moved|ended X Y, mouse down|move|up X Y, wait SECONDS, "
        + "click TYPE METHOD, center NAME, ad click, ad watch REWARD, show, quit";

    public static void Main(string[] args)
    {
        Scenes.Register();
        Start(args.Length > 0 ? args[0] : "Preloader");
        string line;
        while ((line = Console.ReadLine()) != null && Execute(line)) { }
    }

    /// <summary>A scene after Main starts once Main has run a frame, as the player comes to it.</summary>
    public static void Start(string scene)
    {
        if (scene != "Preloader" && scene != "Main")
        {
            Engine.Load("Main");
            Engine.Step();
        }
        Engine.Load(scene);
    }

    /// <summary>Runs one command; false on quit. Input acts from the next frame on.</summary>
    public static bool Execute(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        try
        {
            switch (words.Length == 0 ? "" : words[0])
            {
                case "":
                    break;
                case "quit":
                    return false;
                case "touch":
                    var phase = (TouchPhase)Enum.Parse(typeof(TouchPhase), words[2], true);
                    if (phase == TouchPhase.Stationary) throw new FormatException();
                    Input.SetTouch(int.Parse(words[1]), phase, Point(words, 3));
                    break;
                case "mouse":
                    bool? pressed = words[1] == "down" ? true : words[1] == "up" ? false : words[1] == "move" ? null : throw new FormatException();
                    Input.SetMouse(pressed, Point(words, 2));
                    break;
                case "wait":
                    Engine.Run(Number(words[1]));
                    break;
                case "click":
                    Click(words[1], words[2]);
                    break;
                case "center":
                    var carousel = UnityEngine.Object.FindObjectsOfType<UICenterOnChild>().First(c => c.enabled);
                    carousel.CenterOn(carousel.transform.Find(words[1]) ?? throw new FormatException());
                    break;
                case "ad":
                    bool shown = words[1] == "click" ? Chartboost.ClickInterstitial()
                        : words[1] == "watch" ? Chartboost.WatchVideo(int.Parse(words[2])) : throw new FormatException();
                    if (!shown) Console.WriteLine("no such ad on screen");
                    break;
                case "show":
                    Show();
                    break;
                default:
                    throw new FormatException();
            }
        }
        catch (Exception e) when (e is FormatException || e is ArgumentException || e is IndexOutOfRangeException || e is InvalidOperationException)
        {
            Console.WriteLine(Usage);
        }
        return true;
    }

    static float Number(string word) { return float.Parse(word, CultureInfo.InvariantCulture); }

    static Vector2 Point(string[] words, int at) { return new Vector2(Number(words[at]), Number(words[at + 1])); }

    /// <summary>A button press: calls the method on the active script of that type, as NGUI would.</summary>
    static void Click(string typeName, string method)
    {
        Type type = new[] { typeof(GameCore).Assembly, typeof(Engine).Assembly }.SelectMany(a => a.GetTypes())
            .First(t => t.Name == typeName);
        Behaviour target = UnityEngine.Object.FindObjectsOfType(type).OfType<Behaviour>().First(b => b.enabled);
        Engine.Send(target, method);
    }

    /// <summary>Each active object by its path, with its world position, its scale where it is not one, and what it shows.</summary>
    static void Show()
    {
        Console.WriteLine("time {0:F2} s, scene {1}", Time.time, Application.loadedLevel);
        foreach (Transform t in UnityEngine.Object.FindObjectsOfType<Transform>())
        {
            var shown = new List<string> { Path(t), t.position.ToString() };
            if (t.localScale != Vector3.one) shown.Add("scale " + t.localScale);
            var label = t.GetComponent<UILabel>();
            if (label != null) shown.Add("label \"" + label.text + "\" " + label.color);
            var sprite = t.GetComponent<UISprite>();
            if (sprite != null) shown.Add("sprite " + sprite.spriteName);
            var tk2d = t.GetComponent<tk2dSprite>();
            if (tk2d != null) shown.Add("tk2d " + tk2d.spriteName + " " + tk2d.color);
            var fade = t.GetComponent<TweenAlpha>();
            if (fade != null) shown.Add("alpha " + fade.value.ToString("F2"));
            Console.WriteLine(string.Join("  ", shown));
        }
    }

    static string Path(Transform t) { return t.parent == null ? t.name : Path(t.parent) + "/" + t.name; }
}
