/*
 * Checks that the right tool or a bare hand breaks world objects, that drops fly into the bag, and
 * how the spawner fills the area. It reads ObjectSet components and their state lines.
 */
using System.Linq;
using UnityEngine;
using Xunit;

public class WorldTests
{
    // Walks to the left of the nearest object of the type, facing it.
    static ObjectSet Approach(Play play, string type)
    {
        // Takes the object of that type with the smallest x, stands one unit left of it facing
        // right, and waits 1 s before the first swing.
        var target = Play.All<ObjectSet>().Where(o => o._object.type == type).OrderBy(o => o.transform.position.x).First();
        play.WalkTo(target.transform.position.x - 1, target.transform.position.y);
        play.Face(1, 0);
        play.Do("wait 1");
        return target;
    }

    [Fact]
    public void ChopsATreeWithTheAxeUntilItBreaks()
    {
        var play = new Play();
        play.Do("give 도끼");
        var tree = Approach(play, "axe");
        var at = tree.transform.position;
        play.Do("attack", "wait 0.2");
        var state = play.State;
        // The axe does 15 and halves the bar, so the tree has 30 HP.
        Assert.Contains($"object 큰 나무 (axe) at {at} hp bar 0.50", state);
        Assert.Contains("damage 15", state);
        Assert.Contains("se source attack at 1.00", state);
        play.Do("wait 1", "attack", "wait 0.2");
        // A second axe hit breaks the tree and leaves two 나무 drops at its spot. The spawner then
        // brings the axe-type count back to axeCnt.
        Assert.False(tree);
        Assert.Equal(2, Play.All<getItem>().Count(d => d._data.Name == "나무" && d.transform.position == at));
        var spawner = Play.All<SpawnObject>().First();
        Assert.Equal(spawner.axeCnt, Play.All<ObjectSet>().Count(o => o._object.type == "axe"));
    }

    [Fact]
    public void AWrongToolDoesNothingButTheHandHitsAll()
    {
        var play = new Play();
        play.Do("give 곡괭이");
        var tree = Approach(play, "axe");
        play.Do("attack", "wait 0.2");
        // A pick on an axe-type object does no damage.
        Assert.Contains("hp bar 1.00", play.Line($"object 큰 나무 (axe) at {tree.transform.position}"));
        Assert.DoesNotContain("damage", play.State);
        play.Do("take 곡괭이", "wait 1", "attack", "wait 0.2");
        // Bare hands do 10, so the bar shows 20 / 30 ≈ 0.67.
        Assert.Contains("hp bar 0.67", play.Line($"object 큰 나무 (axe) at {tree.transform.position}"));
        Assert.Contains("damage 10", play.State);
    }

    [Fact]
    public void DropsFollowAfterASecondAndGoIntoTheBag()
    {
        var play = new Play();
        var skull = Approach(play, "weapon");
        var at = skull.transform.position;
        // Two hand hits 1.2 s apart break the weapon-type object, which drops 뼈 at its place.
        play.Do("attack", "wait 1.2", "attack", "wait 0.5");
        Assert.Contains($"drop 뼈 at {at}", play.State);
        play.Do("wait 1");
        // A second later the drop has reached the player and sits in slot 0.
        Assert.DoesNotContain("drop 뼈", play.State);
        Assert.Equal("slot 0: 뼈 x1 durability 0 sprite bone", play.Line("slot 0"));
    }

    [Fact]
    public void TheAreaFillsToItsCapsWithoutOverlaps()
    {
        // Seed 2 gives a fixed layout: 3 pick, 3 axe and 2 weapon objects, at least one Big, and
        // no two closer than 1.75 on both axes.
        var play = new Play(2);
        var objects = Play.All<ObjectSet>().ToList();
        Assert.Equal(3, objects.Count(o => o._object.type == "pick"));
        Assert.Equal(3, objects.Count(o => o._object.type == "axe"));
        Assert.Equal(2, objects.Count(o => o._object.type == "weapon"));
        Assert.Contains(objects, o => o._object.size == "Big");
        foreach (var a in objects)
            foreach (var b in objects.Where(b => b != a))
                Assert.False(Mathf.Abs(a.transform.position.x - b.transform.position.x) < 1.75f && Mathf.Abs(a.transform.position.y - b.transform.position.y) < 1.75f);
        play.Do("wait 1");
        Assert.Equal(2, Play.All<EnemyAI>().Count());
        // On day 2 the monster cap becomes 4, and the spawner fills to it within 2 s.
        Gamemanager.instance._day = 2;
        play.Do("wait 2");
        var spawner = Play.All<SpawnObject>().First();
        Assert.Equal(4, spawner.monsterCnt);
        Assert.Equal(spawner.monsterCnt, Play.All<EnemyAI>().Count());
    }
}
