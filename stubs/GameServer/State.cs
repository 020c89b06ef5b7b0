// A small stand-in for the game's server, which is not part of the game's code and is not rebuilt.
// This file: the fixed tables (read from the game's own src/Resources/GameData.xml, plus the shop,
// wheel and friend tables that only the server holds) and the state kept for each player.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;

/// <summary>
/// The game's fixed tables, read once from GameData.xml: GAME rows (level n is row n - 1), ITEM rows
/// (iid n is row n - 1), TBOX rows (box n, after stage n, is row n - 1), BLOCKINFO and DRAGONINFO.
/// </summary>
sealed class Tables
{
	public readonly List<XElement> Games, Items, Boxes;
	public readonly XElement Blocks, Dragons;

	public Tables(string path)
	{
		XElement root = XDocument.Load(path).Root;
		Games = root.Element("GAMEINFO").Elements("GAME").ToList();
		Items = root.Element("ITEMINFO").Elements("ITEM").ToList();
		Boxes = root.Element("TBOXINFO").Elements("TBOX").ToList();
		Blocks = root.Element("BLOCKINFO");
		Dragons = root.Element("DRAGONINFO");
	}

	public static int Int(XElement e, string name)
	{
		int v;
		return e != null && int.TryParse((string)e.Attribute(name), out v) ? v : 0;
	}

	public int Game(int gid, string name) { return gid >= 1 && gid <= Games.Count ? Int(Games[gid - 1], name) : 0; }
	public int Item(int iid, string name) { return iid >= 1 && iid <= Items.Count ? Int(Items[iid - 1], name) : 0; }
	public int Box(int tid, string name) { return tid >= 1 && tid <= Boxes.Count ? Int(Boxes[tid - 1], name) : 0; }

	/// <summary>Star colour of a level as 0-5 for "0101"-"0106", or -1.</summary>
	public int StarType(int gid)
	{
		int code = Game(gid, "star_type");
		return code >= 101 && code <= 106 ? code - 101 : -1;
	}

	/// <summary>
	/// The last level of stage n, the level its key box asks for: stages of 10 levels up to 100,
	/// then 15 each, as GameDataManager.GetCurrStage counts them (stage 47 ends at 655).
	/// </summary>
	public static int LastLevel(int n) { return n <= 10 ? n * 10 : 100 + (n - 10) * 15; }

	// The game's own file, copied next to the stand-in when it is built (GameServer.csproj).
	public static string Find()
	{
		string path = Path.Combine(AppContext.BaseDirectory, "Resources", "GameData.xml");
		return File.Exists(path) ? path : null;
	}
}

/// <summary>A person the stand-in knows: the two friends who play and the two who could be invited.</summary>
sealed class Person
{
	public string Uid, FName, Name;
	public int Level, StarsEach;

	public Person(string uid, string fname, int level, int stars)
	{
		Uid = uid; FName = fname; Name = fname + " Stand-in"; Level = level; StarsEach = stars;
	}

	// Scores in the range a cleared level gives (some 50,000 to 250,000), so a player can pass a friend.
	public int Score(int gid) { return 50000 + (gid * 137 + int.Parse(Uid.Substring(12)) * 59) % 4000 * 50; }
}

/// <summary>A wheel slot of the daily spin, in the order the game's logged-in wheel numbers them.</summary>
sealed class Prize
{
	public string Type;
	public int Index, Amount, Weight;

	public Prize(string type, int index, int amount, int weight) { Type = type; Index = index; Amount = amount; Weight = weight; }
}

sealed class Msg
{
	public string Kind, Uid;
	public int Box;
}

/// <summary>Everything the stand-in keeps of one player, keyed by access_token.</summary>
sealed class Player
{
	public string Uid;
	public int Level = 1, Coin = 5000, Credit = 10, MaxLife = 5;	// a new guest's LocalData.SetDataInit
	public int[] Items;
	public bool[] Opened;
	public List<string>[] Keys;
	public DateTime[] KeyClock;		// when the waiting box's free-key clock last started
	public Dictionary<int, int> Score = new Dictionary<int, int>(), Stars = new Dictionary<int, int>(), Tries = new Dictionary<int, int>();
	public Dictionary<int, string> When = new Dictionary<int, string>();
	public Dictionary<string, DateTime> CoinAt = new Dictionary<string, DateTime>(), HeartAt = new Dictionary<string, DateTime>();
	public DateTime FreeSpinAt, GoldHeartEnd;
	public bool Unlimited, MaxLifeUp, NewYearTaken;
	public string Session = string.Empty;
	public List<Msg> Msgs = new List<Msg>();

	public Player(string uid, Tables t)
	{
		Uid = uid;
		Items = new int[t.Items.Count];
		Opened = new bool[t.Boxes.Count];
		KeyClock = new DateTime[t.Boxes.Count];
		Keys = new List<string>[t.Boxes.Count];
		for (int i = 0; i < Keys.Length; i++)
		{
			Keys[i] = new List<string>();
		}
		Msgs.Add(new Msg { Kind = "REQ", Uid = Data.Friends[0].Uid });
		Msgs.Add(new Msg { Kind = "RES", Uid = Data.Friends[1].Uid });
		Msgs.Add(new Msg { Kind = "NOR", Uid = Data.Friends[1].Uid });
		Msgs.Add(new Msg { Kind = "KEY", Uid = Data.Friends[0].Uid, Box = 1 });
	}

	public bool FreeSpin { get { return FreeSpinAt == default(DateTime) || (DateTime.Now - FreeSpinAt).TotalSeconds >= Data.Opt("DAILY_SPIN_TIME"); } }
	public int GoldHeartLeft { get { return Math.Max(0, (int)(GoldHeartEnd - DateTime.Now).TotalSeconds); } }

	public int StarsOf(int type, Tables t)
	{
		int n = 0;
		foreach (KeyValuePair<int, int> kv in Stars)
		{
			if (type < 0 || t.StarType(kv.Key) == type)
			{
				n += kv.Value;
			}
		}
		return n;
	}

	/// <summary>The key box the player stands at (row index), one whose stage is done and which is shut, or -1.</summary>
	public int WaitingBox()
	{
		for (int i = 0; i < Opened.Length; i++)
		{
			if (!Opened[i] && Tables.LastLevel(i + 1) == Level - 1)
			{
				return i;
			}
		}
		return -1;
	}

	/// <summary>
	/// The game keeps the free key's countdown in its own time and checks again when it ends, so the
	/// first check starts the waiting box's clock and each later one gives a key ("-1", no friend).
	/// </summary>
	public void GrantFreeKeys(Tables t)
	{
		int i = WaitingBox();
		if (i < 0)
		{
			return;
		}
		if (KeyClock[i] != default(DateTime) && Keys[i].Count < t.Box(i + 1, "key_requirement"))
		{
			Keys[i].Add("-1");
		}
		KeyClock[i] = DateTime.Now;
	}

	/// <summary>Seconds until the next free key of box row i: the full wait for a box that is not waiting.</summary>
	public int KeyWait(int i, Tables t)
	{
		int wait = t.Box(i + 1, "key_waiting_time");
		if (i != WaitingBox() || KeyClock[i] == default(DateTime))
		{
			return wait;
		}
		return Keys[i].Count >= t.Box(i + 1, "key_requirement") ? 0 : Math.Max(0, wait - (int)(DateTime.Now - KeyClock[i]).TotalSeconds);
	}
}

/// <summary>What only the server holds: prices the popups show, the wheels, the friends and the options.</summary>
static class Data
{
	public static readonly Person[] Friends = { new Person("100000000000101", "Alice", 11, 3), new Person("100000000000102", "Bob", 31, 2) };
	public static readonly Person[] Invites = { new Person("100000000000201", "Cara", 0, 0), new Person("100000000000202", "Dan", 0, 0) };

	// exchange_credit "coin": package -> jewels, coins (PopupManager.Shops BuyCoin_1000/8000/66500)
	public static readonly Dictionary<string, int[]> CoinPacks = new Dictionary<string, int[]> { { "1", new[] { 9, 1000 } }, { "2", new[] { 59, 8000 } }, { "3", new[] { 399, 66500 } } };
	// exchange_credit "life": package -> jewels (PopupManager.Shops/KeyBox Buy_Life_1, _3, _FullUp, _Max_3, _1DayLimit, _Unlimit)
	public static readonly Dictionary<string, int> LifePacks = new Dictionary<string, int> { { "1", 2 }, { "2", 5 }, { "3", 8 }, { "4", 59 }, { "5", 99 }, { "6", 499 } };
	// exchange_credit "onetimeitem": 5 more moves for 8 jewels (PopupManager.DragonsAndResults Failed_MoveBuy_Btn)
	public static readonly Dictionary<string, int> OneTime = new Dictionary<string, int> { { "7", 8 } };
	// buy_jewel cid -> jewels bought (InAppManager credit_52 ... credit_1450)
	public static readonly Dictionary<string, int> JewelPacks = new Dictionary<string, int> { { "1", 52 }, { "2", 110 }, { "3", 235 }, { "4", 360 }, { "5", 625 }, { "6", 1450 } };
	// The ITEM rows (iid) of the play popup's boosters 1-3, charged at game start, and of the spoon
	// pack that buy_coin_item "2" sells (GameData.xml ITEM descriptions "booster 1" ... "booster 4").
	public static readonly int[] StartItems = { 8, 9, 11 };
	public static readonly Dictionary<string, int> CoinItems = new Dictionary<string, int> { { "2", 10 } };

	// Wheels in the logged-in numbering (PopupManager.OptionsAndRoulette EndRoulette/SpinUpdate), weights out of 10000.
	public static readonly Prize[] FreeWheel =
	{
		new Prize("coin", 0, 100, 1950), new Prize("life", 0, 1, 2500), new Prize("coin", 0, 200, 2000), new Prize("coin", 0, 300, 1250),
		new Prize("item", 2, 1, 1250), new Prize("life", 0, 2, 1000), new Prize("jewel", 0, 5, 49), new Prize("life", 0, 3, 1),
	};
	public static readonly Prize[] PaidWheel =
	{
		new Prize("item", 1, 1, 3850), new Prize("life", 0, 1, 3800), new Prize("coin", 0, 200, 1200), new Prize("life", 0, 2, 500),
		new Prize("item", 2, 2, 500), new Prize("coin", 0, 1000, 100), new Prize("item", 3, 3, 49), new Prize("jewel", 0, 100, 1),
	};

	// OPTIONINFO; the game reads entry 12 as the friend coin wait (GetOptionCoinRefreshTime).
	public static readonly string[][] Options =
	{
		new[] { "MOBILE_VERSION", "148" }, new[] { "MAX_LEVEL_MOBILE", "655" }, new[] { "START_COIN", "5000" },
		new[] { "START_CREDIT", "10" }, new[] { "START_LIFE", "5" }, new[] { "LIFE_REFILL_TIME", "900" },
		new[] { "DAILY_SPIN_TIME", "82800" }, new[] { "PAID_SPIN_PRICE", "2" }, new[] { "GIFT_LIFE", "1" },
		new[] { "GIFT_COIN", "100" }, new[] { "FRIEND_BONUS_COIN", "100" }, new[] { "HEART_SEND_TIME", "86400" },
		new[] { "FRIEND_BONUS_TIME", "3600" },
	};

	public static int Opt(string id) { return int.Parse(Options.First(o => o[0] == id)[1]); }

	public static Person Who(string uid) { return Friends.Concat(Invites).FirstOrDefault(p => p.Uid == uid); }
}
