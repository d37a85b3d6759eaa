/*
 * Drives the bag through Play commands and reads the printed state lines, so expected text must
 * match the game's output word for word. "give" fills slots and "bag" toggles the panel. "tap"
 * opens or closes the info panel for a slot. "move", "has" and "take" work on stacks.
 */
using Xunit;

public class BagTests
{
    [Fact]
    public void StacksOpensShowsAndPicksFromTheQuickBar()
    {
        var play = new Play();
        // 35 pieces split as 30 in slot 0 and 5 in slot 1, so a stack of 나무 holds at most 30.
        // Tapping slot 1 then shows the count of 5.
        play.Do("give 나무 35", "bag", "tap 1");
        var state = play.State;
        Assert.Contains("slot 0: 나무 x30 durability 0 sprite wood\nslot 1: 나무 x5 durability 0 sprite wood\n", state);
        Assert.Contains("bag panel on | info panel on: 나무 / 나무를 베면 나오는 재료 / 내구도 : 0 / 0; 갯수 : 5\n", state);
        // Tapping the slot whose info is open closes the info again.
        play.Do("tap 1");
        Assert.StartsWith("bag panel on | info panel off", play.Line("bag"));
        // The frame goes on the first five slots except the held one. That is slot 0 at the start
        // and slot 2 after "slot 2".
        Assert.Equal("quick bar framed: 1 2 3 4", play.Line("quick"));
        play.Do("slot 2", "bag");
        Assert.Equal("quick bar framed: 0 1 3 4", play.Line("quick"));
        Assert.Contains("held slot 2", play.Line("player"));
        Assert.StartsWith("bag panel off", play.Line("bag"));
    }

    [Fact]
    public void InfoShowsAtkAndHpLinesAndNothingForAnEmptySlot()
    {
        var play = new Play();
        play.Do("give 검", "give 물고기", "bag", "tap 0");
        Assert.EndsWith("내구도 : 50 / 50; 갯수 : 1; ( + ) 공격력 : 15", play.Line("bag"));
        play.Do("tap 0", "tap 1");
        Assert.EndsWith("내구도 : 0 / 0; 갯수 : 1; ( + ) HP : 10", play.Line("bag"));
        // Slot 5 is empty, so tapping it leaves the info panel off.
        play.Do("tap 1", "tap 5");
        Assert.Equal("bag panel on | info panel off", play.Line("bag"));
    }

    [Fact]
    public void MoveSwapsOtherItemsAndTopsUpTheSame()
    {
        var play = new Play();
        play.Do("give 검", "give 나무 40", "bag", "move 0 3");
        // 40 pieces fill slot 1 to 30 and put 10 in slot 2. The sword moves into empty slot 3, and
        // slot 0 is left empty.
        Assert.Contains("slot 1: 나무 x30 durability 0 sprite wood\nslot 2: 나무 x10 durability 0 sprite wood\nslot 3: 검 x1 durability 50 sprite sword\n", play.State);
        Assert.DoesNotContain("slot 0:", play.State);
        // Slot 1 is already full, so moving the 10 onto it changes nothing.
        play.Do("move 2 1");
        Assert.Contains("slot 1: 나무 x30", play.State);
        // Moving the 30 onto the 10 tops slot 2 up to 30 and leaves the other 10 behind.
        play.Do("move 1 2");
        Assert.Contains("slot 1: 나무 x10 durability 0 sprite wood\nslot 2: 나무 x30", play.State);
        play = new Play();
        play.Do("give 나무 28 1", "bag", "move 0 1", "give 나무 5 4", "move 0 1");
        // The expected durabilities match 28×1 + 2×4 = 36 for the full stack and 3×4 = 12 for the
        // 3 pieces left over.
        Assert.Contains("slot 0: 나무 x3 durability 12 sprite wood\nslot 1: 나무 x30 durability 36 sprite wood\n", play.State);
    }

    [Fact]
    public void AFullBagDropsTheItemAtThePlayer()
    {
        var play = new Play();
        // Twelve swords take slots 0 to 11, one each, which fills the bag. The axe given next
        // lands on the ground at the player's position.
        play.Do("give 검 12", "give 도끼", "wait 0.1");
        var state = play.State;
        Assert.Contains("slot 11: 검 x1", state);
        Assert.Contains("drop 도끼 at (0.00, 0.00, 0.00)", state);
        Assert.DoesNotContain("도끼 x1", state);
    }

    [Fact]
    public void PushCheckAndPopAsOtherScriptsCallThem()
    {
        var play = new Play();
        play.Do("give 도끼 1 20", "give 곡괭이 2 0.5", "give 나무 35");
        var state = play.State;
        Assert.Contains("slot 0: 도끼 x1 durability 20", state);
        Assert.Contains("slot 1: 곡괭이 x1 durability 20 sprite pick\nslot 2: 곡괭이 x1 durability 20", state);
        // "has" counts across stacks: 30 + 5 = 35 passes, 36 fails, and an item that is not held
        // fails.
        Assert.Equal("has 나무 35: yes\nhas 나무 36: no\nhas 돌 1: no\n", play.Do("has 나무 35", "has 나무 36", "has 돌"));
        // Taking 6 removes the 5 in slot 4 and 1 from slot 3, leaving 29.
        play.Do("take 나무 6");
        state = play.State;
        Assert.Contains("slot 3: 나무 x29", state);
        Assert.DoesNotContain("slot 4:", state);
        // The freed slot 4 is the first empty one, so the stone goes there.
        play.Do("give 돌");
        Assert.Contains("slot 4: 돌 x1", play.State);
    }
}
