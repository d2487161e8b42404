/*
 * Checks single menu and track rules by loading a scene through Play, handing in Scenes steps,
 * then reading Globals, saved keys or component fields. Menu tests start from chosen PlayerPrefs
 * pairs. Track tests reset the message globals first, so -1 means nothing was reported.
 */
using UnityEngine;
using Xunit;

public class RuleTests
{
    [Fact]
    public void ModifiersStopAtTheirLimitsAndNoPointsMeansNoSpending()
    {
        // modaccel 0.5 and modsteering 1.5 sit at their limits. On the customise page the row 1
        // left tile and the row 3 right tile are dimmed to alpha 0.1, and tapping them changes
        // nothing.
        Play.Menu("upgrades", "1", "modaccel", "0.5", "modsteering", "1.5");
        Play.Run("tap:tile_next", "wait:1", "tap:tile_lev1A", "wait:1", "tap:tile_mode1", "wait:1");
        Assert.Equal(0.1f, Play.Get<Renderer>("tile_left1").material.color.a);
        Assert.Equal(0.1f, Play.Get<Renderer>("tile_right3").material.color.a);
        Play.Run("tap:tile_left1", "wait:0.5", "tap:tile_right3", "wait:0.5");
        Assert.Equal((0.5f, 1.5f, 1), (Globals.modaccel, Globals.modsteering, Globals.upgrades));
        // The one point goes to weight. The second tap on the row 2 right tile has no point left
        // to spend, so modweight stays at 1.1 and upgrades at 0.
        Play.Run("tap:tile_right2", "wait:0.5");
        Assert.Equal(0, Globals.upgrades);
        Play.Run("tap:tile_right2", "wait:0.5");
        Assert.Equal(1.1f, Globals.modweight, 3);
        Assert.Equal(0, Globals.upgrades);
        Assert.Equal("", Play.Text("expl"));
    }

    [Fact]
    public void SavedPositionsShowAsOrdinalsOrDnf()
    {
        // reverse8 is tile_lev1B's key suffix. elim fills modestats03, survival 04 and marathon
        // 05, while mode 1, which has no key, shows DNF.
        Play.Menu("poselimreverse8", "2", "possurvivalreverse8", "3", "posmarathonreverse8", "5");
        Play.Run("tap:tile_next", "wait:1", "tap:tile_lev1B", "wait:1");
        Assert.StartsWith("best pos: DNF\n", Play.Text("modestats01"));
        Assert.StartsWith("best pos: 2nd\n", Play.Text("modestats03"));
        Assert.StartsWith("best pos: 3rd\n", Play.Text("modestats04"));
        Assert.StartsWith("best pos: 5th\n", Play.Text("modestats05"));
    }

    [Theory]
    [InlineData("tile_lev1B", 1)]
    [InlineData("tile_lev3A", 3)]
    public void EachTrackLoadsItsScene(string track, int scene)
    {
        Play.Menu();
        // lev1B loads scene 1 and lev3A loads scene 3: the scene is the track number whether the
        // tile is A or B.
        Play.Run("tap:tile_next", "wait:1", "tap:" + track, "wait:1", "tap:tile_mode1", "wait:1", "tap:tile_next", "wait:1");
        Assert.Equal(scene, Scenes.level);
    }

    [Fact]
    public void OtherTrackIdsNeverLeaveTheMenu()
    {
        Play.Menu();
        // The menu itself sets a value such as 10 for tile_lev2B. With lev 1 and iswinning raised,
        // the scene stays 5 and the fade stays opaque.
        Globals.lev = 1;
        Play.Intro.iswinning = 1;
        Play.Run("wait:1");
        Assert.Equal(5, Scenes.level);
        Assert.Equal(1, Play.Fade);
    }

    [Fact]
    public void TouchWinsOverTheMouseAndATapLatchesWithoutForceOff()
    {
        Play.Menu();
        CheapJoystick tile = Play.Get<CheapJoystick>("tile_scroll1");
        Vector3 centre = tile.renderer.bounds.center - Play.At("cam");
        Input.mousePosition = centre;
        Input.buttons.Add("Fire1");
        // The touch is 5 units right of the centre, outside the tile's 0.5 half-width, while the
        // mouse is inside. A count of 0 shows that the touch is used instead of the mouse.
        Input.touches.Add(new Vector2(centre.x + 5, centre.y));
        Scenes.Frame();
        Assert.Equal(0, tile.tapCount);
        Input.buttons.Clear();
        Input.touches[0] = new Vector2(centre.x, centre.y);
        Scenes.Frame();
        Assert.Equal(1, tile.tapCount);
        Input.touches.Clear();
        // With forceOff cleared and no input at all, the count stays at 1 rather than dropping
        // back.
        tile.forceOff = 0;
        Scenes.Frame();
        Assert.Equal(1, tile.tapCount);
    }

    [Fact]
    public void InstructionsIgnoreTapsWithinASecond()
    {
        Play.Menu();
        Play.Run("tap:tile_prev", "tap:instr", "wait:1");
        Assert.Equal(1, Play.Get<InstructionLogic>("instr").cnt);
        // Each tap takes two frames. The first tap here comes a second after the last accepted one
        // and counts; the next two, about 0.03 s and 0.57 s after it, are ignored.
        Play.Run("tap:instr", "tap:instr", "wait:0.5", "tap:instr");
        Assert.Equal(2, Play.Get<InstructionLogic>("instr").cnt);
    }

    [Fact]
    public void CollisionDirectionComesFromTheCeilingOfTheNormalX()
    {
        Play.Track();
        // Normal x -0.5 has ceiling 0, which gives direction 2 and leaves dodge[0] at 1. Normal x
        // -1 has ceiling -1, which gives direction 1 and flips dodge[0] to -1.
        Play.Run("hit:0:1:-0.5");
        Assert.Equal((2, 1), (Globals.collisionmsgDIR, Play.Game.dodge[0]));
        Play.Run("hit:0:1:-1");
        Assert.Equal((1, -1), (Globals.collisionmsgDIR, Play.Game.dodge[0]));
    }

    [Fact]
    public void ASecondLapWithinTheCooldownIsNotReported()
    {
        Play.Track();
        Play.Run("stay:lap:1");
        Globals.lapmsg = -1;
        // 4.9 s is 294 frames plus the step's own frame, which is still inside the cooldown. The
        // extra 0.2 s (12 frames) gets past it.
        Play.Run("wait:4.9", "stay:lap:1");
        Assert.Equal(-1, Globals.lapmsg);
        Play.Run("wait:0.2", "stay:lap:1");
        Assert.Equal(1, Globals.lapmsg);
    }

    [Fact]
    public void TrafficPastItsLimitJumpsBackToItsStart()
    {
        Play.Track();
        Play.Run("wait:0.1");
        foreach (string name in new[] { "traffic0", "traffic1", "traffic2" })
        {
            trafficScript traffic = Play.Get<trafficScript>(name);
            // Offset 0 removes the delay. Each object is placed exactly at its limit, along y for
            // dir 2 and along z for the others, and one frame later all three are back at their
            // start positions from Scenes.Track.
            traffic.offset = 0;
            Vector3 past = traffic.transform.localPosition;
            if (traffic.dir == 2)
            {
                past.y = traffic.limit;
            }
            else
            {
                past.z = traffic.limit;
            }
            traffic.transform.localPosition = past;
        }
        Scenes.Frame();
        Assert.Equal(new Vector3(-6, 0, 0), Play.At("traffic0"));
        Assert.Equal(new Vector3(6, 0, 0), Play.At("traffic1"));
        Assert.Equal(new Vector3(0, 1, 20), Play.At("traffic2"));
    }
}
