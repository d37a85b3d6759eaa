/*
 * Checks how survival stats change over time and what starving costs, with its effects. It also
 * covers death when HP or energy runs out and the options panel's volumes and exit. Gamemanager
 * fields are set directly and time is advanced with "wait".
 */
using Xunit;

public class SurviveTests
{
    [Fact]
    public void EnergyHungerAndDaysGoBy()
    {
        var play = new Play();
        play.Do("wait 20.1");
        // The time value is the share of a 600 s day: 20.1 / 600 ≈ 0.034.
        Assert.StartsWith("day 1 Day | hp 100% (bar -0) | energy 0.99 | hunger 0.98 | time 0.034", play.Line("day"));
        // 0.2 s past 599.9 crosses 600 and starts day 2.
        Gamemanager.instance._time = 599.9f;
        play.Do("wait 0.2");
        Assert.StartsWith("day 2 Day", play.Line("day"));
    }

    [Fact]
    public void StarvingCostsHpWithVibrationFlashAndShake()
    {
        var play = new Play();
        Gamemanager.instance._playerHungry = 0;
        play.Do("wait 10");
        // With hunger at 0, HP drops 1% within 10 s, with one vibration, a red flash and a camera
        // offset. Both the flash and the offset clear within 0.5 s.
        Assert.StartsWith("day 1 Day | hp 99% (bar -1) | energy 1.00 | hunger 0.00", play.Line("day"));
        Assert.StartsWith("death screen 0 | time scale 1 | red flash 1 | camera offset (1.00, -1.00, 0.00)", play.Line("death"));
        Assert.StartsWith("vibrations 1", play.Line("vibrations"));
        play.Do("wait 0.5");
        Assert.StartsWith("death screen 0 | time scale 1 | red flash 0 | camera offset (0.00, 0.00, 0.00)", play.Line("death"));
    }

    [Fact]
    public void NoHpOrNoEnergyShowsTheDeathScreenAndStopsTime()
    {
        var play = new Play();
        Gamemanager.instance._playerHp = 0;
        play.Do("wait 0.1");
        Assert.StartsWith("death screen 1 | time scale 0", play.Line("death"));
        var day = play.Line("day");
        play.Do("wait 30");
        // Time scale 0 keeps the day line unchanged over 30 s.
        Assert.Equal(day, play.Line("day"));
        play = new Play();
        // Energy 1 runs out within 21 s and brings the same death screen.
        Gamemanager.instance._playerEnergy = 1;
        play.Do("wait 21");
        Assert.StartsWith("death screen 1 | time scale 0", play.Line("death"));
    }

    [Fact]
    public void OptionsSetTheVolumesWithAPreviewAndExitQuits()
    {
        var play = new Play();
        // The SE slider answers only once Escape has opened the options panel.
        Assert.Equal("SeSlider is not on screen\n", play.Do("se 0.5"));
        play.Do("key Escape", "bgm 0.4");
        Assert.StartsWith("options panel on", play.Line("options"));
        // Setting BGM plays the SoundSet preview at that level.
        Assert.StartsWith("volumes se 1.00 bgm 0.40 | se source SoundSet at 0.40 playing | bgm source volume 0.40", play.Line("volumes"));
        play.Do("wait 0.3", "se 0.5");
        Assert.StartsWith("volumes se 0.50 bgm 0.40 | se source SoundSet at 0.50 playing", play.Line("volumes"));
        play.Do("se 0.3");
        // A new SE level while the preview still plays leaves the preview at 0.50.
        Assert.StartsWith("volumes se 0.30 bgm 0.40 | se source SoundSet at 0.50 playing", play.Line("volumes"));
        play.Do("key Escape");
        Assert.StartsWith("options panel off", play.Line("options"));
        Assert.False(play.Host.Quit);
        // Reopening the panel and choosing exit sets Quit.
        play.Do("key Escape", "exit");
        Assert.True(play.Host.Quit);
    }
}
