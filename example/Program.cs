using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using UnityEngine;

/// <summary>
/// The console start: plays the Unity player's part for the game. It sets a phone screen, loads the
/// splash, runs frames until the game scene is up, then runs one command a line.
/// </summary>
public static class Host
{
    public static void Main()
    {
        Start();
        string line;
        while (!EngineHost.QuitRequested && (line = Console.ReadLine()) != null)
        {
            Console.Write(Run(line));
        }
    }

    /// <summary>
    /// Loads the splash afresh and runs frames (1/60 s) until the game scene has started.
    /// </summary>
    public static void Start(int width = 1280, int height = 720, float dpi = 320f)
    {
        EngineHost.Reset();
        Screen.width = width;
        Screen.height = height;
        Screen.dpi = dpi;
        Scenes.Register();
        EngineHost.LoadLevel(0);
        for (int i = 0; i < 600 && EngineHost.LoadedLevel != 1; i++)
        {
            EngineHost.Frame();
        }
        EngineHost.Run(0.1f);
    }

    private static float Number(string s)
    {
        return float.Parse(s, CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Runs one command; what it prints comes back as text.
    /// </summary>
    public static string Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0)
        {
            return string.Empty;
        }
        string rest = line.Trim().Substring(words[0].Length).Trim();
        switch (words[0])
        {
            case "tap":
            case "drag":
                GameObject target = EngineHost.Objects.FirstOrDefault(g => g.name == words.ElementAtOrDefault(1) && g.activeInHierarchy);
                if (target == null)
                {
                    return "nothing visible is named " + words.ElementAtOrDefault(1) + "\n";
                }
                List<Vector3> points = new List<Vector3>();
                for (int i = 2; i + 1 < words.Length; i += 2)
                {
                    points.Add(new Vector3(Number(words[i]), Number(words[i + 1])));
                }
                Touch(target, points);
                return string.Empty;
            case "escape":
                EngineHost.PressKey(KeyCode.Escape);
                return string.Empty;
            case "type":
                if (EngineHost.Keyboard == null || EngineHost.Keyboard.done)
                {
                    return "no keyboard is open\n";
                }
                EngineHost.Keyboard.text = rest;
                EngineHost.Keyboard.done = true;
                EngineHost.Frame();
                return string.Empty;
            case "roll":
                return Roll(words.Skip(1).ToArray());
            case "wait":
                EngineHost.Run(Number(words[1]));
                return string.Empty;
            case "show":
                return Show();
            default:
                return "commands: tap NAME, drag NAME X Y ..., escape, type TEXT, roll [gutter] [PIN...], wait SECONDS, show\n";
        }
    }

    /// <summary>
    /// A touch that starts on the object, moves one point a frame and is released at the last.
    /// </summary>
    private static void Touch(GameObject target, List<Vector3> points)
    {
        Gesture gesture = new Gesture { pickObject = target, position = target.transform.position };
        EasyTouch.TouchStart(gesture);
        if (points.Count > 0)
        {
            EasyTouch.DragStart(gesture);
        }
        EngineHost.Frame();
        foreach (Vector3 point in points)
        {
            Vector3 move = point - gesture.position;
            gesture.swipe = Math.Abs(move.x) > Math.Abs(move.y) ? (move.x > 0 ? EasyTouch.SwipeType.Right : EasyTouch.SwipeType.Left)
                : move.y > 0 ? EasyTouch.SwipeType.Up : EasyTouch.SwipeType.Down;
            gesture.position = point;
            EasyTouch.Drag(gesture);
            EngineHost.Frame();
        }
        if (points.Count > 0)
        {
            EasyTouch.DragEnd(gesture);
        }
        EasyTouch.TouchUp(gesture);
        EngineHost.Frame();
    }

    private static void Report(GameObject target, string message, object argument)
    {
        EngineHost.Send(target, message, argument);
        EngineHost.Frame();
    }

    /// <summary>
    /// What physics reports for the launched ball, in the order it meets things on the lane.
    /// </summary>
    private static string Roll(string[] args)
    {
        Ball ball = Scenes.Ball.GetComponent<Ball>();
        if (!ball.Launched)
        {
            return "the ball is not launched\n";
        }
        Collision hit = new Collision
        {
            gameObject = ball.gameObject,
            relativeVelocity = ball.rigidbody.velocity,
            contacts = new[] { new ContactPoint { point = ball.position } },
        };
        Report(Scenes.SpinTrigger, "OnTriggerExit", Scenes.Ball);
        foreach (GameObject section in Scenes.SectionTriggers)
        {
            Report(section, "OnTriggerExit", Scenes.Ball);
        }
        Report(Scenes.MechanismTrigger, "OnTriggerEnter", Scenes.Ball);
        if (args.Contains("gutter"))
        {
            Report(Scenes.Gutter, "OnCollisionEnter", hit);
        }
        Pin[] pins = EngineHost.Objects.Where(g => g.activeInHierarchy).Select(g => g.GetComponent<Pin>()).Where(p => p != null).ToArray();
        foreach (string arg in args.Where(a => a != "gutter"))
        {
            Pin pin = pins.FirstOrDefault(p => p.ID.ToString(CultureInfo.InvariantCulture) == arg);
            if (pin != null)
            {
                pin.transform.rotation = Quaternion.Euler(90, 0, 0);
                Report(pin.gameObject, "OnCollisionEnter", hit);
            }
        }
        Report(Scenes.BackTrigger, "OnTriggerEnter", Scenes.Ball);
        return string.Empty;
    }

    /// <summary>
    /// What the screen shows: game state, the camera on, each visible object with its text, the
    /// ads, and the FPS label.
    /// </summary>
    public static string Show()
    {
        StringBuilder s = new StringBuilder();
        s.AppendLine("state: " + GameManager.Instance.State + (Time.timeScale == 0f ? " (time stopped)" : string.Empty));
        s.AppendLine("camera: " + string.Join(", ", EngineHost.Objects.Where(g => g.activeInHierarchy && g.GetComponent<Camera>() != null && g.GetComponent<Camera>().enabled).Select(g => g.name)));
        s.AppendLine("ad: " + (AdMobAndroid.Banner ?? "no banner") + ", full-screen ads shown: " + AdMobAndroid.InterstitialsShown);
        s.AppendLine("label: " + string.Join(" ", EngineHost.Labels));
        foreach (GameObject go in EngineHost.Objects.Where(g => g.activeInHierarchy))
        {
            TextMesh text = go.GetComponent<TextMesh>();
            if (text != null && text.text.Length > 0)
            {
                s.AppendLine("  " + go.name + ": " + text.text.Replace("\n", " "));
            }
            else if (text == null && go.GetComponent<Renderer>() != null)
            {
                s.AppendLine("  " + go.name);
            }
        }
        return s.ToString();
    }
}
