// One room, built in code as its scene would be, with the fields that the inspector would set.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Reflection;
using System.Text;
using UnityEngine;

/// <summary>
/// Each tap moves the game clock on by this much, so a running bomb timer loses a quarter second
/// per tap.
/// </summary>
public static class Room
{
	const float tapSeconds = 0.25f;	// the time that passes with a tap
	public static GameObject frames, bar;

	static GameObject Obj (string name, GameObject parent, bool active = true) {
		var g = new GameObject(name);
		if (parent) g.transform.parent = parent.transform;
		// A root starts inactive, so components added to it get no Awake or OnEnable before Set
		// fills their fields. A child made with active false stays hidden even after its root
		// turns on.
		g.SetActive(active && parent);	// a root waits until the room is loaded
		return g;
	}

	static T Add<T> (GameObject g) where T : Component { return g.AddComponent<T>(); }

	// The inspector: sets a serialized field, public or not.
	public static T Set<T> (this T c, string field, object value) where T : Component {
		// This lookup doesn't find a private field declared on a base class. A name with no match
		// makes GetField return null, and SetValue then throws.
		c.GetType().GetField(field, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic).SetValue(c, value);
		return c;
	}

	static T Lamps<T> (this T panel, GameObject frame) where T : Component {
		return panel.Set("lampOK", Obj("lampOK", frame)).Set("lampNG", Obj("lampNG", frame));
	}

	static Sprite Art (string name) { return new Sprite { name = name }; }
	static clsRequirement[] Needs (string key) { return new[] { new clsRequirement { key = key, v = 1 } }; }

	// Loads the room, as opening its scene would.
	public static void Start () {
		// Reset comes first, so objects from an earlier Start are destroyed and the clock starts
		// again at zero.
		Engine.Reset();
		var settings = Obj("Settings", null);
		Add<Settings>(settings);
		var sound = Obj("SoundManager", null);
		Add<SoundManager>(sound);
		AudioSource Sound (string name) { return Add<AudioSource>(Obj(name, sound)); }
		Sound("BGM");
		Sound("Get");
		AudioSource ok = Sound("OK"), ng = Sound("NG"), boom = Sound("Bomb");
		var sns = Obj("SNSManager", null);
		Add<SNSManager>(sns);
		var singleton = Obj("Singleton", null);
		Add<Singleton>(singleton);

		bar = Obj("ItemManager", null);
		Add<ItemManager>(bar);
		var items = new[] { "Nipper", "Handle", "Battery" };
		foreach (var item in items) Obj(item, bar);
		var detail = Obj("Detail", bar);
		foreach (var item in items) Obj(item, detail);
		// Looks only at the bar's direct children, so a name gives the bar's item, not its copy
		// under Detail.
		GameObject Item (string name) { return bar.transform.FindChild(name).gameObject; }

		frames = Obj("FrameManager", null);
		Add<FrameManager>(frames);
		GameObject room = Obj("Room", frames), ed = Obj("ed", frames);
		// Every view starts inactive, so no view is on screen until something activates one.
		GameObject n = Obj("N", room, false), doorView = Obj("DoorView", room, false), safeView = Obj("SafeView", room, false),
			safeInside = Obj("SafeInside", room, false), trainView = Obj("TrainView", room, false), trumpView = Obj("TrumpView", room, false),
			boxLocked = Obj("BoxLocked", room, false), bombView = Obj("BombView", room, false), ending = Obj("Ending", ed, false);

		// N: the items, the way to each lock and the door
		foreach (var (place, item) in new[] { ("Shelf", "Nipper"), ("Floor", "Handle") }) {
			var p = Obj(place, n);
			Obj(item, p);
			// The tapped place holds a child named after its item and points at the bar's item of
			// that name.
			Add<GetItem>(p).Set("_item", Item(item));
		}
		var desk = Obj("Desk", n);
		Add<GetItemReq>(desk).Set("requirement", Needs("Trump_isCleared")).Set("_item", Item("Battery")).Set("sp", Obj("Battery", desk));
		Add<FrameMover>(Obj("Cards", n)).Set("nextFrame", trumpView);
		Add<FrameMover>(Obj("Train", n)).Set("nextFrame", trainView);
		Add<FrameMover>(Obj("Safe", n)).Set("nextFrame", safeView);
		Add<FrameMoverReq>(Obj("Box", n)).Set("requirement", Needs("Safe_isCleared")).Set("nextFrame_NC", boxLocked).Set("nextFrame", bombView);
		// DoorPanel1 is the same _name as the door's number panel below.
		Add<Door>(Obj("Door", n)).Set("_name", "DoorPanel1").Set("targetObject_NotCleared", doorView).Set("targetObject_Cleared", ending);

		// Sequence: Heart, Spade, Club, Heart
		var seqPanel = Obj("Panel", trumpView);
		// The index order is Spade 0, Heart 1, Club 2, so ans {1, 0, 2, 1} reads Heart, Spade,
		// Club, Heart.
		var suits = new[] { "Spade", "Heart", "Club" }.Select(name => {
			var b = Obj(name, seqPanel);
			Add<SpriteRenderer>(b);
			Add<InputPanelSeqButton>(b).Set("spriteON", Art("Pressed"));
			return new ButtonSeqData { button = b };
		}).ToArray();
		Add<InputPanelSeq>(seqPanel).Set("_name", "Trump").Set("buttons", suits).Set("ans", new[] { 1, 0, 2, 1 }).Set("soundOK", ok).Lamps(trumpView);

		// Item slots: the handle, then the battery
		var itemPanel = Obj("Panel", trainView);
		// Index 0 has no sprite. Slot1's ans 1 names the Handle sprite, and Slot2's ans 2 names
		// the Battery.
		Add<ButtonSprites>(itemPanel).sprites = new[] { null, Art("Handle"), Art("Battery") };
		var slots = new[] { "Slot1", "Slot2" }.Select((name, i) => {
			var s = Obj(name, itemPanel);
			Add<SpriteRenderer>(s);
			Add<InputPanelItemButton>(s)._sprites = itemPanel;
			return new ButtonDataItem { button = s, ans = i + 1 };
		}).ToArray();
		Add<InputPanelItem>(itemPanel).Set("_name", "Train").Set("buttons", slots).Set("_items", new[] { Item("Handle"), Item("Battery") })
			.Set("soundOK", ok).Lamps(trainView);

		// Picture dials: Moon, Star, once the train runs; opens to the note behind
		var imagePanel = Obj("Panel", safeView);
		Add<ButtonSprites>(imagePanel).sprites = new[] { Art("Sun"), Art("Moon"), Art("Star") };
		// With Sun 0, Moon 1 and Star 2, ans i + 1 makes Dial1 expect Moon and Dial2 expect Star.
		var dials = new[] { "Dial1", "Dial2" }.Select((name, i) => {
			var d = Obj(name, imagePanel);
			Add<SpriteRenderer>(d);
			Add<InputPanelImageButton>(d)._sprites = imagePanel;
			Add<ButtonUpDown>(Obj("up", d));
			Add<ButtonUpDown>(Obj("down", d));
			return new ButtonData { button = d, ans = i + 1 };
		}).ToArray();
		var okButton = Obj("Ok", imagePanel);
		Add<SpriteRenderer>(okButton);
		Add<ButtonOk>(okButton).Set("spriteON", Art("OkPressed"));
		Add<ButtonOpen>(Obj("Open", imagePanel));
		// Its preRequestment is Train_isCleared at 1. Its nextFrame is SafeInside, whose note
		// shows 3142, the door panel's ans.
		Add<InputPanelImage>(imagePanel).Set("_name", "Safe").Set("okButton", true).Set("buttonOk", okButton).Set("buttons", dials)
			.Set("OpenAfterClear", true).Set("nextFrame", safeInside).Set("soundOK", ok).Set("soundNG", ng)
			.Set("preRequestment", Needs("Train_isCleared")).Lamps(safeView);
		Add<TextMesh>(Obj("Note", safeInside)).text = "3142";

		// Bomb: cut the red and the yellow wire with the nipper
		var timer = Obj("Timer", bombView);
		Add<TextMesh>(timer).text = "30";
		// The text starts at 30 to match time. BombTimer starts paused, so nothing counts down
		// until its StartTimer is called.
		Add<BombTimer>(timer).Set("time", 30f).Set("text", timer.GetComponent(typeof(TextMesh))).Set("soundBomb", boom)
			.Set("objExplosion", Obj("Explosion", bombView, false));
		var bombPanel = Obj("Panel", bombView);
		// Red and Yellow, the wires to cut, have ans 1; Blue has 0.
		var wires = new[] { ("Red", 1), ("Blue", 0), ("Yellow", 1) }.Select(w => {
			var wire = Obj(w.Item1, bombPanel);
			Add<InputPanelBombButton>(wire).Set("sr", Obj("Cut", wire));
			return new ButtonDataBomb { button = wire, ans = w.Item2 };
		}).ToArray();
		Add<InputPanelBomb>(bombPanel).Set("_name", "Bomb").Set("buttons", wires).Set("objBomb", timer).Set("soundOK", ok).Lamps(bombView);

		// Number lock of the door: 3142
		var numPanel = Obj("Panel", doorView);
		var digits = new[] { "Digit1", "Digit2", "Digit3", "Digit4" }.Select(name => Add<TextMesh>(Obj(name, numPanel))).ToArray();
		// Eleven buttons, the ten digits and ok, each carry their label as v.
		foreach (var v in "0 1 2 3 4 5 6 7 8 9 ok".Split(' ')) Add<InputPanelNumButton>(Obj(v, numPanel)).Set("v", v);
		Add<InputPanelNum>(numPanel).Set("_name", "DoorPanel1").Set("ans", "3142").Set("_text", digits).Set("soundOK", ok).Set("soundNG", ng).Lamps(doorView);

		Add<TextMesh>(Obj("Escaped", ending)).text = "You escaped!";
		// Every view except N gets a Back child that leads to N.
		foreach (var f in new[] { doorView, safeView, safeInside, trainView, trumpView, boxLocked, bombView, ending })
			Add<FrameMover>(Obj("Back", f)).Set("nextFrame", n);

		// Activating the roots in this order also runs their Awake calls in this order, after
		// every field is set; inactive views stay asleep.
		foreach (var root in new[] { settings, sound, sns, singleton, bar, frames }) root.SetActive(true);
		// A zero-second frame runs the pending Start calls without moving the clock, so the first
		// Screen shows the started room.
		Engine.Advance(0);
	}

	// tap PATH, or wait SECONDS
	public static void Command (string line) {
		var words = line.Split(' ', 2, StringSplitOptions.RemoveEmptyEntries);
		if (words.Length == 2 && words[0] == "tap") {
			// Searches active objects depth first, under FrameManager and then the bar, for a path
			// ending in the given one at a name boundary: "N/Door" matches
			// "/FrameManager/Room/N/Door", and "Door" can't match "BigDoor". With no match, the
			// default tuple leaves target null.
			var target = Below(frames, frames.name, 0).Concat(Below(bar, bar.name, 0)).FirstOrDefault(o => ("/" + o.path).EndsWith("/" + words[1])).g;
			if (!target) {
				Console.WriteLine("Nothing to tap at " + words[1]);
				return;
			}
			// OnMouseUp reaches every MonoBehaviour on the target, and then a tap's worth of time
			// passes.
			target.SendMessage("OnMouseUp");
			Engine.Advance(tapSeconds);
		} else if (words.Length == 2 && words[0] == "wait" && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out var seconds)) {
			Engine.Advance(seconds);
		} else {
			Console.WriteLine("Commands: tap PATH, wait SECONDS, quit");
		}
	}

	// The shown frame, what is active in it, and the item bar.
	public static string Screen () {
		var s = new StringBuilder();
		// Depth 1 under FrameManager is an active view inside Room or ed; Room and ed themselves
		// are at depth 0.
		foreach (var frame in Below(frames, "", 0).Where(o => o.depth == 1)) {
			s.AppendLine("== " + frame.g.name);
			foreach (var o in Below(frame.g, "", 1)) {
				var text = (TextMesh)o.g.GetComponent(typeof(TextMesh));
				var sr = (SpriteRenderer)o.g.GetComponent(typeof(SpriteRenderer));
				// Indents two spaces per depth. A TextMesh shows its text in quotes; otherwise a
				// SpriteRenderer with a sprite shows the sprite's name in brackets.
				s.AppendLine(new string(' ', 2 * o.depth) + o.g.name + (text ? " \"" + text.text + "\"" : sr && sr.sprite ? " [" + sr.sprite.name + "]" : ""));
			}
		}
		// Lists only active items at depth 0, so hidden items stay out; Detail is skipped by name.
		var items = Below(bar, "", 0).Where(o => o.depth == 0 && o.g.name != "Detail").Select(o => o.g.name);
		s.AppendLine("Items: " + string.Join(", ", items) + "; selected: " + ItemManager.GetSelectItemName());
		// In this room, depth 1 under the bar is reached only through an active Detail, so
		// close-ups appear only while it is open.
		foreach (var o in Below(bar, "", 0).Where(o => o.depth == 1)) s.AppendLine("Close-up: " + o.g.name);
		return s.ToString();
	}

	// The active objects below g, with their paths and depths.
	static IEnumerable<(GameObject g, string path, int depth)> Below (GameObject g, string path, int depth) {
		for (int i = 0; i < g.transform.childCount; i++) {
			var c = g.transform.GetChild(i).gameObject;
			if (!c.activeSelf) continue;
			yield return (c, path + "/" + c.name, depth);
			foreach (var o in Below(c, path + "/" + c.name, depth + 1)) yield return o;
		}
	}
}
