/*
 * Covers tilling with the shovel, fishing with the rod, and placing seeds and a furnace. "attack"
 * uses the held item, while Face and WalkTo move the player a frame at a time. The mark and
 * showing lines report the previewed spot and its colour, and each step checks that the colour
 * decides whether the attack acts.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class FarmTests
{
    [Fact]
    public void TheShovelTillsTheFreeTileInFrontOnce()
    {
        var play = new Play();
        play.Do("give 삽", "wait 1");
        // The player faces (0, -1) at the start, so the mark sits one unit below.
        Assert.Equal("mark (0.00, -1.00, 0.00)", play.Line("mark"));
        play.Do("attack", "wait 1");
        // After tilling, the same tile shows red.
        Assert.Equal("mark (0.00, -1.00, 0.00) red", play.Line("mark"));
        play.Do("attack", "wait 0.2");
        var state = play.State;
        // A second attack on the red tile tills nothing, so exactly one tilled line exists.
        Assert.Single(state.Split('\n'), l => l.StartsWith("tilled at (0.00, -1.00, 0.00) tile FarmTile"));
        Assert.Contains("groundPos (0.00, -1.00)\n", state);
        Assert.Contains("slot 0: 삽 x1 durability 29", state);
        play.Do("give 나무", "slot 1");
        // Holding anything but the shovel hides the mark.
        Assert.Equal("mark off", play.Line("mark"));
    }

    /// <summary>
    /// Polls in 0.1 s steps, for at most 100 steps (10 s), until the options line shows the sign.
    /// It returns how many steps passed, or null when the sign never shows, which makes int.Parse
    /// in the caller throw.
    /// </summary>
    static string WaitForTheSign(Play play)
    {
        for (int tenths = 0; tenths < 100; tenths++)
        {
            if (play.Line("options").Contains("[|!|]")) return tenths.ToString();
            play.Do("wait 0.1");
        }
        return null;
    }

    [Fact]
    public void CatchesAFishWhileTheSignShows()
    {
        var play = new Play();
        play.Do("give 낚싯대", "attack");
        // The sign appears between 2.9 s and 9.1 s after the cast.
        Assert.InRange(int.Parse(WaitForTheSign(play)), 29, 91);
        play.Do("attack");
        var state = play.State;
        // Reeling in while the sign shows adds a fish and prints a number from 5 to 9 with +1. The
        // rod goes from 30 to 28: one point for the cast and one for the reel-in.
        Assert.Matches(@"fishing texts \[[5-9]\|\|\+1\] fish image on", state);
        Assert.Contains("slot 1: 물고기 x1", state);
        Assert.Contains("slot 0: 낚싯대 x1 durability 28", state);
        // 1.1 s later the texts clear and the fish image hides.
        play.Do("wait 1.1");
        Assert.Contains("fishing texts [||] fish image off", play.State);
        // Casting and reeling at once, long before any sign, adds no second fish.
        play.Do("attack", "attack");
        Assert.Contains("slot 1: 물고기 x1", play.State);
    }

    [Fact]
    public void FishingAwayFromWaterTooEarlyOrTooLateGetsNothing()
    {
        var play = new Play();
        play.Do("give 낚싯대");
        // Facing right from the origin, the attack starts no fishing and costs no durability.
        play.Face(1, 0);
        play.Do("attack");
        Assert.Contains("fishing no", play.Line("player"));
        Assert.Contains("durability 30", play.Line("slot 0"));
        play.Face(0, -1);
        // Reeling in after 1 s, before the earliest sign, ends fishing without a catch.
        play.Do("attack", "wait 1", "attack");
        Assert.Contains("fishing no", play.Line("player"));
        play.Do("attack");
        WaitForTheSign(play);
        // Waiting 1.1 s past the sign misses it. Two casts and two reel-ins leave 30 − 4 = 26.
        play.Do("wait 1.1", "attack");
        var state = play.State;
        Assert.DoesNotContain("물고기", state);
        Assert.Contains("durability 26", state);
    }

    [Fact]
    public void PlacesAFurnaceAndPlantsSeedsOnTilledGround()
    {
        var play = new Play();
        play.Do("give 삽", "give 씨앗 2", "give 화로 2", "wait 1", "attack", "slot 1", "wait 0.5");
        // At the origin after tilling, the seed preview falls two units below, past the tilled
        // tile, and shows red.
        Assert.Equal("showing seed at (0.00, -2.00, 0.00) red", play.Line("showing"));
        play.WalkTo(0, 1);
        play.Face(0, -1);
        // From y = 1 facing down, the preview lands at −1.17, over the tilled ground, and turns
        // green.
        Assert.Equal("showing seed at (0.00, -1.17, 0.00) green", play.Line("showing"));
        play.Do("attack");
        Assert.Contains("placed seed at (0.00, -1.17, 0.00)\n", play.State);
        Assert.Contains("slot 1: 씨앗 x1", play.State);
        play.Do("slot 2", "wait 0.1");
        // At the seed's spot the furnace preview is red, and the attack places none, leaving 2.
        Assert.Equal("showing furnace at (0.00, -1.17, 0.00) red", play.Line("showing"));
        play.Do("attack");
        Assert.Contains("slot 2: 화로 x2", play.State);
        play.Face(1, 0);
        Assert.Equal("showing furnace at (2.17, 0.83, 0.00) green", play.Line("showing"));
        play.Do("attack", "wait 0.1");
        Assert.Contains("placed furnace at (2.17, 0.83, 0.00) layer Object", play.State);
        Assert.Contains("slot 2: 화로 x1", play.State);
        // The placed clone is picked out by its enabled collider, and its first child's collider
        // must be enabled as well.
        var placed = UnityHost.AllObjects().First(g => g.name == "furnace(Clone)" && g.GetComponent<Collider2D>().enabled);
        Assert.True(placed.transform.GetChild(0).GetComponent<Collider2D>().enabled);
    }

    [Fact]
    public void NothingIsPlacedWhereItShowsRedRightAfterTurning()
    {
        var play = new Play();
        play.Do("give 화로", "give 씨앗");
        play.Face(1, 0);
        play.Face(0, -1);
        // Right after two turns in a row, the preview at (0.17, −2.17) is red. Neither the furnace
        // nor the seed is placed or used up.
        Assert.Equal("showing furnace at (0.17, -2.17, 0.00) red", play.Line("showing"));
        play.Do("attack", "slot 1", "attack", "wait 0.1");
        var state = play.State;
        Assert.DoesNotContain("placed", state);
        Assert.Contains("slot 0: 화로 x1", state);
        Assert.Contains("slot 1: 씨앗 x1", state);
    }
}
