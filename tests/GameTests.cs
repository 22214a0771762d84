/*
 * Drives GameScene with the same text commands a console user types, after pointing Console at a
 * StringWriter so that the lines the stubs print for sounds, ads and analytics can be counted.
 * Each test begins with Start, which resets the static state that outlives a scene, builds a fresh
 * scene and runs one frame. Pass and Die then move the newest obstacle out of or into the blade's
 * reach. The asserts read the scene's fields, the stub's PlayerPrefs and the counted lines.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Xunit;

// The scripts' static fields and Time.timeScale outlive a scene, so the tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GameTests
{
    /// <summary>
    /// 0.017 × 60 = 1.02, which rounds to exactly one frame.
    /// </summary>
    private const string Frame = "wait 0.017";
    private readonly StringWriter output = new StringWriter();

    // A new scene after one frame, with the static fields as on a first start; the tutorial is done unless asked.
    private GameScene Start(bool tutorialDone = true)
    {
        // The statics are set before the scene is built, because AddComponent runs each Awake
        // during construction.
        Console.SetOut(output);
        SubjectLogic.countpoint = 0;
        FirstTap.Check_First_Tap = tutorialDone;
        LogoLogic.CheckLogo = false;
        BoomCreator.checkvsriv = true;
        BoomCreator.vsrivTimer = false;
        Time.timeScale = 1;
        PlayerPrefs.SetInt("HighScore", 0);
        typeof(GenerationObject).GetField("Adv_Count", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, 0);
        var scene = new GameScene();
        // After this frame, each MonoBehaviour has had its Start.
        scene.Command(Frame);
        return scene;
    }

    /// <summary>
    /// The tests expect obstacles to fall, so the highest one is the one spawned last.
    /// </summary>
    private static GameObject Newest(GameScene scene) => scene.Obstacles().OrderBy(o => o.transform.position.y).Last();

    private static float Angle(Component c) => c.transform.rotation.eulerAngles.z;

    /// <summary>
    /// "sound: Rskrip" also matches the lines for Rskrip1 and Rskrip2.
    /// </summary>
    private int Lines(string part) => output.ToString().Split('\n').Count(l => l.Contains(part));

    // The falling obstacle goes out of the blade's reach to just above y = -3, and two frames run.
    private static void Pass(GameScene scene)
    {
        var obstacle = Newest(scene).transform;
        // At y = −2.99 the obstacle is at least 2.99 from the origin, beyond the blade's 2.5 plus
        // 0.3, whatever its x or the blade's angle.
        obstacle.position = new Vector3(obstacle.position.x, -2.99f, 0);
        scene.Command(Frame);
        scene.Command(Frame);
    }

    // The falling obstacle goes onto the blade, and the explosion has its 2 s.
    private static void Die(GameScene scene)
    {
        // (0, 0.1) is 0.1 from the origin, so it lies within 0.3 of the segment at any angle; 2.2
        // seconds is 132 frames.
        Newest(scene).transform.position = new Vector3(0, 0.1f, 0);
        scene.Command("wait 2.2");
    }

    [Fact]
    public void LogoStaysOpaqueThreeSecondsFadesInOneThenHides()
    {
        var scene = Start();
        var logo = scene.Logo.GetComponent<UnityEngine.UI.Graphic>();
        // Start already ran one frame, so these waits end near 2.92, 3.52 and 4.12 seconds:
        // opaque, about half faded, then hidden.
        scene.Command("wait 2.9");
        Assert.Equal(1, logo.color.a);
        scene.Command("wait 0.6");
        Assert.InRange(logo.color.a, 0.4f, 0.6f);
        Assert.True(scene.Logo.activeSelf);
        scene.Command("wait 0.6");
        Assert.False(scene.Logo.activeSelf);
    }

    [Fact]
    public void TutorialMirrorsOnFirstTapHidesOnSecondThenObstaclesStart()
    {
        var scene = Start(tutorialDone: false);
        scene.Command("tap");
        scene.Command("wait 1");
        Assert.Equal(-1, scene.Hint.transform.localScale.x);
        Assert.Empty(scene.Obstacles());
        scene.Command("tap");
        scene.Command(Frame);
        Assert.False(scene.Hint.activeSelf);
        Assert.False(scene.TapInfo.activeSelf);
        Assert.Single(scene.Obstacles());

        // The second scene is built without Start, so the statics keep the first scene's values,
        // and its first tap is expected to leave the hint unmirrored.
        var next = new GameScene();
        next.Command("tap");
        Assert.Equal(1, next.Hint.transform.localScale.x);
    }

    [Fact]
    public void BladeTurnsAtSpeedFiveTapReversesAndOneTapInTenScrapes()
    {
        var scene = Start();
        float start = Angle(scene.Blade);
        scene.Command("wait 1");
        // 60 frames are expected to turn the blade 50 degrees, and after a tap the next second is
        // expected to bring it back.
        Assert.Equal(start + 50, Angle(scene.Blade), 2);
        scene.Command("tap");
        scene.Command("wait 1");
        Assert.Equal(start, Angle(scene.Blade), 2);

        // No frame runs between these taps. The expected counts are about 1000 scrapes per side,
        // together one tap in ten, with about 100 of each side's using its first clip.
        for (int tap = 0; tap < 20000; tap++)
        {
            scene.Command("tap");
        }
        Assert.InRange(Lines("sound: Rskrip"), 800, 1200);
        Assert.InRange(Lines("sound: Lskrip"), 800, 1200);
        Assert.InRange(Lines("sound: Rskrip1"), 50, 150);
        Assert.InRange(Lines("sound: Lskrip1"), 50, 150);
    }

    [Fact]
    public void ObstaclesFallOneAtATimeAndEachPassRaisesTheScore()
    {
        var scene = Start(tutorialDone: false);
        Assert.Equal("0", scene.Generation.TextCount.text);
        scene.Command("tap");
        scene.Command("tap");
        scene.Command(Frame);
        // Single throws unless exactly one obstacle exists; it is expected at an |x| of 1 to 2,
        // near y = 11.
        var position = scene.Obstacles().Single().transform.position;
        Assert.InRange(Math.Abs(position.x), 1, 2);
        Assert.InRange(position.y, 10.9f, 11);
        scene.Command("wait 1");
        Assert.Single(scene.Obstacles());

        Pass(scene);
        Assert.Equal("1", scene.Generation.TextCount.text);
        Assert.Equal(11, Newest(scene).transform.position.y, 1);
        Assert.Single(scene.Obstacles());
    }

    [Fact]
    public void SpeedsStopRisingAtAScoreOfThirty()
    {
        var scene = Start();
        for (int score = 0; score < 29; score++)
        {
            Pass(scene);
        }
        // After 29 passes both speeds are expected at 3.9 and 10.8, and the 30th pass is expected
        // to leave them there.
        Assert.Equal(3.9f, Newest(scene).GetComponent<SubjectLogic>().speed, 3);
        Assert.Equal(10.8f, scene.Blade.speed, 3);
        Pass(scene);
        Assert.Equal("30", scene.Generation.TextCount.text);
        Assert.Equal(3.9f, Newest(scene).GetComponent<SubjectLogic>().speed, 3);
        Assert.Equal(10.8f, scene.Blade.speed, 3);
    }

    [Fact]
    public void TouchPlaysDeathExplodesThenShowsScoreAndStoresBest()
    {
        var scene = Start();
        Pass(scene);
        // (0.1, 0.1) is about 0.14 from the origin, well within 0.3. Across the next two frames
        // the test expects one Death sound, no obstacle left and the explosion at the obstacle's
        // x.
        Newest(scene).transform.position = new Vector3(0.1f, 0.1f, 0);
        scene.Command(Frame);
        scene.Command(Frame);
        Assert.Equal(1, Lines("sound: Death"));
        Assert.Empty(scene.Obstacles());
        Assert.Equal(0.1f, GameObject.FindGameObjectWithTag("Boom").transform.position.x);

        // The menu is expected to stay hidden 1.9 seconds after the touch, and to show, with the
        // explosion gone, by 2.1.
        scene.Command("wait 1.9");
        Assert.False(scene.DeathMenu.activeSelf);
        scene.Command("wait 0.2");
        Assert.Null(GameObject.FindGameObjectWithTag("Boom"));
        Assert.True(scene.DeathMenu.activeSelf);
        Assert.Equal("Score:\n1", scene.Generation.TextEndCount.text);
        Assert.Equal("Best:\n1", scene.Generation.TextHscore.text);
        Assert.Equal(1, PlayerPrefs.GetInt("HighScore"));
        Assert.Equal(1, Lines("analytics: DeathScore Score=1"));
    }

    [Fact]
    public void AdShowsAtTheThirdDeathAndAnUnbeatenBestStays()
    {
        var scene = Start();
        // No Pass is made, so each death comes at a score of 0, and the best of 3 is expected to
        // stand.
        PlayerPrefs.SetInt("HighScore", 3);
        for (int death = 1; death <= 3; death++)
        {
            Assert.Equal(0, Lines("ads: an ad was shown"));
            Die(scene);
            scene.Command("close");
            scene.Command(Frame);
        }
        Assert.Equal(1, Lines("ads: an ad was shown"));
        Assert.Equal(3, PlayerPrefs.GetInt("HighScore"));
    }

    [Fact]
    public void ClosingTheDeathMenuSetsTheBladeUprightAndRestartsFromZero()
    {
        var scene = Start();
        Pass(scene);
        Die(scene);
        scene.Command("close");
        // The blade is expected to be upright at once, before any frame runs.
        Assert.Equal(0, Angle(scene.Blade));
        Assert.False(scene.DeathMenu.activeSelf);
        scene.Command(Frame);
        Assert.Equal("0", scene.Generation.TextCount.text);
        Assert.Equal(11, scene.Obstacles().Single().transform.position.y, 1);
    }

    [Fact]
    public void PauseStopsGameTimeAndASecondPressResumesIt()
    {
        var scene = Start();
        float angle = Angle(scene.Blade), y = Newest(scene).transform.position.y;
        scene.Command("pause");
        // While paused, a second of frames is expected to move neither the blade nor the obstacle.
        // After the second press, the same wait is expected to turn the blade 50 degrees and drop
        // the obstacle by 1.
        scene.Command("wait 1");
        Assert.Equal(angle, Angle(scene.Blade));
        Assert.Equal(y, Newest(scene).transform.position.y);
        scene.Command("pause");
        scene.Command("wait 1");
        Assert.Equal(angle + 50, Angle(scene.Blade), 2);
        Assert.Equal(y - 1, Newest(scene).transform.position.y, 2);
    }

    [Fact]
    public void SoundButtonHidesThenShowsBothIcons()
    {
        var scene = Start();
        scene.Command("sound");
        Assert.False(scene.Sound.activeSelf || scene.Waves.activeSelf);
        scene.Command("sound");
        Assert.True(scene.Sound.activeSelf && scene.Waves.activeSelf);
    }

    [Fact]
    public void LightTurnsTenDegreesEachFrame()
    {
        var scene = Start();
        // 0.1 s is 6 frames; with Start's frame that makes 7, and 7 × 10 = 70 degrees.
        scene.Command("wait 0.1");
        Assert.Equal(70, Angle(scene.Light), 2);
    }
}
