/*
 * Checks start-up, walking speed and sound, the lock on walking while fishing, punches, sword and
 * tool swings, and tool wear, through Host commands and state lines.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class PlayerTests
{
    [Fact]
    public void StartShowsTheFirstDayAtFullHp()
    {
        // A bare Host, without Play's seed command, so the whole start-up output can be read.
        var output = new System.IO.StringWriter();
        var host = new Host(output);
        host.Start();
        Assert.Contains("LoadingScene: bar 0%", output.ToString());
        Assert.Contains("LoadingScene: bar 100%", output.ToString());
        host.State();
        // The state lines following "GameScene: open" are the scene name and then the day line at
        // full HP.
        var lines = output.ToString().Split('\n').SkipWhile(l => !l.StartsWith("GameScene: open")).ToArray();
        Assert.Equal("scene GameScene", lines[1]);
        Assert.StartsWith("day 1 Day | hp 100%", lines[2]);
    }

    [Fact]
    public void WalksFiveUnitsASecondWithItsSoundLooping()
    {
        var play = new Play();
        // The drag frame plus 0.9667 s (29 frames at 30 per second) makes 30 frames of a sixth of
        // a unit each, which is 5 units. The move sound loops meanwhile.
        play.Do("drag 1 0", "wait 0.9667");
        Assert.Equal("player (5.00, 0.00, 0.00) facing (1.00, 0.00) | held slot 0 | fishing no", play.Line("player"));
        Assert.Contains("me source MoveSound at 1.00 playing", play.Line("volumes"));
        // 1 + 5 frames down give 1 unit, and after release the sound is no longer playing.
        play.Do("release", "drag 0 -1", "wait 0.1667", "release");
        Assert.StartsWith("player (5.00, -1.00, 0.00) facing (0.00, -1.00)", play.Line("player"));
        Assert.EndsWith("me source MoveSound at 1.00", play.Line("volumes"));
    }

    [Fact]
    public void NoWalkingWhileFishing()
    {
        var play = new Play();
        // While fishing, dragging neither moves nor turns the player from the starting (0, −1).
        play.Do("give 낚싯대", "attack", "drag 1 0", "wait 1", "release");
        Assert.StartsWith("player (0.00, 0.00, 0.00) facing (0.00, -1.00) | held slot 0 | fishing yes", play.Line("player"));
    }

    [Fact]
    public void PunchesBareHandedThenSwingsTheHeldSword()
    {
        var play = new Play();
        var image = Play.Player.transform.GetChild(0).GetComponent<Animator>();
        play.Do("wait 1", "attack", "wait 0.2");
        Assert.Equal("weapon off sprite none tag Untagged | hand on", play.Line("weapon"));
        // The first punch sets FirstAttack on the animator of the player's first child, and the
        // next punch clears it.
        Assert.True(image.GetBool("FirstAttack"));
        play.Do("wait 1.2", "attack");
        Assert.False(image.GetBool("FirstAttack"));
        play.Do("wait 1.2", "give 검", "attack", "wait 0.2");
        // Holding the sword swaps the hand for the weapon tagged "weapon" and wears it from 50 to
        // 49.
        Assert.Equal("weapon on sprite sword tag weapon | hand off", play.Line("weapon"));
        Assert.Equal("slot 0: 검 x1 durability 49 sprite sword", play.Line("slot 0"));
        Assert.Contains("se source Sword at 1.00", play.Line("volumes"));
    }

    [Fact]
    public void SwingsAtMostOnceIn075Seconds()
    {
        var play = new Play();
        // The presses come 0.5 s apart, inside the 0.75 s gap, so the axe's wear counts only the
        // swings that happened.
        play.Do("give 도끼", "wait 1", "attack", "wait 0.5", "attack", "wait 0.5", "attack");
        Assert.Equal("slot 0: 도끼 x1 durability 39 sprite axe", play.Line("slot 0"));
        play.Do("wait 0.5", "attack");
        Assert.Equal("slot 0: 도끼 x1 durability 38 sprite axe", play.Line("slot 0"));
    }

    [Fact]
    public void AToolWornToZeroLeavesTheBag()
    {
        var play = new Play();
        // With durability 1, one swing wears the pick to 0 and it leaves slot 0, so the next
        // attack is a punch.
        play.Do("give 곡괭이 1 1", "wait 1", "attack");
        Assert.DoesNotContain("slot 0:", play.State);
        play.Do("wait 1.2", "attack", "wait 0.2");
        Assert.EndsWith("hand on", play.Line("weapon"));
    }
}
