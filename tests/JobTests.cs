/*
 * Plays the example room with Game's helpers and checks each feature through three outputs: the
 * screen text, the console lines that the stubs' Debug.Log prints, and the values in Settings.
 * Play runs the taps and waits and returns the screen. Restart stores the given keys as 1 before
 * the room starts again, so a test can begin past a solved puzzle. Output swaps Console.Out, which
 * is the only way links, sounds and level loads are seen. Settings, the room and the engine are
 * static and shared, so these tests rely on running one at a time.
 */
using System;
using System.Net;
using UnityEngine;
using Xunit;

// Each feature of the game, played through the example's room with the player's commands.
public class JobTests : Game
{
	/// <summary>
	/// A fresh start gives the defaults isvNipper 1 and SofaWoodBox2_Num0 2. After the shelf tap
	/// takes the Nipper and Save runs, Restart reads back isvNipper 0 and bombNum 2. Bomb_Num0, set
	/// to 1 by hand, still comes back as 0.
	/// </summary>
	[Fact]
	public void ProgressIsLoadedSavedAndDeleted () {
		Assert.Equal(1, Settings.data["isvNipper"]);
		Assert.Equal(2, Settings.data["SofaWoodBox2_Num0"]);
		Play("tap Shelf");
		Settings.data["Bomb_Num0"] = 1;
		Settings.bombNum = 2;
		Settings.Save();
		Restart();
		Assert.Equal(0, Settings.data["isvNipper"]);
		Assert.Equal(0, Settings.data["Bomb_Num0"]);
		Assert.Equal(2, Settings.bombNum);
		Assert.True(Settings.isSaved);
		Assert.Contains("Items: Nipper;", Room.Screen());

		// Delete brings back the defaults and clears isSaved. isCleared, set just before Delete,
		// stays true across Restart.
		Settings.isCleared = true;
		Settings.Delete();
		Restart();
		Assert.Equal(1, Settings.data["isvNipper"]);
		Assert.Equal(0, Settings.bombNum);
		Assert.False(Settings.isSaved);
		Assert.True(Settings.isCleared);
		Assert.Contains("Items: ;", Room.Screen());
	}

	/// <summary>
	/// OpenURL in the stubs only prints the address, so the links are read from captured output.
	/// The English texts are compared URL-escaped, as + for spaces and %XX codes, and the 3 passed
	/// to CallTwitter appears as No.3.
	/// </summary>
	[Fact]
	public void LinksAndSharingFollowTheLanguage () {
		var en = Output(() => { SNSManager.CallTwitter(3); SNSManager.CallFacebookTitle(); SNSManager.CallLineTitle(); });
		Assert.Equal("http://escape-games.example/ien/", Settings.homeURL);
		Assert.Equal("OpenURL http://twitter.com/intent/tweet?text=+APP+%5BRoom+Escape+SECRETCODE%5D++I+escaped+from+the+locked+room.+No.3+%23SECRETCODE"
			+ "&url=http%3A%2F%2Fescape-games.example%2Fien&via=example_user\n"
			+ "OpenURL http://www.facebook.com/sharer/sharer.php?u=http%3A%2F%2Fescape-games.example%2Fien\n"
			+ "OpenURL http://line.naver.jp/R/msg/text/?+APP+%5BRoom+Escape+SECRETCODE%5D++Enjoy+play+together!!+%23SECRETCODE%20http%3A%2F%2Fescape-games.example%2Fien\n", en);

		// LANG is set before Restart, so the room starts in Japanese and homeURL moves from the
		// ien path to the i path. These links are compared after UrlDecode, so escaping is not
		// part of this check. The 2 passed to CallLine appears in the message.
		Environment.SetEnvironmentVariable("LANG", "ja_JP.UTF-8");
		Restart();
		var ja = Output(() => { SNSManager.CallLine(2); SNSManager.CallTwitterTitle(); });
		Assert.Equal("http://escape-games.example/i/", Settings.homeURL);
		Assert.Equal("OpenURL http://line.naver.jp/R/msg/text/?アプリ【脱出ゲーム SECRETCODE】　謎の部屋から2番目に無事脱出しました！ #SECRETCODE http://escape-games.example/i/\n"
			+ "OpenURL http://twitter.com/intent/tweet?text=アプリ【脱出ゲーム SECRETCODE】で遊びませんか？ #SECRETCODE&url=http://escape-games.example/i/&via=example_user\n",
			WebUtility.UrlDecode(ja));
	}

	/// <summary>
	/// Two PlayBGM calls log BGM once, so a second call while the music plays does not call Play
	/// again. StopBGM and StopSound leave their AudioSources not playing.
	/// </summary>
	[Fact]
	public void SoundsAndAnimationEventsPlay () {
		var bgm = (AudioSource)SoundManager.instance.transform.FindChild("BGM").GetComponent(typeof(AudioSource));
		Assert.Equal("Sound Get\nSound BGM\n", Output(() => { SoundManager.PlaySound("Get"); SoundManager.PlayBGM(); SoundManager.PlayBGM(); }));
		SoundManager.StopBGM();
		Assert.False(bgm.isPlaying);
		SoundManager.StopSound("Get");
		Assert.False(((AudioSource)SoundManager.instance.transform.FindChild("Get").GetComponent(typeof(AudioSource))).isPlaying);

		// door is the Door under N in the first frame. AnimationSub gets its sound and sms arrays
		// through Set. PlaySound(0) plays the BGM source, and _SendMessage(i) sends entry i's func
		// with its variable to its obj. The first entry selects the Nipper in the item bar, and
		// the second opens DoorView.
		var door = Room.frames.transform.GetChild(0).FindChild("N").FindChild("Door").gameObject;
		var anim = new GameObject("Anim").AddComponent<AnimationSub>().Set("sound", new[] { bgm })
			.Set("sms", new[] { new SendMessageData { obj = Room.bar, func = "ItemTapped", variable = "Nipper" }, new SendMessageData { obj = door, func = "OnMouseUp", variable = "" } });
		Assert.Equal("Sound BGM\n", Output(() => anim.PlaySound(0)));
		anim._SendMessage(0);
		Assert.Equal("Nipper", ItemManager.GetSelectItemName());
		anim._SendMessage(1);
		Assert.StartsWith("== DoorView", Room.Screen());
	}

	/// <summary>
	/// Start runs on the first Advance, so Update sees steps of 1 s and then 3.5 s. By 4.5 s
	/// nothing is logged and z is 358, and the title load shows only within the next second.
	/// </summary>
	[Fact]
	public void LoadingTurnsThenLoadsTheTitle () {
		var loading = new GameObject("Loading").AddComponent<RotationLoading>();
		Assert.Equal("", Output(() => { Engine.Advance(1); Engine.Advance(3.5f); }));
		Assert.Equal(358, loading.transform.eulerAngles.z);
		Assert.Equal("LoadLevel title\n", Output(() => Engine.Advance(1)));

		// A coroutine goes on in Advance only once its WaitForSeconds is due. So the stage load
		// appears after the second 0.15 s step, not the first.
		loading.StartCoroutine(Singleton.LoadLevelWithDelay("stage"));
		Assert.Equal("", Output(() => Engine.Advance(0.15f)));
		Assert.Equal("LoadLevel stage\n", Output(() => Engine.Advance(0.15f)));
	}

	/// <summary>
	/// After Restart the room opens on DoorView, the view it was left on. The two cleared keys
	/// change where taps lead: Box gives BombView instead of BoxLocked, Door gives Ending, and the
	/// safe's Open shows SafeInside.
	/// </summary>
	[Fact]
	public void ViewsMoveAndOpenTheSavedOne () {
		Assert.StartsWith("== BoxLocked", Play("tap Box"));
		Assert.StartsWith("== DoorView", Play("tap Back", "tap Door"));
		Restart("Safe_isCleared", "DoorPanel1_isCleared");
		Assert.StartsWith("== DoorView", Room.Screen());
		Assert.StartsWith("== N", Play("tap Back"));
		Assert.StartsWith("== BombView", Play("tap Box"));
		Assert.StartsWith("== Ending", Play("tap Back", "tap Door"));
		Assert.StartsWith("== SafeInside", Play("tap Back", "tap Safe", "tap Open"));
	}

	/// <summary>
	/// A first tap on a held item selects it, and a second shows its close-up. With Trump_isCleared
	/// saved, Desk adds the Battery. The Nipper, taken before Restart, stays in the bar and no
	/// longer shows on the Shelf.
	/// </summary>
	[Fact]
	public void ItemsArePickedSelectedShownAndKept () {
		Assert.Contains("Items: Nipper; selected: \nClose-up: Nipper", Play("tap Shelf"));
		Assert.DoesNotContain("Close-up", Play("tap Detail"));
		Assert.Contains("selected: Nipper\n", Play("tap Nipper"));
		Assert.Contains("Close-up: Nipper", Play("tap Nipper"));
		Assert.Contains("Items: Nipper;", Play("tap Detail", "tap Desk"));
		Restart("Trump_isCleared");
		Assert.Contains("Items: Nipper, Battery; selected: \nClose-up: Battery", Play("tap Desk"));
		Assert.DoesNotContain("Shelf\n    Nipper", Room.Screen());
	}

	/// <summary>
	/// Digit1 to Digit4 still read 3142 after the extra 5 and the 9 tapped after ok. So a full or
	/// cleared lock ignores further digits.
	/// </summary>
	[Fact]
	public void NumberLockOpensWithItsCode () {
		var screen = Play("tap Door", "tap 3", "tap 1", "tap 4", "tap 2", "tap 5", "tap ok", "tap 9");
		Assert.Contains("Digit1 \"3\"\n    Digit2 \"1\"\n    Digit3 \"4\"\n    Digit4 \"2\"", screen);
		Assert.Contains("lampOK", screen);
		Assert.Equal(1, Settings.data["DoorPanel1_isCleared"]);
	}

	/// <summary>
	/// With Train_isCleared met, one step up on Dial1 reaches Moon, two plain taps on Dial2 reach
	/// Star, and Ok clears the safe.
	/// </summary>
	[Fact]
	public void PictureDialsOpenWithOkOnceTheirRequirementIsMet () {
		Restart("Train_isCleared");
		var screen = Play("tap Safe", "tap Dial1/up", "tap Dial2", "tap Dial2", "tap Ok");
		Assert.Contains("Dial1 [Moon]", screen);
		Assert.Contains("Dial2 [Star]", screen);
		Assert.Contains("lampOK", screen);
		Assert.Equal(1, Settings.data["Safe_isCleared"]);
	}

	/// <summary>
	/// Slot1 takes the Handle and Slot2 the Battery. Each item leaves the bar as it is placed, and
	/// filling both clears Train.
	/// </summary>
	[Fact]
	public void ItemSlotsOpenWithTheirItems () {
		Restart("Trump_isCleared");
		var screen = Play("tap Floor", "tap Desk", "tap Train", "tap Handle", "tap Slot1", "tap Battery", "tap Slot2");
		Assert.Contains("Slot1 [Handle]\n    Slot2 [Battery]\n  lampOK", screen);
		Assert.Contains("Items: ; selected: \n", screen);
		Assert.Equal(1, Settings.data["Train_isCleared"]);
	}

	/// <summary>
	/// Spade, Heart, Spade, Club shows NG, yet one more Heart opens the panel. So the check looks
	/// at the latest presses rather than needing a fresh start.
	/// </summary>
	[Fact]
	public void SequenceOpensWhenItsLastPressesAreRightAfterWrongOnes () {
		Assert.Contains("lampNG", Play("tap Cards", "tap Spade", "tap Heart", "tap Spade", "tap Club"));
		Assert.Equal(0, Settings.data["Trump_isCleared"]);
		Assert.Contains("lampOK", Play("tap Heart"));
		Assert.Equal(1, Settings.data["Trump_isCleared"]);
	}

	/// <summary>
	/// The timer reads 20 after a 10 s wait. Cutting Red and Yellow with the Nipper holds it at 20
	/// through 30 more seconds, with no explosion and bombNum still 0.
	/// </summary>
	[Fact]
	public void BombClockRunsAndStopsWhenTheRightWiresAreCut () {
		Restart("Safe_isCleared");
		Assert.Contains("Timer \"20\"", Play("tap Shelf", "tap Detail", "tap Box", "wait 10"));
		var screen = Play("tap Nipper", "tap Red", "tap Yellow", "wait 30");
		Assert.Contains("Timer \"20\"", screen);
		Assert.Contains("Red\n      Cut\n    Blue\n    Yellow\n      Cut\n  lampOK", screen);
		Assert.DoesNotContain("Explosion", screen);
		Assert.Equal(0, Settings.bombNum);
	}

	/// <summary>
	/// OnApplicationPause logs only when its argument is false, that is, when the app resumes.
	/// </summary>
	[Fact]
	public void BoolPrefsAndTheAdsResumeLog () {
		PlayerPrefsEX.SetBool("flag", true);
		Assert.True(PlayerPrefsEX.GetBool("flag", false));
		Assert.False(PlayerPrefsEX.GetBool("other", false));
		var ad = new GameObject("Ad");
		ad.AddComponent<AdInterstitial>();
		Assert.Equal("", Output(() => ad.SendMessage("OnApplicationPause", true)));
		Assert.Equal("OnApplicationPause!\n", Output(() => ad.SendMessage("OnApplicationPause", false)));
	}
}
