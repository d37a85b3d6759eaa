/*
 * Pits the chasing monster, the long-distance thrower and the boss against the player: chasing,
 * damage both ways, death and respawn, and walking home. It also covers the view switching objects
 * on and off and the light tower camera. Monsters are read straight from scene components, and
 * WaitFor advances the game about a frame at a time until a condition holds.
 */
using System;
using System.Linq;
using UnityEngine;
using Xunit;

public class MonsterTests
{
    /// <summary>
    /// All skips destroyed objects, so this turns null once "Monster" dies.
    /// </summary>
    static EnemyAI Placed => Play.All<EnemyAI>().FirstOrDefault(e => e.name == "Monster");

    static int Hp => Gamemanager.instance._playerHp;

    /// <summary>
    /// Steps about one frame (0.0334 s) at a time, for at most 300 steps (about 10 s), then asserts
    /// the condition.
    /// </summary>
    static void WaitFor(Play play, Func<bool> done)
    {
        for (int i = 0; i < 300 && !done(); i++) play.Do("wait 0.0334");
        Assert.True(done());
    }

    [Fact]
    public void AMonsterFollowsIntoTheDarkHurtsAndDiesOfHits()
    {
        var play = new Play();
        var monster = Placed;
        // The monster's home is (−6, −5), so at (−4, −5) it comes within 1.5 units in 2 s and
        // hurts the player with its attack sound.
        play.WalkTo(-4, -5);
        play.Do("wait 2");
        Assert.True(Vector3.Distance(monster.transform.position, Play.Player.transform.position) < 1.5f);
        Assert.True(Hp < 100);
        Assert.Contains("se source Bat_Attack_01", play.Line("volumes"));
        play.Face(-1, 0);
        // Facing left toward it, a bare-hand hit does 10: 30 → 20.
        play.Do("attack", "wait 0.2");
        Assert.Contains("damage 10", play.State);
        Assert.Equal(20, monster._hp);
        // Two more hits, 1.2 s apart to clear the swing gap, take 20 → 0.
        play.Do("wait 1.2", "attack", "wait 1.2", "attack", "wait 0.2");
        Assert.Equal(0, monster._hp);
        play.Do("wait 0.5");
        // Unity's bool conversion is false once the object is destroyed.
        Assert.False(monster);
        Assert.Null(Placed);
        var spawner = Play.All<SpawnObject>().First();
        // The spawner refills to monsterCnt after the death.
        Assert.Equal(spawner.monsterCnt, Play.All<EnemyAI>().Count());
    }

    [Fact]
    public void ALongDistanceMonsterThrowsWhatHurtsOnTouch()
    {
        var play = new Play();
        var lancer = Play.All<EnemyAI>().First(e => e.longDistans);
        // The other monsters are switched off, so only the thrower can hurt the player, from 4
        // units to its left.
        foreach (var other in Play.All<EnemyAI>().Where(e => e != lancer)) other.enabled = false;
        play.WalkTo(lancer.transform.position.x - 4, lancer.transform.position.y);
        WaitFor(play, () => play.State.Contains("projectile"));
        Assert.Contains("se source lance", play.Line("volumes"));
        WaitFor(play, () => Hp < 100);
        // A thrown hit costs 5 HP.
        Assert.Equal(95, Hp);
    }

    [Fact]
    public void TheBossRollsAtThePlayerAndDiesOfHits()
    {
        var play = new Play();
        var boss = Play.All<BossAI>().First();
        play.WalkTo(0, 9.67f);
        play.Do("wait 0.2");
        Assert.Contains("hp 100 bar 100", play.Line("boss"));
        // "dust on" marks the roll. During it the boss collider is a trigger, and it costs the
        // player 10 HP.
        WaitFor(play, () => play.Line("boss").EndsWith("dust on"));
        Assert.True(boss.GetComponent<BoxCollider2D>().isTrigger);
        WaitFor(play, () => Hp < 100);
        Assert.Equal(90, Hp);
        WaitFor(play, () => play.Line("boss").EndsWith("dust off"));
        // Facing up or down toward the boss, a hand hit takes 100 → 90.
        play.Face(0, Math.Sign(boss.transform.position.y - Play.Player.transform.position.y));
        play.Do("attack", "wait 0.2");
        Assert.Contains("hp 90 bar 90", play.Line("boss"));
        // Setting hp to 10 lets one more hit reach 0, and the boss is gone 0.5 s later.
        boss._hp = 10;
        play.Do("wait 1.2", "attack", "wait 0.2");
        Assert.Contains("hp 0 bar 0", play.Line("boss"));
        play.Do("wait 0.5");
        Assert.False(boss);
    }

    [Fact]
    public void TheBossCannotBeHitWhileRolling()
    {
        var play = new Play();
        var boss = Play.All<BossAI>().First();
        play.WalkTo(0, 9.67f);
        play.Face(0, 1);
        // Attacking while the collider is a trigger leaves the boss at 100.
        WaitFor(play, () => boss.GetComponent<BoxCollider2D>().isTrigger);
        play.Do("attack", "wait 0.5");
        Assert.Equal(100, boss._hp);
        Assert.Contains("weapon off sprite none tag Untagged | hand", play.State);
    }

    [Fact]
    public void AMonsterThatLeavesItsPointWalksHomeHealing()
    {
        var play = new Play();
        var monster = Placed;
        // At (4, −5) the monster strays from its point until its AI is switched off. With the
        // player back at the origin, it is home at (−6, −5) with 30 HP after 3 s.
        monster._hp = 10;
        play.WalkTo(4, -5);
        WaitFor(play, () => !monster.enabled);
        int hp = monster._hp;
        play.WalkTo(0, 0);
        play.Do("wait 3");
        Assert.True(hp < 30);
        Assert.Equal("monster Monster at (-6.00, -5.00, 0.00) hp 30", play.Line("monster Monster"));
    }

    [Fact]
    public void TheDarkMakesMonstersChaseAndTheViewSwitchesThingsOff()
    {
        var play = new Play();
        // The object with the largest x starts switched off.
        var far = Play.All<ObjectSet>().OrderBy(o => o.transform.position.x).Last();
        Assert.EndsWith("[off]", play.Line($"object {far._object.name} ({far._object.type}) at {far.transform.position}"));
        var spawned = Play.All<EnemyAI>().First(e => e.name != "Monster");
        var before = spawned.transform.position;
        play.Do("wait 1");
        // Near the origin the spawned monster stays put for a second.
        Assert.Equal(before, spawned.transform.position);
        play.WalkTo(0, 6);
        // Walking to y = 6 turns on _followMonster, and within 0.5 s the spawned monster has come
        // closer.
        Assert.True(Gamemanager.instance._followMonster);
        play.Do("wait 0.5");
        Assert.True(Vector3.Distance(spawned.transform.position, Play.Player.transform.position) < Vector3.Distance(before, Play.Player.transform.position));
        play.WalkTo(far.transform.position.x - 9, 6);
        // Standing 9 units left of the far object switches it on and switches "Monster" off.
        Assert.DoesNotContain("[off]", play.Line($"object {far._object.name} ({far._object.type}) at {far.transform.position}"));
        Assert.EndsWith("[off]", play.Line("monster Monster"));
        play.WalkTo(0, 0);
        Assert.False(Gamemanager.instance._followMonster);
        // Back at the origin, following stops and "Monster" is home with full HP.
        Assert.Equal("monster Monster at (-6.00, -5.00, 0.00) hp 30", play.Line("monster Monster"));
    }

    [Fact]
    public void TheLightTowerShowsItsGemAndWidensTheView()
    {
        var play = new Play();
        // At (−4.17, 3) the tower camera takes over, with the UI off and the gem sprite showing.
        // Its view reaches 9 after 0.6 s, and 1.3 s later the main camera returns at 60 with the
        // UI back.
        play.WalkTo(-4.17f, 3);
        Assert.Contains("camera TowerCamera view", play.Line("vibrations"));
        Assert.EndsWith("UI off | tower sprite gemTower", play.Line("vibrations"));
        play.Do("wait 0.6");
        Assert.Contains("camera TowerCamera view 9", play.Line("vibrations"));
        play.Do("wait 1.3");
        Assert.Contains("camera Main Camera view 60 | UI on", play.Line("vibrations"));
    }
}
