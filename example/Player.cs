// The start: plays the Unity player's part for the game's scripts. It loads the first of the
// scenes (Scenes.cs), runs the frame loop and takes the player's taps, touches and keys as typed
// lines, one command a line; each lets at least one frame pass.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class Player
{
    /// <summary>
    /// Each frame advances 0.02 seconds, so a time in seconds becomes Round(seconds / 0.02) frames:
    /// "wait 1" runs 50 frames and "gas 0.5" runs 25.
    /// </summary>
    const float FrameTime = 0.02f;
    /// <summary>
    /// The touch the scripts see each frame, or null when no finger is down; it stays across frames
    /// until a lift has been delivered.
    /// </summary>
    Touch? finger;
    /// <summary>
    /// A key press is handed to Input for a single frame and then cleared.
    /// </summary>
    KeyCode? key;
    /// <summary>
    /// Back wheels that have already been told they touch the ground, so each wheel object gets its
    /// single OnCollisionEnter2D just once; a second one would raise BackWheel's contact count
    /// again.
    /// </summary>
    readonly HashSet<BackWheel> grounded = new HashSet<BackWheel>();

    /// <summary>
    /// Reads one command per line until input ends or the game quits. An exception thrown by a
    /// command, such as a number that does not parse, prints "error: " and its message, and the
    /// next line still runs.
    /// </summary>
    public static void Main()
    {
        var player = new Player();
        player.Start();
        string line;
        while (!Application.quit && (line = Console.ReadLine()) != null)
        {
            try { player.Run(line); }
            catch (Exception e) { Console.WriteLine("error: " + e.Message); }
        }
    }

    /// <summary>
    /// Register runs first so the scenes exist when LoadLevel(0) loads the first of them.
    /// </summary>
    public void Start()
    {
        Scenes.Register();
        Application.LoadLevel(0);
        Frames(2);
    }

    /// <summary>Runs frames with the finger and key of this moment; a placed car's back wheel touches the ground.</summary>
    public void Frames(int count)
    {
        // Math.Max makes a zero or negative count still run one frame, e.g. "wait 0.001" rounds to
        // 0 frames but runs 1.
        for (int i = 0; i < Math.Max(1, count) && !Application.quit; i++)
        {
            // Input is set before Engine.Frame so this frame's scripts see the current finger and
            // key.
            Input.Set(finger is Touch t ? new[] { t } : new Touch[0], key);
            key = null;
            Engine.Frame(FrameTime);
            // A Began or Moved touch becomes Stationary for the following frames; an Ended touch
            // is delivered once, then the finger is gone.
            if (finger is Touch f)
                finger = f.phase == TouchPhase.Ended ? null : new Touch { position = f.position, phase = TouchPhase.Stationary };
            // Any back wheel that has appeared, such as on a newly placed car, is reported
            // grounded after the frame in which it is first found.
            foreach (BackWheel wheel in UnityEngine.Object.FindObjectsOfType<BackWheel>())
                if (grounded.Add(wheel)) wheel.gameObject.SendMessage("OnCollisionEnter2D", new Collision2D());
        }
    }

    static void Say(string line) => Console.WriteLine(line);
    static float Number(string text) => float.Parse(text, CultureInfo.InvariantCulture);
    /// <summary>
    /// Returns the first component of type T whose object has exactly this name, or null, which the
    /// callers report as missing.
    /// </summary>
    static T Named<T>(string name) where T : Component => UnityEngine.Object.FindObjectsOfType<T>().FirstOrDefault(c => c.name == name);

    /// <summary>
    /// words[0] is the command and words[1], when given, the name or first number. A missing word,
    /// such as no value after "slide", throws and is reported by Main. Every command except wait
    /// ends with one more frame.
    /// </summary>
    public void Run(string line)
    {
        string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        if (words.Length == 0) return;
        string name = words.Length > 1 ? words[1] : "";
        switch (words[0])
        {
            case "click":
                Button button = Named<Button>(name);
                if (button == null) Say("no button " + name + " here");
                else if (button.interactable) button.onClick.Invoke();
                break;
            case "slide":
                Slider slider = Named<Slider>(name);
                if (slider == null) Say("no slider " + name + " here");
                else slider.value = Number(words[2]);
                break;
            case "toggle":
                Toggle toggle = Named<Toggle>(name);
                if (toggle == null) Say("no toggle " + name + " here");
                else toggle.isOn = !toggle.isOn;
                break;
            case "gas":
            case "brake":
                string pedal = words[0] == "gas" ? "Gas" : "Brake";
                // The pedal must be both registered, which only the Game scene does, and present
                // in the loaded scene, because the static dictionary keeps its entries after that
                // scene is left.
                if (!Scenes.pedals.ContainsKey(pedal) || !GameObject.Find(pedal))
                {
                    Say("no " + pedal + " pedal here");
                    break;
                }
                Scenes.pedals[pedal].down();
                // Holds the pedal for the given seconds: "gas 1.5" gives 75 frames between down
                // and up, then the usual closing frame.
                Frames((int)Math.Round(Number(name) / FrameTime));
                Scenes.pedals[pedal].up();
                break;
            case "touch":
            case "drag":
                // touch puts a finger down with phase Began; drag needs a finger already down and
                // moves it with phase Moved.
                if (words[0] == "drag" && finger == null) Say("no finger down");
                else finger = new Touch { position = new Vector2(Number(words[1]), Number(words[2])), phase = words[0] == "touch" ? TouchPhase.Began : TouchPhase.Moved };
                break;
            case "lift":
                // The finger keeps its position and ends; with no finger down, lift does nothing.
                if (finger is Touch down) finger = new Touch { position = down.position, phase = TouchPhase.Ended };
                break;
            case "hit":
                Hit(name);
                break;
            case "key":
                // Only the Escape key is known.
                if (name == "escape") key = KeyCode.Escape;
                else Say("no key " + name);
                break;
            case "wait":
                Frames((int)Math.Round(Number(name) / FrameTime));
                // Returns before the closing frame, so "wait 1" runs exactly 50 frames.
                return;
            case "show":
                Show();
                break;
            default:
                Say("unknown command " + words[0]);
                break;
        }
        Frames(1);
    }

    /// <summary>The engine reports that the car touched name; for Toto's head, that it touched the ground.</summary>
    void Hit(string name)
    {
        GameObject target = GameObject.Find(name);
        CarScript car = UnityEngine.Object.FindObjectOfType<CarScript>();
        if (!target || !car)
        {
            Say("nothing named " + name + " to hit");
            return;
        }
        Collider2D collider = target.GetComponent<Collider2D>();
        // Toto is tested before the collider: its hit always names Track1 as what it touched.
        // Other targets get OnTriggerEnter2D with the car's collider when their collider is a
        // trigger, otherwise a collision naming the car.
        if (target.GetComponent<TotoCollision>()) target.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = GameObject.Find("Track1") });
        else if (!collider) Say(name + " has nothing to touch");
        else if (collider.isTrigger) target.SendMessage("OnTriggerEnter2D", car.GetComponent<Collider2D>());
        else target.SendMessage("OnCollisionEnter2D", new Collision2D { gameObject = car.gameObject });
    }

    void Show()
    {
        Say("scene " + Application.loadedLevelName);
        foreach (Text text in UnityEngine.Object.FindObjectsOfType<Text>()) Say("  " + text.name + ": " + text.text);
        foreach (Button b in UnityEngine.Object.FindObjectsOfType<Button>()) Say("  [" + b.name + "]" + (b.interactable ? "" : " locked"));
        foreach (Slider s in UnityEngine.Object.FindObjectsOfType<Slider>()) Say("  slider " + s.name + ": " + s.value);
        foreach (Toggle t in UnityEngine.Object.FindObjectsOfType<Toggle>()) Say("  toggle " + t.name + ": " + (t.isOn ? "on" : "off"));
        // fillAmount runs from 0 to 1 and prints as a whole percent, e.g. 0.5 as fifty percent.
        foreach (Loading l in UnityEngine.Object.FindObjectsOfType<Loading>()) Say("  loading bar: " + l.loadingBar.fillAmount.ToString("P0"));
        // Lists only the pedals whose objects are in the loaded scene.
        foreach (string pedal in Scenes.pedals.Keys.Where(p => GameObject.Find(p))) Say("  pedal " + pedal);
        CarScript car = UnityEngine.Object.FindObjectOfType<CarScript>();
        if (car) Say($"  car at {car.transform.position}, fuel {car.fuel:0}");
    }
}
