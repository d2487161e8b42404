/*
 * Drives whole scenes through the example's steps and checks what would show: fades, scene
 * changes, menu pages, saved results, car reactions and scenery motion. Globals, PlayerPrefs,
 * Input and the clock are static and outlive each test, so Play resets the saved keys, the sound
 * flag or the message globals before loading. The assembly attribute keeps tests from running side
 * by side on that shared state. Each wait runs whole 1/60 s frames, so values that change every
 * frame are checked against ranges.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The engine's state is static: one test at a time, each from a freshly loaded scene.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Loads the example's scenes and hands in the example's own steps.
/// </summary>
static class Play
{
    public static void Run(params string[] steps)
    {
        foreach (string step in steps)
        {
            Scenes.Step(step);
        }
    }

    /// <summary>
    /// Finds the first object with that name and takes its first component of type T.
    /// </summary>
    public static T Get<T>(string name) where T : Component => GameObject.Find(name).GetComponent<T>();

    public static IntroLogic Intro => Get<IntroLogic>("IntroLogic");

    public static GameLogic Game => Get<GameLogic>("GameLogic");

    /// <summary>
    /// Alpha of the fade overlay: 1 is fully black and 0 is clear.
    /// </summary>
    public static float Fade => Get<GUITexture>("fade").color.a;

    public static string Text(string name) => Get<TextMesh>(name).text;

    /// <summary>
    /// The name of the _MainTex texture, which is the Texture field name given by Scenes.Blank,
    /// such as tex1.
    /// </summary>
    public static string Shown(string name) => Get<Renderer>(name).material.textures["_MainTex"].name;

    public static Vector3 At(string name) => GameObject.Find(name).transform.position;

    public static CarScript Car(int id) => GameObject.live.Select(o => o.GetComponent<CarScript>()).First(car => car != null && car.playerid == id);

    /// <summary>
    /// The menu with only these saved keys (pairs of key and value), sound on, after its fade-in.
    /// </summary>
    public static void Menu(params string[] saved)
    {
        // Saved keys are cleared so that no results carry over. Pairs are read two at a time, so
        // an odd count fails on the last key.
        PlayerPrefs.saved.Clear();
        for (int n = 0; n < saved.Length; n += 2)
        {
            PlayerPrefs.SetString(saved[n], saved[n + 1]);
        }
        // soundoff is static and would otherwise stay as a test that tapped the sound tile left
        // it.
        Globals.soundoff = 0;
        Scenes.Load(5);
        // One second lets the opening fade finish before anything is tapped.
        Run("wait:1");
    }

    public static void Track()
    {
        // -1 in each message global means nothing has been reported yet.
        Globals.lapmsg = Globals.collisionmsgA = Globals.collisionmsgB = Globals.collisionmsgDIR = -1;
        Scenes.Load(1);
    }
}

public class SceneTests
{
    [Fact]
    public void CreditsFadeOutHoldFadeInThenLoadTheLogo()
    {
        Scenes.Load(0);
        // Fifteen frames in, the fade from full black is about halfway.
        Play.Run("wait:0.25");
        Assert.InRange(Play.Fade, 0.45f, 0.55f);
        // At 5 s the credits are still up, the fade is back near 0.75 and the credits object is
        // near z 1.25. 0.6 s more loads the logo, scene 4.
        Play.Run("wait:4.75");
        Assert.Equal(0, Scenes.level);
        Assert.InRange(Play.Fade, 0.7f, 0.8f);
        Assert.InRange(Play.At("credits").z, 1.24f, 1.26f);
        Play.Run("wait:0.6");
        Assert.Equal(4, Scenes.level);
    }

    [Fact]
    public void LogoKeepsTheScreenOnThenLoadsTheMenu()
    {
        // sleepTimeout starts at 0, so the -1 seen at 5 s can only come from the logo scene.
        Screen.sleepTimeout = 0;
        Scenes.Load(4);
        Play.Run("wait:5");
        Assert.Equal(-1, Screen.sleepTimeout);
        Assert.Equal(4, Scenes.level);
        Play.Run("wait:0.6");
        Assert.Equal(5, Scenes.level);
    }

    [Fact]
    public void TrailerShowsSevenSlidesThenLoadsTheMenu()
    {
        Scenes.Load(6);
        // Slide 1 arrives between 3.9 and 4.1 s: the texture becomes tex1, the sound plays, and
        // the light drops from about 1 to about 0.2 and moves to x between -3 and -2.5.
        Play.Run("wait:3.9");
        Assert.InRange(Play.Get<Light>("pl").intensity, 0.9f, 1.1f);
        Play.Run("wait:0.2");
        Assert.Equal("tex1", Play.Shown("trailer"));
        Assert.True(Play.Get<AudioSource>("trailer").isPlaying);
        Assert.InRange(Play.Get<Light>("pl").intensity, 0.1f, 0.3f);
        Assert.InRange(Play.At("pl").x, -3f, -2.5f);
        // By 28 s the last slide, tex7, shows, and at 32 s the menu is loaded.
        Play.Run("wait:24");
        Assert.Equal("tex7", Play.Shown("trailer"));
        Play.Run("wait:4");
        Assert.Equal(5, Scenes.level);
    }

    [Fact]
    public void MenuGoesThroughTrackModeAndCustomiseThenStartsTheRace()
    {
        Play.Menu();
        Assert.True(Play.Get<Renderer>("tile_next").enabled);
        // next leads to page 0, the track page, starts the location prompt and hides next until a
        // mode is chosen.
        Play.Run("tap:tile_next", "wait:1");
        Assert.Equal(0, Play.Intro.page);
        Assert.True(Play.Get<AudioSource>("choosealocation").isPlaying);
        Assert.False(Play.Get<Renderer>("tile_next").enabled);
        // lev2B followed by prev goes to the mode page and back to page 0. The second lev2B goes
        // to page -30 and records lev 10 in the reverse direction.
        Play.Run("tap:tile_lev2B", "wait:1", "tap:tile_prev", "wait:1");
        Assert.Equal(0, Play.Intro.page);
        Play.Run("tap:tile_lev2B", "wait:1");
        Assert.Equal(-30, Play.Intro.page);
        Assert.Equal(10, Globals.lev);
        Assert.Equal("reverse", Globals.direction);
        // Mode 3 is elim. It leads to page -60, the customise page, where next shows again.
        Play.Run("tap:tile_mode3", "wait:1");
        Assert.Equal("elim", Globals.mode);
        Assert.Equal(-60, Play.Intro.page);
        Assert.True(Play.Get<Renderer>("tile_next").enabled);
        // 0.2 s after next, the fade is part way and the music is quieter. By 0.7 s scene 2 is
        // loaded for track 2.
        Play.Run("tap:tile_next", "wait:0.2");
        Assert.InRange(Play.Fade, 0.2f, 0.9f);
        Assert.True(Play.Intro.audio.volume < 1);
        Play.Run("wait:0.5");
        Assert.Equal(2, Scenes.level);
    }

    [Fact]
    public void InstructionsPageThroughAndReturnToTheFirstScreen()
    {
        Play.Menu();
        // prev opens the instructions at page 60 and hides all three navigation tiles.
        Play.Run("tap:tile_prev", "wait:1");
        Assert.Equal(60, Play.Intro.page);
        Assert.DoesNotContain(new[] { "tile_next", "tile_prev", "tile_sndonoff" }, tile => Play.Get<Renderer>(tile).enabled);
        // Taps one second apart show tex2 to tex5 in turn, and a fifth tap returns to tex1 and
        // page 30.
        foreach (string page in new[] { "tex2", "tex3", "tex4", "tex5" })
        {
            Play.Run("tap:instr", "wait:1");
            Assert.Equal(page, Play.Shown("instr"));
        }
        Play.Run("tap:instr", "wait:1");
        Assert.Equal("tex1", Play.Shown("instr"));
        Assert.Equal(30, Play.Intro.page);
    }

    [Fact]
    public void SoundTileMutesAndUnmutesEverySource()
    {
        Play.Menu();
        Play.Run("tap:tile_sndonoff", "wait:1");
        // Each tap flips mute on every AudioSource in the scene. The tile then shows btnsndon
        // while muted and btnsndoff while unmuted.
        Assert.All(Object.FindObjectsOfType(typeof(AudioSource)), source => Assert.True(((AudioSource)source).mute));
        Assert.Equal("btnsndon", Play.Shown("tile_sndonoff"));
        Play.Run("tap:tile_sndonoff", "wait:1");
        Assert.All(Object.FindObjectsOfType(typeof(AudioSource)), source => Assert.False(((AudioSource)source).mute));
        Assert.Equal("btnsndoff", Play.Shown("tile_sndonoff"));
    }

    [Fact]
    public void CustomiseSpendsAndGivesBackPointsAndSavesThem()
    {
        Play.Menu("upgrades", "1");
        // The one point goes to row 1's right tile. This sets modaccel to 1.1, saves upgrades 0
        // and modaccel 1.1, explains the change, dims row 2's right tile and moves the scroll tile
        // 0.1 right of scrollstart.
        Play.Run("tap:tile_next", "wait:1", "tap:tile_lev1A", "wait:1", "tap:tile_mode1", "wait:1", "tap:tile_right1", "wait:0.5");
        Assert.Equal(1.1f, Globals.modaccel, 3);
        Assert.Equal("0", PlayerPrefs.GetString("upgrades", null));
        Assert.Equal("1.1", PlayerPrefs.GetString("modaccel", null));
        Assert.Equal("faster turbo gives more speed with a slower recharge rate", Play.Text("expl"));
        Assert.Equal("remaining upgrades: 0", Play.Text("remupg"));
        Assert.Equal(0.1f, Play.Get<Renderer>("tile_right2").material.color.a);
        Assert.Equal(Play.Intro.scrollstart + 0.1f, GameObject.Find("tile_scroll1").transform.localPosition.x, 3);
        // Row 3's left tile lowers modsteering to 0.9 and gives the point back, so row 2's right
        // tile is bright again.
        Play.Run("tap:tile_left3", "wait:0.5");
        Assert.Equal(0.9f, Globals.modsteering, 3);
        Assert.Equal("1", PlayerPrefs.GetString("upgrades", null));
        Assert.Equal("0.9", PlayerPrefs.GetString("modsteering", null));
        Assert.Equal("the steering becomes less responsive", Play.Text("expl"));
        Assert.Equal(1f, Play.Get<Renderer>("tile_right2").material.color.a);
    }

    [Fact]
    public void MenuShowsTheSavedResults()
    {
        // Track 1A (forward7) has race, elim and survival keys and shows 2/5 tried and 1/4 won. 1B
        // has no keys and shows zeros.
        Play.Menu("timeraceforward7", "61.9", "posraceforward7", "1", "speedraceforward7", "0.8",
            "timeelimforward7", "30", "possurvivalforward7", "4", "lapssurvivalforward7", "12");
        Assert.Equal("2/5 tried - 1/4 won", Play.Text("levstats7"));
        Assert.Equal("0/5 tried - 0/4 won", Play.Text("levstats8"));
        Play.Run("tap:tile_next", "wait:1", "tap:tile_lev1A", "wait:1");
        // 61.9 s shows as 61sec and speed 0.8 as 120mph. Survival, with only position and laps
        // saved, shows 0 for time and speed.
        Assert.Equal("best pos: 1st\nbest time: 61sec\nbest speed: 120mph", Play.Text("modestats01"));
        Assert.Equal("best pos: 4th\nmost laps: 12\nbest time: 0sec\nbest speed: 0mph", Play.Text("modestats04"));
    }

    [Fact]
    public void PressInsideATileSetsTapCountUntilReleased()
    {
        Play.Menu();
        CheapJoystick tile = Play.Get<CheapJoystick>("tile_scroll1");
        // A press at the scroll tile's centre counts 1 while held and 0 after release, since
        // Scenes gives every tile forceOff 1.
        Input.mousePosition = tile.renderer.bounds.center - Play.At("cam");
        Input.buttons.Add("Fire1");
        Scenes.Frame();
        Assert.Equal(1, tile.tapCount);
        Input.buttons.Clear();
        Scenes.Frame();
        Assert.Equal(0, tile.tapCount);
    }

    [Fact]
    public void LandingShakesTheCarThenRestsIt()
    {
        Play.Track();
        // Three frames on the jump trigger end in a landing. Car 2 shakes around y 0.5, and its
        // sparks and its smash sound start.
        Play.Run("enter:jump:2", "stay:jump:2", "exit:jump:2");
        CarScript car = Play.Car(2);
        Assert.InRange(car.transform.position.y, 0.4f, 0.6f);
        Assert.NotEqual(0.5f, car.transform.position.y);
        Assert.True(Play.Get<ParticleSystem>("sparks2").isPlaying);
        Assert.True(Play.Get<AudioSource>("smash2").isPlaying);
        // After 0.5 s the shaking is over: the car is back at exactly y 0.5 and yaw 180, and the
        // sparks have stopped.
        Play.Run("wait:0.5");
        Assert.Equal(0, car.isshaking);
        Assert.Equal(0.5f, car.transform.position.y);
        Assert.Equal(180, car.transform.eulerAngles.y);
        Assert.False(Play.Get<ParticleSystem>("sparks2").isPlaying);
    }

    [Fact]
    public void JumpLocksTheTakeoffSpeedAndMarksTheCarInAir()
    {
        Play.Track();
        // Entering copies car 1's accel (0.6) into lockspeed[1]. Staying sets inair[1] and exiting
        // clears it, and the other cars' slots stay 0.
        Play.Run("enter:jump:1");
        Assert.Equal(new[] { 0, Play.Game.accel[1], 0, 0 }, Play.Game.lockspeed);
        Play.Run("stay:jump:1");
        Assert.Equal(new[] { 0, 1, 0, 0 }, Play.Game.inair);
        Play.Run("exit:jump:1");
        Assert.Equal(new[] { 0, 0, 0, 0 }, Play.Game.inair);
    }

    [Fact]
    public void CrashSpinsRisesThenFallsAndRaisesHForGameLogicI()
    {
        Play.Track();
        // Car 0 crashes with dir 1 and car 1 with dir 2 in the same frame. After 15 frames car 0
        // is near y 1 and rolled 180 degrees about z, while car 1 is turned 180 degrees about x.
        Play.Run("crash:0:1", "crash:1:2", "wait:0.25");
        Assert.True(Play.Get<ParticleSystem>("smoke0").isPlaying);
        Assert.InRange(Play.Car(0).transform.position.y, 0.95f, 1.05f);
        Assert.InRange(Play.Car(0).transform.eulerAngles.z, 175, 185);
        Assert.InRange(Play.Car(1).transform.eulerAngles.x, 175, 185);
        // h is still 0 at 0.25 s. GameLogic.i is 0, so car 0's crash is the one that raises h, to
        // between 110 and 130 by 2.75 s.
        Assert.Equal(0, Play.Game.h);
        Play.Run("wait:1");
        Assert.InRange(Play.Car(0).transform.position.y, 0.7f, 0.85f);
        Play.Run("wait:1.5");
        Assert.InRange(Play.Game.h, 110, 130);
        Assert.Equal(0, Play.Car(0).iscrashing);
        // When the crash ends, the car is put back at exactly y 0.5 with angles (0, 180, 0).
        Assert.Equal(0.5f, Play.Car(0).transform.position.y);
        Assert.Equal(new Vector3(0, 180, 0), Play.Car(0).transform.eulerAngles);
    }

    [Fact]
    public void CollisionReportsBothCarsAndTheDirection()
    {
        Play.Track();
        // Normal x 0.3 has ceiling 1, which gives direction 1. Car 2 is reported as A and car 3 as
        // B, and only car 2's dodge flips.
        Play.Run("hit:2:3:0.3");
        Assert.Equal((2, 3, 1), (Globals.collisionmsgA, Globals.collisionmsgB, Globals.collisionmsgDIR));
        Assert.Equal(new[] { 1, 1, -1, 1 }, Play.Game.dodge);
    }

    [Fact]
    public void LapTriggerReportsTheCar()
    {
        Play.Track();
        Play.Run("stay:lap:3");
        Assert.Equal(3, Globals.lapmsg);
    }

    [Fact]
    public void TrafficWaitsThenMovesAlongItsAxis()
    {
        Play.Track();
        Play.Run("wait:0.1");
        // After six frames, each traffic offset rounded to one decimal is 0, 0.9 or 1.9.
        Assert.All(new[] { "traffic0", "traffic1", "traffic2" }, name => Assert.Contains(System.MathF.Round(Play.Get<trafficScript>(name).offset, 1), new[] { 0f, 0.9f, 1.9f }));
        // By 3.5 s traffic0 has moved only along -z, traffic1 along +z within 18, and traffic2 up
        // y within 10 while keeping z 20.
        Play.Run("wait:3.4");
        Assert.Equal((-6, 0), (Play.At("traffic0").x, Play.At("traffic0").y));
        Assert.InRange(Play.At("traffic0").z, -18, -1);
        Assert.InRange(Play.At("traffic1").z, 1, 18);
        Assert.InRange(Play.At("traffic2").y, 1.1f, 10);
        Assert.Equal(20, Play.At("traffic2").z);
    }

    [Fact]
    public void SceneryStepsItsOffsetsAndTurnsTheProp()
    {
        Play.Track();
        Play.Run("wait:0.5");
        LavaScript lava = Play.Get<LavaScript>("lava");
        // In 30 frames the lava offset reaches about 0.5 and is written to _timer, and the prop,
        // at 45 degrees a second, turns about 22.5 degrees. By 1.25 s the offset is back between
        // 0.1 and 0.4.
        Assert.InRange(lava.offsetX, 0.4f, 0.6f);
        Assert.Equal(lava.offsetX, Play.Get<Renderer>("lava").material.floats["_timer"]);
        Assert.Equal(Play.Get<ScrollFast>("scroller").offsetX, Play.Get<Renderer>("scroller").material.mainTextureOffset.x);
        Assert.InRange(GameObject.Find("prop").transform.eulerAngles.y, 22, 23);
        Play.Run("wait:0.75");
        Assert.InRange(lava.offsetX, 0.1f, 0.4f);
    }

    [Fact]
    public void RainFollowsTheCameraAndDropsFallFadeAndRespawn()
    {
        Play.Track();
        // The camera moves before the first frame, and six frames later the rain sits at its
        // position.
        GameObject.Find("thecamera").transform.position = new Vector3(5, 6, 7);
        Play.Run("wait:0.1");
        Assert.Equal(new Vector3(5, 6, 7), Play.At("rain"));
        raindropscript drop = Play.Get<raindropscript>("drop0");
        Assert.Equal(0.5f, drop.guiTexture.color.a);
        Assert.InRange(drop.transform.position.x, 0.1f, 0.9f);
        float y = drop.transform.position.y;
        // Over 1.2 s the drop falls about 0.12 and fades below 0.4. 0.3 s later it has respawned
        // at alpha 0.5 with its counter restarted.
        Play.Run("wait:1.2");
        Assert.InRange(drop.transform.position.y, y - 0.13f, y - 0.11f);
        Assert.InRange(drop.guiTexture.color.a, 0.1f, 0.4f);
        Play.Run("wait:0.3");
        Assert.Equal(0.5f, drop.guiTexture.color.a);
        Assert.True(drop.cnt < 0.2f);
    }

    [Fact]
    public void CorruptionSplitsColourOnlyInTheSecondHalfOfEachSecond()
    {
        Play.Track();
        UI_CorruptionScript overlay = Play.Get<UI_CorruptionScript>("overlay");
        bool split = false;
        for (int frame = 0; frame < 60; frame++)
        {
            Scenes.Frame();
            float chrom = Play.Get<Renderer>("overlay").material.floats["_Chrom"];
            // While cnt is strictly between 0 and 0.5, _Chrom must be 0. Otherwise it stays within
            // ±0.035, and it must be non-zero at least once during the second.
            if (overlay.cnt > 0 && overlay.cnt < 0.5f)
            {
                Assert.Equal(0, chrom);
            }
            else
            {
                Assert.InRange(chrom, -0.035f, 0.035f);
                split |= chrom != 0;
            }
        }
        Assert.True(split);
    }
}
