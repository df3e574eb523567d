/*
 * Feeds each puzzle of the example room wrong, reversed or late input. It checks from the screen
 * and Settings that nothing is cleared, counted or taken that should not be.
 */
using UnityEngine;
using Xunit;

// The locks' rules: wrong codes, wrapping dials, wrong items and wires, and cleared panels.
public class RuleTests : Game
{
	/// <summary>
	/// A wrong code followed by ok empties every digit, and the next tap starts again at Digit1.
	/// The door stays uncleared.
	/// </summary>
	[Fact]
	public void WrongCodeResetsTheNumberLock () {
		var screen = Play("tap Door", "tap 3", "tap 1", "tap ok");
		Assert.Contains("Digit1 \"\"\n    Digit2 \"\"", screen);
		Assert.Contains("Digit1 \"4\"", Play("tap 4"));
		Assert.Equal(0, Settings.data["DoorPanel1_isCleared"]);
	}

	/// <summary>
	/// Dial1 turned down twice lands on Moon, which one step up reaches in JobTests, so turning
	/// down wraps round. Ok gives NG until Train_isCleared is set in Settings.data, and no restart
	/// is needed for that to count.
	/// </summary>
	[Fact]
	public void DialsWrapBothWaysAndNeedTheirRequirement () {
		var screen = Play("tap Safe", "tap Dial1/down", "tap Dial1/down", "tap Dial2/up", "tap Dial2/up", "tap Dial2/up", "tap Dial2/down", "tap Ok");
		Assert.Contains("Dial1 [Moon]", screen);
		Assert.Contains("Dial2 [Star]", screen);
		Assert.Contains("lampNG", screen);
		Settings.data["Train_isCleared"] = 1;
		Assert.Contains("lampOK", Play("tap Ok"));
	}

	/// <summary>
	/// Slot1 refuses the selected Nipper, which stays in the bar, while Slot2 takes the Handle.
	/// Tapping the filled Slot2 again returns the Handle, and Train stays uncleared.
	/// </summary>
	[Fact]
	public void ItemSlotTakesOnlyItsItemsAndGivesThemBack () {
		var screen = Play("tap Shelf", "tap Floor", "tap Detail", "tap Train", "tap Nipper", "tap Slot1", "tap Handle", "tap Slot2");
		Assert.Contains("Slot1\n    Slot2 [Handle]", screen);
		Assert.Contains("Items: Nipper; selected: \n", screen);
		screen = Play("tap Slot2");
		Assert.Contains("Slot1\n    Slot2\n", screen);
		Assert.Contains("Items: Nipper, Handle;", screen);
		Assert.Equal(0, Settings.data["Train_isCleared"]);
	}

	/// <summary>
	/// Blue is not cut until the Nipper is selected, and cutting it explodes and counts bombNum 1.
	/// The count survives Restart, the clock runs out at 30 s, and that explosion raises it to 2
	/// with no wire cut.
	/// </summary>
	[Fact]
	public void WireNeedsTheNipperAndAWrongOneExplodes () {
		Restart("Safe_isCleared");
		Assert.DoesNotContain("Cut", Play("tap Shelf", "tap Detail", "tap Box", "tap Blue"));
		var screen = Play("tap Nipper", "tap Blue");
		Assert.Contains("Blue\n      Cut", screen);
		Assert.Contains("Explosion", screen);
		Assert.Equal(1, Settings.bombNum);

		Restart();
		Assert.Equal(1, Settings.bombNum);
		Assert.DoesNotContain("Explosion", Play("tap Box", "wait 29"));
		screen = Play("wait 1");
		Assert.Contains("Timer \"0\"", screen);
		Assert.Contains("Explosion", screen);
		Assert.DoesNotContain("Cut", screen);
		Assert.Equal(2, Settings.bombNum);
	}

	/// <summary>
	/// Once the safe is cleared, its tap shows SafeInside. So a dial tap there leaves Safe_Num0 at
	/// 0, and Ok does not bring the panel back.
	/// </summary>
	[Fact]
	public void ClearedPanelOpensInsteadOfTakingInput () {
		Restart("Safe_isCleared");
		Assert.StartsWith("== SafeInside", Play("tap Safe", "tap Dial1/up"));
		Assert.Equal(0, Settings.data["Safe_Num0"]);
		Assert.StartsWith("== SafeInside", Play("tap Back", "tap Safe", "tap Ok"));
	}
}
