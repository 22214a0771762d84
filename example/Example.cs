// The host: it builds in code the scene that Unity would load, wires its objects as the scene would, stands in for
// the screen's buttons and the blade's touch, and runs the frames. It is the engine's part and no more.
using System;
using System.Globalization;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

// The scene is built once and then fed one line at a time until the input ends, when ReadLine
// gives null. The status is printed only after a line that Command accepts, because Command prints
// its own message for any other line.
var scene = new GameScene();
Console.WriteLine("commands: tap, sound, pause, close, wait SECONDS");
Console.WriteLine(scene.Status());
string line;
while ((line = Console.ReadLine()) != null)
{
    if (scene.Command(line))
    {
        Console.WriteLine(scene.Status());
    }
}

/// <summary>
/// Keeps the scene's objects and components in fields, so that commands, frames, the status line
/// and the tests can reach them without searching the scene.
/// </summary>
public class GameScene
{
    public readonly GameObject Logo, Hint, TapInfo, Waves, Sound, DeathMenu, Cube, Vsriv;
    public readonly LightRotate Light;
    public readonly BladeLogic Blade;
    public readonly FirstTap FirstTap;
    public readonly SoundControler SoundButton;
    public readonly GenerationObject Generation;

    public GameScene()
    {
        // Engine.Scene is one static list for the whole process, and each GameObject constructor
        // below adds to it. Clearing it first stops a scene built earlier, such as the tests'
        // first scene, from running beside this one. Objects join in creation order, and
        // Engine.Frame starts and updates them in that order.
        Engine.Scene.Clear();
        Logo = new GameObject("Logo");
        var logo = Logo.AddComponent<LogoLogic>();
        logo.panel = Logo;
        logo.a = Logo.AddComponent<Graphic>();
        Light = new GameObject("Light").AddComponent<LightRotate>();

        var blade = new GameObject("Blade");
        var source = blade.AddComponent<AudioSource>();
        Blade = blade.AddComponent<BladeLogic>();
        // Each clip is only a named object; the stub's PlayOneShot prints "sound: " and that name,
        // which is what the tests count.
        Blade.Mainsource = source;
        Blade.Rskrip1 = new AudioClip { name = "Rskrip1" };
        Blade.Rskrip2 = new AudioClip { name = "Rskrip2" };
        Blade.Lskrip1 = new AudioClip { name = "Lskrip1" };
        Blade.Lskrip2 = new AudioClip { name = "Lskrip2" };
        Blade.Death = new AudioClip { name = "Death" };

        Hint = new GameObject("Hint");
        FirstTap = Hint.AddComponent<FirstTap>();
        FirstTap.t = Hint;
        TapInfo = new GameObject("TapInfo");
        SoundButton = new GameObject("SoundButton").AddComponent<SoundControler>();
        SoundButton.Waves = Waves = new GameObject("Waves");
        SoundButton.Sound = Sound = new GameObject("Sound");

        // Prefabs are not in the scene: Instantiate puts copies of them there.
        Cube = new GameObject("cube");
        // Obstacles and Frame look for this collider, so every copy that Instantiate makes of the
        // prefab counts as an obstacle.
        Cube.AddComponent<SubjectLogic>();
        Cube.AddComponent<Collider2D>();
        Vsriv = new GameObject("vsriv") { tag = "Boom" };
        // The constructors put both prefabs into the scene. Removing them keeps them from being
        // updated each frame, listed as an obstacle or found by the "Boom" tag.
        Engine.Scene.Remove(Cube);
        Engine.Scene.Remove(Vsriv);
        new GameObject("BoomCreator").AddComponent<BoomCreator>().vsriv = Vsriv;

        Generation = new GameObject("Generation").AddComponent<GenerationObject>();
        Generation.BladeScript = Blade;
        Generation.cube = Cube;
        Generation.DeathMenu = DeathMenu = new GameObject("DeathMenu");
        DeathMenu.SetActive(false);
        Generation.TextCount = new GameObject("Score").AddComponent<Text>();
        Generation.TextHscore = new GameObject("Best").AddComponent<Text>();
        Generation.TextEndCount = DeathMenu.AddComponent<Text>();
        Generation.Tap = TapInfo;
    }

    public GameObject[] Obstacles()
    {
        return Engine.Scene.Where(g => g.GetComponent<Collider2D>() != null).ToArray();
    }

    // Runs one command; false when the line is not one.
    public bool Command(string line)
    {
        // Because empty entries are removed, extra spaces do no harm. A blank line gives no words,
        // so FirstOrDefault yields null, no case matches and the message below is printed.
        var words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
        switch (words.FirstOrDefault())
        {
            case "tap":
                Blade.Clicked();
                FirstTap.ClickFirst();
                return true;
            case "sound":
                SoundButton.ClickSound();
                return true;
            case "pause":
                Generation.Paused();
                return true;
            case "close":
                if (DeathMenu.activeSelf)
                {
                    Generation.CloseDeathPanel();
                }
                return true;
            // The guard needs exactly one number, read with a dot as the decimal point whatever
            // the machine's culture; "wait" alone or "wait x" falls through to the message.
            case "wait" when words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds):
                // Seconds become frames at 60 a second, rounded: 0.017 gives 1.02, so one frame;
                // 2.2 gives 132; 0.005 gives 0.3, so none.
                for (int frame = 0; frame < Math.Round(seconds * 60); frame++)
                {
                    Frame();
                }
                return true;
        }
        Console.WriteLine("'" + line + "' is not a command: tap, sound, pause, close, wait SECONDS");
        return false;
    }

    // One frame at 60 a second, then the blade's touch: an obstacle within 0.3 of the blade, a segment through the
    // origin 2.5 long each way, turned by the blade's rotation.
    private void Frame()
    {
        Engine.Frame(1f / 60);
        double angle = Blade.transform.rotation.eulerAngles.z * Math.PI / 180;
        // (−sin, cos) is the upright direction turned by the blade's angle: at 0 degrees the
        // segment is vertical, (0, 1), and at 90 it is (−1, 0).
        double dx = -Math.Sin(angle), dy = Math.Cos(angle);
        foreach (var obstacle in Obstacles())
        {
            var p = obstacle.transform.position;
            // Projecting onto the segment and clamping to its half-length gives the segment's
            // nearest point. With the blade at 0 degrees, an obstacle at (0.1, 0.1) gives along
            // 0.1 and distance 0.1, which is a touch. One at (1.5, −2.99) is clamped to −2.5 and
            // lies about 1.58 away.
            double along = Math.Clamp(p.x * dx + p.y * dy, -2.5, 2.5);
            if (Math.Sqrt(Math.Pow(p.x - along * dx, 2) + Math.Pow(p.y - along * dy, 2)) < 0.3)
            {
                // SendMessage reaches the method even when it is private, and hands it the
                // obstacle's collider. Nothing records earlier touches, so an obstacle that stays
                // in reach is sent again on each later frame.
                Blade.SendMessage("OnTriggerEnter2D", obstacle.GetComponent<Collider2D>());
            }
        }
    }

    public string Status()
    {
        string Shown(string name, GameObject g) => name + (g.activeSelf ? " on" : " off");
        // Line breaks become spaces, so "Score:\n1" shows as "Score: 1" and the status stays on
        // one line.
        string Flat(Text t) => "\"" + t.text.Replace("\n", " ") + "\"";
        // Angles show one optional decimal and positions two, in invariant culture. The explosion
        // counts as present while an active object tagged "Boom" is in the scene.
        return string.Join(" | ",
            string.Join(", ", Shown("logo", Logo), Shown("hint", Hint), Shown("tap info", TapInfo), Shown("death menu", DeathMenu), Shown("sound", Sound), Shown("waves", Waves)),
            FormattableString.Invariant($"blade {Blade.transform.rotation.eulerAngles.z:0.#} deg, light {Light.transform.rotation.eulerAngles.z:0.#} deg"),
            "score " + Flat(Generation.TextCount) + ", best " + Flat(Generation.TextHscore) + ", menu " + Flat(Generation.TextEndCount),
            "obstacles" + string.Concat(Obstacles().Select(o => FormattableString.Invariant($" ({o.transform.position.x:0.00}, {o.transform.position.y:0.00})"))),
            "explosion " + (GameObject.FindGameObjectWithTag("Boom") ? "yes" : "no"));
    }
}
