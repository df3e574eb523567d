/*
 * Holds game progress as named integers in a static sorted dictionary and persists it through
 * PlayerPrefs, along with language-dependent URLs. Awake keeps one persistent object and runs
 * SetURL, Init and Load in that order. Init builds every key with its starting value, and Load
 * then replaces each one with its stored value when one exists. Other scripts read and write data
 * directly and call Save to write it back; Delete wipes PlayerPrefs but keeps the cleared flag.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class Settings : MonoBehaviour
{
	[NonSerialized] public static GameObject instance;

	[NonSerialized] public static string appID = "escape01";
	string homeURL_ja = "http://escape-games.example/i/";
	string homeURL_en = "http://escape-games.example/ien/";
	[NonSerialized] public static string homeURL;
	[NonSerialized] public static string appsURL_ja = "https://play.google.com/store/apps/developer?id=ExampleDeveloper";
	[NonSerialized] public static string appsURL_en = "https://play.google.com/store/apps/developer?id=ExampleDeveloper";
	[NonSerialized] public static string appsURL;
	string pcURL_ja = "http://escape-games.example/index.html";
	string pcURL_en = "http://escape-games.example/index_en.html";
	[NonSerialized] public static string pcURL;
	[NonSerialized] public static string wwlURL = "http://wwl.example/";
	[NonSerialized] public static string twitterURL = "https://twitter.com/example_user";
	[NonSerialized] public static string facebookURL = "https://ja-jp.facebook.com/pages/ExampleStudio/000000000000000";

	/// <summary>
	/// Keys follow patterns such as isv&lt;Item&gt;, &lt;Puzzle&gt;_Num&lt;i&gt; and
	/// &lt;Puzzle&gt;_isCleared. Only keys created by Init exist, so indexing any other name
	/// throws.
	/// </summary>
	[NonSerialized] public static SortedDictionary<string, int> data;
	[NonSerialized] static SortedDictionary<string, int> data_Default;
	[NonSerialized] public static bool isSaved, isCleared;

	[NonSerialized] public static int bombNum;


	public void Awake() {
		if (instance == null) {
			instance = gameObject;
			DontDestroyOnLoad(gameObject);

			Debug.Log("Settings Awake.");
			SetURL();
			Init();
			Load();
		} else {
			Destroy(gameObject);
		}
	}


	public void SetURL() {
		homeURL = homeURL_en;
		pcURL = pcURL_en;
		appsURL = appsURL_en;
		if (Application.systemLanguage == SystemLanguage.Japanese) { 
			homeURL = homeURL_ja;
			pcURL = pcURL_ja;
			appsURL = appsURL_ja;
		}
	}


	/// <summary>
	/// Each key may be added only once; SortedDictionary.Add throws on a duplicate, so a new key
	/// must not repeat an existing name or a generated Num&lt;i&gt; name.
	/// </summary>
	public static void Init() {
		data = new SortedDictionary<string, int>();
		InitSub("isvPanel1"				, 1);
		InitSub("isvPanel2"				, 1);
		InitSub("isvPanel3"				, 1);
		InitSub("isvPanel4"				, 1);
		InitSub("isvMetalPanel1"		, 1);
		InitSub("isvMetalPanel2"		, 1);
		InitSub("isvMetalPanel3"		, 1);
		InitSub("isvKeyChestDrawer1"	, 1);
		InitSub("isvKeyChestDrawer2"	, 1);
		InitSub("isvKeyChestDrawer3"	, 1);
		InitSub("isvKeySmallDoor"		, 1);
		InitSub("isvKeyLowTable"		, 1);
		InitSub("isvKeyDoor"			, 1);

		// Iron
		InitSub("MetalBox_Num"			, 0 , 4);
		InitSub("MetalBox_isCleared"	, 0);
		// SofaWoodBox1
		InitSub("SofaWoodBox1_Num"		, 0 , 5);
		InitSub("SofaWoodBox1_isCleared"	, 0);
		// SofaWoodBox2
		InitSub("SofaWoodBox2_Num"		, 0 , 5);
		// These overwrite the 0 values InitSub just gave SofaWoodBox2_Num0 to Num4, so that box
		// starts at 2, 3, 2, 3, 2.
		data["SofaWoodBox2_Num0"] = 2;
		data["SofaWoodBox2_Num1"] = 3;
		data["SofaWoodBox2_Num2"] = 2;
		data["SofaWoodBox2_Num3"] = 3;
		data["SofaWoodBox2_Num4"] = 2;
		InitSub("SofaWoodBox2_isCleared"	, 0);

		// LowTable
		InitSub("isvScrewDriver"		, 1);
		InitSub("LowTable_isUnlocked"	, 0);
		InitSub("LowTable_Num"			, 0 , 4);
		InitSub("LowTable_isCleared"	, 0);

		// Saboten
		InitSub("Saboten_isCleared"		, 0);
		InitSub("isvScrewA"				, 1 , 4);


		// Safe
		InitSub("Safe_Num"		, 0 , 4);
		InitSub("Safe_isCleared", 0);

		InitSub("isvHole"		, 0);

		// WoodBox1 & Ball
		InitSub("issIronBall"	, 0);
		InitSub("isvHammer"		, 1);
		InitSub("RedBox_Num"		, 0 , 3);
		InitSub("RedBox_isCleared"	, 0);

		// Earth
		InitSub("isvEarthPiece"		, 1);
		InitSub("ChestDrawer1_isUnlocked"	, 0);
		InitSub("ChestDrawer2_isUnlocked"	, 0);
		InitSub("ChestDrawer3_isUnlocked"	, 0);
		InitSub("SmallDoor_isUnlocked"		, 0);
		InitSub("isvHandle"			, 1);
		InitSub("isvBattery"		, 1);
		InitSub("Earth_Num"			, 0 , 4);
		InitSub("Earth_isCleared"	, 0);

		InitSub("issEarthPiece"		, 0);
		InitSub("isvIronBall"		, 1);

		InitSub("issHandle"			, 0);
		InitSub("issBattery"		, 0);

		// BodyType Train
		InitSub("TrainSwitch_isPushed"	, 0);
		InitSub("Train_isCleared"	, 0);
		InitSub("Train_Num"			, 0 , 3);

		// ColorPanel
		InitSub("Trump_isCleared"	, 0);
		InitSub("Trump_Num"			, 0 , 4);

		// Chest else
		InitSub("TreasureBox_isCleared"			, 0);
		InitSub("TreasureBox_Num"					, 0 , 4);
		InitSub("Door_isUnlocked"		, 0);
		InitSub("DoorPanel1_Num"			, 0 , 9);
		InitSub("DoorPanel1_isCleared"		, 0);

		InitSub("isvNipper"			, 1);
		InitSub("isvMemo"			, 1);

		InitSub("Bomb_Num"				, 0 , 6);
		InitSub("Bomb_isCleared"		, 0);


		// data_Default refers to the same dictionary object as data, not a copy.
		data_Default = data;
	}

	public static void InitSub(string key, int v) {
		data.Add(key, v);
	}
	/// <summary>
	/// Adds count keys with the index appended: ("MetalBox_Num", 0, 4) gives MetalBox_Num0 through
	/// MetalBox_Num3, all set to 0.
	/// </summary>
	public static void InitSub(string key, int v, int count) {
		for(int i=0;i<count;i++) data.Add(key+i, v);
	}


	/// <summary>
	/// Relies on Init having filled data. Each key falls back to its value in data_Default, which
	/// right after Init is its starting value.
	/// </summary>
	public static void Load() {
		Debug.Log("Settings Load.");

		isSaved			= GetBool("isSaved", false);
		isCleared		= GetBool("isCleared", false);

		bombNum = PlayerPrefs.GetInt("bombNum", 0);

		// Item&Panel
		var keys = GetKeys();
		for(int i=0;i<keys.Length;i++) data[keys[i]] = PlayerPrefs.GetInt(keys[i], data_Default[keys[i]]);
	}


	/// <summary>
	/// Copies the keys into an array in the dictionary's sorted order, so Load and Save walk a
	/// snapshot of the keys.
	/// </summary>
	public static string[] GetKeys() {
		int d = 0;
		string[] str = new string[data.Count];
		foreach (string val in data.Keys) {
			str[d] = val;
			d++;
		}
		return str;
	}


	/// <summary>
	/// Sets isSaved before writing it, so a later Load sees a saved game. The Bomb_Num0 to
	/// Bomb_Num5 and Bomb_isCleared keys are skipped, so after a restart those start from their
	/// Init values.
	/// </summary>
	public static void Save() {
		Debug.Log("Settings Save.");

		isSaved = true;
		SetBool("isSaved", isSaved);
		SetBool("isCleared", isCleared);

		PlayerPrefs.SetInt("bombNum", bombNum);

		// Item&Panel
		var keys = GetKeys();
		for(int i=0;i<keys.Length;i++)
			if (keys[i]!="Bomb_Num0" && keys[i]!="Bomb_Num1" && keys[i]!="Bomb_Num2" && keys[i]!="Bomb_Num3" && keys[i]!="Bomb_Num4" && keys[i]!="Bomb_Num5" && keys[i]!="Bomb_isCleared")
				PlayerPrefs.SetInt(keys[i], data[keys[i]]);

		ItemManager.SaveData();
	}


	/// <summary>
	/// DeleteAll removes every stored key, including isSaved and bombNum. isCleared is then written
	/// back so the cleared flag outlives the reset, and the in-memory data is left as it is.
	/// </summary>
	public static void Delete() {
		Debug.Log("Settings Del.");

		PlayerPrefs.DeleteAll();
		SetBool("isCleared", isCleared);
	}


	public static bool GetBool(string nm, bool defaultValue) {
		return ToBoolean( PlayerPrefs.GetInt(nm, ToInt(defaultValue)) );
	}


	public static void SetBool(string nm, bool v) {
		PlayerPrefs.SetInt(nm, ToInt(v));
	}


	public static int ToInt(bool v) { return v ? 1 : 0;}
	public static bool ToBoolean(int v) { return v == 1;}


}
