// A small stand-in for the game's server, which is not part of the game's code and is not rebuilt.
// It answers every POST /pigdragon/<script>.php that src/NetworkManager.cs sends, on loopback only,
// keeping each player (keyed by access_token) in memory for its run, and prints one line a request.
// Start: dotnet run --project stubs/GameServer -- 8090 [--version N]; run the host with
// GAME_SERVER=http://127.0.0.1:8090. Picture requests (GET /img/...) answer 404.
using System;
using System.Collections.Generic;
using System.Collections.Specialized;
using System.IO;
using System.Linq;
using System.Net;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Xml.Linq;

static class Program
{
	static Tables T;
	static string s_Version;		// null: the server's version is the client's
	static string s_Host;			// the authority of the request being answered, for picture links
	static readonly Dictionary<string, Player> s_Players = new Dictionary<string, Player>();
	static readonly Random s_Random = new Random();

	static int Main(string[] args)
	{
		int port = 8090;
		for (int i = 0; i < args.Length; i++)
		{
			if (args[i] == "--version" && i + 1 < args.Length)
			{
				s_Version = args[++i];
				Data.Options[0][1] = s_Version;
			}
			else if (!int.TryParse(args[i], out port))
			{
				Console.Error.WriteLine("usage: GameServer PORT [--version N]");
				return 2;
			}
		}
		string path = Tables.Find();
		if (path == null)
		{
			Console.Error.WriteLine("game server stand-in: Resources/GameData.xml not found next to it");
			return 1;
		}
		T = new Tables(path);
		HttpListener listener = new HttpListener();
		listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
		listener.Start();
		Log("game server stand-in listening on http://127.0.0.1:" + port + "/ (" + T.Games.Count + " levels, " + T.Items.Count + " items, " + T.Boxes.Count + " key boxes from " + path + ")");
		while (true)
		{
			Serve(listener.GetContext());
		}
	}

	static void Log(string line)
	{
		Console.WriteLine(line);
		Console.Out.Flush();
	}

	static void Serve(HttpListenerContext ctx)
	{
		int status = 404;
		string body = string.Empty;
		string path = ctx.Request.Url.AbsolutePath;
		try
		{
			Match m = Regex.Match(path, @"^/pigdragon/(\w+)\.php$");
			if (ctx.Request.HttpMethod == "POST" && m.Success)
			{
				string text;
				using (StreamReader r = new StreamReader(ctx.Request.InputStream, Encoding.UTF8))
				{
					text = r.ReadToEnd();
				}
				s_Host = ctx.Request.Url.Authority;
				XElement root = Answer(m.Groups[1].Value, HttpUtility.ParseQueryString(text));
				body = "<?xml version=\"1.0\" encoding=\"utf-8\"?>" + root.ToString(SaveOptions.DisableFormatting);
				status = 200;
			}
			else
			{
				Log(ctx.Request.HttpMethod + " " + path + " -> 404");
			}
		}
		catch (Exception e)
		{
			status = 500;
			Log(path + " -> 500 " + e);
		}
		byte[] bytes = new UTF8Encoding(false).GetBytes(body);
		ctx.Response.StatusCode = status;
		ctx.Response.ContentType = "text/xml; charset=utf-8";
		ctx.Response.ContentLength64 = bytes.Length;
		ctx.Response.OutputStream.Write(bytes, 0, bytes.Length);
		ctx.Response.Close();
	}

	static XElement Answer(string script, NameValueCollection f)
	{
		string token = f["access_token"] ?? string.Empty;
		Player p = null;
		if (script != "m_xml_version" && script != "m_xml_buy_jewel_nf" && (token.Length > 0 || script != "m_xml_buy_jewel"))
		{
			if (!s_Players.TryGetValue(token, out p))
			{
				p = new Player((100000000000001L + s_Players.Count).ToString(), T);
				s_Players[token] = p;
				Log("new player uid " + p.Uid + " for access_token " + token);
			}
		}
		string head = script + (p == null ? string.Empty : " [" + p.Uid + "]");
		switch (script)
		{
			case "m_xml_version": return Version(head, f);
			case "m_xml_gameinfo": return GameInfo(head, p, f);
			case "m_xml_game_start": return GameStart(head, p, f);
			case "m_xml_game_end": return GameEnd(head, p, f);
			case "m_xml_exchange_credit": return Exchange(head, p, f);
			case "m_xml_buy_coin_item": return BuyCoinItem(head, p, f);
			case "m_xml_use_item": return UseItem(head, p, f);
			case "m_xml_open_tbox": return OpenBox(head, p, f);
			case "m_xml_check_free_key": return FreeKey(head, p);
			case "m_xml_collect_friend_bonus": return FriendBonus(head, p, f);
			case "m_xml_accept_gift": return AcceptGift(head, p, f);
			case "m_xml_daily_bonus": return DailyBonus(head, p, f);
			case "m_xml_receipt_new_year_reward": return NewYear(head, p);
			case "m_xml_buy_jewel":
			case "m_xml_buy_jewel_nf": return BuyJewel(head, p, f);
			case "m_item_send": return ItemSend(head, p, f);
			case "m_key_send": return KeySend(head, p, f);
			case "m_key_request":
			case "m_invite":
			case "m_xml_mc":
			case "m_xml_coupon":
				Log(head + " " + string.Join(" ", f.AllKeys.Where(k => k != "access_token").Select(k => k + "=" + Short(f[k]))) + " -> success");
				return Root(A("result", "success"));
		}
		Log(head + " (a script the stand-in does not know) -> success");
		return Root(A("result", "success"));
	}

	#region Helpers

	static XElement Root(params object[] content) { return new XElement("PIGDRAGON", content); }
	static XAttribute A(string name, object value) { return new XAttribute(name, value); }
	static string Img(string uid) { return "http://" + s_Host + "/img/" + uid + ".jpg"; }
	static string Short(string s) { return s == null ? string.Empty : s.Length > 40 ? s.Substring(0, 40) + "..." : s; }
	static int Int(NameValueCollection f, string name) { int v; return int.TryParse(f[name], out v) ? v : 0; }
	static string Balances(Player p) { return "level " + p.Level + ", coin " + p.Coin + ", jewel " + p.Credit; }

	/// <summary>Uids in a Facebook request result, {"request":"1","to":["a","b"]}.</summary>
	static List<string> Recipients(string json)
	{
		Match m = Regex.Match(json ?? string.Empty, "\"to\"\\s*:\\s*\\[([^\\]]*)\\]");
		return Regex.Matches(m.Groups[1].Value, "\"([^\"]*)\"").Select(x => x.Groups[1].Value).ToList();
	}

	static IEnumerable<XAttribute> StarAttributes(Player p)
	{
		yield return A("star_point", p.StarsOf(-1, T));
		for (int i = 0; i < 6; i++)
		{
			yield return A("star_point_010" + (i + 1), p.StarsOf(i, T));
		}
	}

	/// <summary>The 12 items' counts, in iid order, as the in-game handlers index them.</summary>
	static XElement ItemCounts(Player p)
	{
		return new XElement("ITEMINFO", p.Items.Select((n, i) => new XElement("ITEM", A("iid", i + 1), A("left_count", n))));
	}

	static XElement LifeItems(Player p)
	{
		int[] left = { p.MaxLifeUp ? 1 : 0, p.GoldHeartLeft, p.Unlimited ? 1 : 0 };
		return new XElement("LIFEITEMINFO", left.Select((t, i) => new XElement("LIFEITEM", A("Iid", i + 1), A("left_time", t))));
	}

	/// <summary>
	/// One key box row. Senders: 0 none, 1 a KEYSENDER list when there are keys, 2 always a list.
	/// </summary>
	static XElement Box(Player p, int i, bool open, bool free, int senders)
	{
		List<string> keys = p.Keys[i];
		XElement e = new XElement("TBOX", A("tid", i + 1), A("level_requirement", Tables.LastLevel(i + 1)));
		foreach (string name in new[] { "key_requirement", "key_price", "key_waiting_time" })
		{
			e.Add(A(name, T.Box(i + 1, name)));
		}
		e.Add(A("opened", p.Opened[i] ? "true" : "false"));
		if (open)
		{
			e.Add(A("level_zone", i + 1), A("map_x", 0), A("map_y", 0));
		}
		if (free)
		{
			e.Add(A("free_key_waiting_time", p.KeyWait(i, T)));
		}
		for (int j = 0; j < 3; j++)
		{
			Person who = j < keys.Count ? Data.Who(keys[j]) : null;
			e.Add(A("senduid_" + (j + 1), j < keys.Count ? keys[j] : "-1"));
			if (open)
			{
				e.Add(A("senduid_" + (j + 1) + "_fb_fname", who == null ? string.Empty : who.FName));
			}
			e.Add(A("senduid_" + (j + 1) + "_fb_imgsrc", who == null ? string.Empty : Img(who.Uid)));
		}
		if (senders == 2 || (senders == 1 && keys.Count > 0))
		{
			e.Add(new XElement("KEYSENDER", keys.Select(u => new XElement("SENDER", A("uid", u),
				Data.Who(u) == null ? null : new[] { A("fb_fname", Data.Who(u).FName), A("fb_imgsrc", Img(u)) }))));
		}
		return e;
	}

	static XElement Boxes(Player p, bool open, bool free, int senders)
	{
		return new XElement("TBOXINFO", Enumerable.Range(0, p.Keys.Length).Select(i => Box(p, i, open, free, senders)));
	}

	static XElement Wheel(Prize[] wheel, int pick)
	{
		return new XElement("DAILYBONUSINFO", pick < 0 ? null : A("reward_index", pick + 1),
			wheel.Select((z, k) => new XElement("DAILYBONUSREWARD", A("rid", k + 1), A("r_type", z.Type), A("r_index", z.Index), A("r_amount", z.Amount))));
	}

	/// <summary>RANKINFO of a level: the player's best and the friends who are past it, best score first.</summary>
	static XElement Ranks(Player p, int gid)
	{
		List<string[]> rows = new List<string[]>();
		if (p.Score.ContainsKey(gid))
		{
			rows.Add(new[] { p.Uid, p.Score[gid].ToString(), p.Stars[gid].ToString(), p.Tries[gid].ToString(), p.When[gid] });
		}
		foreach (Person fr in Data.Friends.Where(x => x.Level > gid))
		{
			rows.Add(new[] { fr.Uid, fr.Score(gid).ToString(), fr.StarsEach.ToString(), "1", "2024-01-01 00:00:00" });
		}
		if (rows.Count == 0)
		{
			return null;
		}
		rows = rows.OrderByDescending(r => int.Parse(r[1])).ToList();
		return new XElement("RANKINFO", rows.Select((r, k) => new XElement("RANK", A("hid", gid * 100 + k), A("uid", r[0]), A("gid", gid),
			A("best_score", r[1]), A("wdate", r[4]), A("star_point", r[2]), A("try_count", r[3]), A("rank", k + 1))));
	}

	#endregion

	#region Scripts

	// VERSION_CHECK: XML_Parser.Parse_Version_Check reads version_check, and version when it is not 1.
	static XElement Version(string head, NameValueCollection f)
	{
		string client = f["version"] ?? string.Empty;
		string server = s_Version ?? client;
		Log(head + " device=" + f["device"] + " version=" + client + " -> " + (client == server ? "current" : "out of date, server has " + server));
		return client == server ? Root(A("version_check", 1)) : Root(A("version_check", 0), A("version", server));
	}

	// FIRST_START: the whole document GameDataManager.LoginLoadGameData deserializes (WebView.cs PIGDRAGON).
	static XElement GameInfo(string head, Player p, NameValueCollection f)
	{
		XElement games = new XElement("GAMEINFO");
		for (int i = 0; i < T.Games.Count; i++)
		{
			XElement g = new XElement(T.Games[i]);
			g.Add(Ranks(p, i + 1));
			games.Add(g);
		}
		XElement items = new XElement("ITEMINFO");
		for (int i = 0; i < T.Items.Count; i++)
		{
			XElement e = new XElement(T.Items[i]);
			e.SetAttributeValue("left_count", p.Items[i]);
			items.Add(e);
		}
		string[] kinds = { "REQ", "RES", "NOR", "KEY" };
		XElement messages = new XElement("MESSAGEINFO", kinds.Select(k => new XElement("MESSAGE_" + k, p.Msgs.Where(m => m.Kind == k).Select(m =>
			new XElement("MESSAGE", A("senduid", m.Uid), A("recvuid", p.Uid), A("fb_name", Data.Who(m.Uid).Name), A("fb_fname", Data.Who(m.Uid).FName),
				A("fb_imgsrc", Img(m.Uid)), k == "KEY" ? A("target_box", m.Box) : null)))));
		XElement friends = new XElement("FRIENDSINFO", new XElement("FRIENDS", A("uid", p.Uid), A("game_level", p.Level), A("star_point", p.StarsOf(-1, T)),
			A("fb_fname", "Player"), A("fb_name", "Stand-in Player"), A("fb_imgsrc", Img(p.Uid)), A("sendable", 0), A("waiting", 0)));
		foreach (Person fr in Data.Friends)
		{
			DateTime coin, heart;
			int waiting = p.CoinAt.TryGetValue(fr.Uid, out coin) ? Math.Max(0, Data.Opt("FRIEND_BONUS_TIME") - (int)(DateTime.Now - coin).TotalSeconds) : 0;
			bool sendable = !p.HeartAt.TryGetValue(fr.Uid, out heart) || (DateTime.Now - heart).TotalSeconds >= Data.Opt("HEART_SEND_TIME");
			friends.Add(new XElement("FRIENDS", A("uid", fr.Uid), A("game_level", fr.Level), A("star_point", fr.StarsEach * (fr.Level - 1)),
				A("fb_fname", fr.FName), A("fb_name", fr.Name), A("fb_imgsrc", Img(fr.Uid)), A("sendable", sendable ? 1 : 0), A("waiting", waiting)));
		}
		XElement root = Root(A("uid", p.Uid), A("game_level", p.Level), StarAttributes(p), A("coin", p.Coin), A("credit", p.Credit),
			A("max_life", p.MaxLife), A("fb_name", "Stand-in Player"), A("fb_imgsrc", Img(p.Uid)), A("dailyspin", p.FreeSpin ? 1 : 0),
			Wheel(p.FreeSpin ? Data.FreeWheel : Data.PaidWheel, -1), games, items, LifeItems(p), messages, Boxes(p, false, false, 1),
			new XElement("INVITEINFO", Data.Invites.Select(x => new XElement("INVITE", A("uid", x.Uid), A("first_name", x.FName), A("picture", Img(x.Uid))))),
			new XElement("OPTIONINFO", Data.Options.Select((o, i) => new XElement("OPTION", A("oid", i + 1), A("option_id", o[0]), A("option_value", o[1])))),
			new XElement(T.Blocks),
			new XElement("STAGEINFO", Enumerable.Range(1, T.Boxes.Count).Select(n => new XElement("STAGE", A("sid", n), A("name", "Stage " + n),
				A("share_stage_open", Img("stage_" + n))))),
			new XElement(T.Dragons), friends);
		Log(head + " device=" + f["device"] + " version=" + f["version"] + " -> " + Balances(p) + ", stars " + p.StarsOf(-1, T)
			+ ", " + p.Msgs.Count + " messages, daily spin " + (p.FreeSpin ? "free" : "paid"));
		return root;
	}

	// GAME_START: Parse_Game_Start reads session_key. The play popup's boosters 1-3 are paid in coins here.
	static XElement GameStart(string head, Player p, NameValueCollection f)
	{
		int paid = 0;
		for (int k = 0; k < 3; k++)
		{
			int price = T.Item(Data.StartItems[k], "price_coin");
			if (Int(f, "start_item_" + (k + 1)) != 0 && p.Coin >= price)
			{
				p.Coin -= price;
				paid += price;
			}
		}
		p.Session = Guid.NewGuid().ToString("N");
		Log(head + " gid=" + f["gid"] + " items=" + f["start_item_1"] + "," + f["start_item_2"] + "," + f["start_item_3"]
			+ (Int(f, "gid") > p.Level ? " (gid past the player's level)" : string.Empty) + " -> boosters " + paid + " coins, " + Balances(p));
		return Root(A("session_key", p.Session));
	}

	// GAME_END: Parse_Game_End reads result; on success game_level, reward_type (coin or reward_id), the
	// RANKINFO (child 0), the item counts (child 1) and the seven star totals.
	static XElement GameEnd(string head, Player p, NameValueCollection f)
	{
		int gid = Int(f, "gid");
		int score = Int(f, "score");
		int stars = Int(f, "star_point_gain");
		string note = f["session_key"] == p.Session ? string.Empty : " (unknown session_key)";
		if (gid >= 1 && gid <= T.Games.Count)
		{
			p.Tries[gid] = (p.Tries.ContainsKey(gid) ? p.Tries[gid] : 0) + 1;
		}
		if (f["result"] != "success" || gid < 1 || gid > T.Games.Count)
		{
			Log(head + " gid=" + gid + " result=" + f["result"] + note + " -> fail");
			return Root(A("result", "fail"));
		}
		int old = p.Stars.ContainsKey(gid) ? p.Stars[gid] : 0;
		int gain = Math.Max(0, stars - old);
		if (!p.Score.ContainsKey(gid) || score > p.Score[gid])
		{
			p.Score[gid] = score;
			p.When[gid] = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss");
		}
		p.Stars[gid] = Math.Max(stars, old);
		int type = T.Game(gid, "reward_type");
		int id = T.Game(gid, "reward_id");
		int value = T.Game(gid, "reward_value") * gain;
		if (type == 1)
		{
			p.Coin += value;
		}
		else if (type == 2 && id >= 1 && id <= p.Items.Length)
		{
			p.Items[id - 1] += value;
		}
		string gate = gid != p.Level || p.WaitingBox() < 0 ? string.Empty : " (key box " + (p.WaitingBox() + 1) + " is shut)";
		if (gid == p.Level && gate.Length == 0)
		{
			p.Level = Math.Min(gid + 1, T.Games.Count + 1);
		}
		Log(head + " gid=" + gid + " result=success score=" + score + " stars=" + stars + note + gate + " -> +" + gain + " stars, reward "
			+ (type == 1 ? value + " coins" : type == 2 ? value + " of item " + id : "none") + ", " + Balances(p));
		return Root(A("result", "success"), A("game_level", p.Level), A("reward_type", type), type == 1 ? A("coin", p.Coin) : null,
			type == 2 ? A("reward_id", id) : null, StarAttributes(p), Ranks(p, gid), ItemCounts(p));
	}

	// exchange_credit: jewels for coins (BUY_COIN), lives (BUY_LIFE), keys (BUY_KEY), a tool item
	// (BUY_INGAME_ITEM) or five more moves (BUY_ONETIME_ITEM); each handler reads credit.
	static XElement Exchange(string head, Player p, NameValueCollection f)
	{
		string what = f["target_item"] ?? string.Empty;
		string id = f["target_id"] ?? string.Empty;
		int price = -1;
		XElement reply = Root();
		switch (what)
		{
			case "coin":
				if (Data.CoinPacks.ContainsKey(id) && p.Credit >= Data.CoinPacks[id][0])
				{
					price = Data.CoinPacks[id][0];
					p.Coin += Data.CoinPacks[id][1];
				}
				reply.Add(A("coin", p.Coin));
				break;
			case "life":
				if (Data.LifePacks.ContainsKey(id) && p.Credit >= Data.LifePacks[id])
				{
					price = Data.LifePacks[id];
					if (id == "4")
					{
						p.MaxLife = 8;
						p.MaxLifeUp = true;
					}
					else if (id == "5")
					{
						p.GoldHeartEnd = (p.GoldHeartLeft > 0 ? p.GoldHeartEnd : DateTime.Now).AddSeconds(86400);
					}
					else if (id == "6")
					{
						p.Unlimited = true;
					}
				}
				reply.Add(A("max_life", p.MaxLife), new XElement("ITEM", A("result", price < 0 ? "fail" : "success"), A("iid", id)), LifeItems(p));
				break;
			case "boxkey":
				int tid = Int(f, "target_id");
				int count = tid >= 1 && tid <= p.Keys.Length ? Math.Min(Int(f, "target_count"), T.Box(tid, "key_requirement") - p.Keys[tid - 1].Count) : 0;
				if (count > 0 && p.Credit >= count * T.Box(tid, "key_price"))
				{
					price = count * T.Box(tid, "key_price");
					for (int i = 0; i < count; i++)
					{
						p.Keys[tid - 1].Add("-1");
					}
				}
				reply.Add(Boxes(p, false, false, 2));
				break;
			case "item":
				int iid = Int(f, "target_id");
				if (iid >= 1 && iid <= p.Items.Length && p.Credit >= T.Item(iid, "price_credit"))
				{
					price = T.Item(iid, "price_credit");
					p.Items[iid - 1] += T.Item(iid, "bundle_size");
				}
				break;
			case "onetimeitem":
				if (Data.OneTime.ContainsKey(id) && p.Credit >= Data.OneTime[id])
				{
					price = Data.OneTime[id];
				}
				break;
		}
		if (price >= 0)
		{
			p.Credit -= price;
		}
		reply.SetAttributeValue("credit", p.Credit);
		Log(head + " " + what + " " + id + (what == "boxkey" ? " x" + f["target_count"] : string.Empty) + " -> "
			+ (price < 0 ? "refused" : "paid " + price + " jewels") + ", " + Balances(p));
		return reply;
	}

	// BUY_PLAY_SPOON: Parse_Buy_Coin_Item reads the second item's left_count.
	static XElement BuyCoinItem(string head, Player p, NameValueCollection f)
	{
		string id = f["target_id"] ?? string.Empty;
		int row = Data.CoinItems.ContainsKey(id) ? Data.CoinItems[id] : 0;
		int price = T.Item(row, "price_coin");
		bool ok = row > 0 && p.Coin >= price;
		if (ok)
		{
			p.Coin -= price;
			p.Items[int.Parse(id) - 1] += T.Item(row, "bundle_size");
		}
		Log(head + " target_id=" + id + " -> " + (ok ? "paid " + price + " coins, item " + id + " now " + p.Items[int.Parse(id) - 1] : "refused") + ", " + Balances(p));
		return Root(ItemCounts(p));
	}

	// USE_INGAME_ITEM: Parse_Use_InGame_Item reads the used item's left_count from child 0.
	static XElement UseItem(string head, Player p, NameValueCollection f)
	{
		int iid = Int(f, "target_id");
		bool ok = iid >= 1 && iid <= p.Items.Length && p.Items[iid - 1] > 0;
		if (ok)
		{
			p.Items[iid - 1]--;
		}
		Log(head + " target_id=" + iid + " -> " + (ok ? "item " + iid + " left " + p.Items[iid - 1] : "none left"));
		return Root(ItemCounts(p));
	}

	// LEVEL_OPEN: Parse_Level_Open reads the whole TBOX row of the current stage.
	static XElement OpenBox(string head, Player p, NameValueCollection f)
	{
		int tid = Int(f, "tid");
		bool ok = tid >= 1 && tid <= p.Keys.Length && p.Keys[tid - 1].Count >= T.Box(tid, "key_requirement");
		if (ok)
		{
			p.Opened[tid - 1] = true;
		}
		Log(head + " tid=" + tid + " -> " + (ok ? "opened" : "refused, " + (tid >= 1 && tid <= p.Keys.Length ? p.Keys[tid - 1].Count : 0) + " keys"));
		return Root(Boxes(p, true, false, 0));
	}

	// FREEKEY: Parse_FreeKey reads the current stage's free_key_waiting_time and its KEYSENDER list.
	static XElement FreeKey(string head, Player p)
	{
		int before = p.WaitingBox() < 0 ? 0 : p.Keys[p.WaitingBox()].Count;
		p.GrantFreeKeys(T);
		int i = p.WaitingBox();
		Log(head + " -> " + (i < 0 ? "no box waiting" : "box " + (i + 1) + ": " + before + " -> " + p.Keys[i].Count + " keys, next in " + p.KeyWait(i, T) + " s"));
		return Root(Boxes(p, false, true, 1));
	}

	// RANK_FRI_COIN: Parse_Coll_Coin adds collect_reward to the coins.
	static XElement FriendBonus(string head, Player p, NameValueCollection f)
	{
		string uid = f["target_uid"] ?? string.Empty;
		DateTime last;
		int reward = 0;
		if (Data.Friends.Any(x => x.Uid == uid) && (!p.CoinAt.TryGetValue(uid, out last) || (DateTime.Now - last).TotalSeconds >= Data.Opt("FRIEND_BONUS_TIME")))
		{
			reward = Data.Opt("FRIEND_BONUS_COIN");
			p.Coin += reward;
			p.CoinAt[uid] = DateTime.Now;
		}
		Log(head + " target_uid=" + uid + " -> collect_reward " + reward + ", " + Balances(p));
		return Root(A("collect_reward", reward));
	}

	// HEART_ACCEPT reads add_life, COIN_ACCEPT reads coin: the gifts (MESSAGE_NOR) of the given senders.
	static XElement AcceptGift(string head, Player p, NameValueCollection f)
	{
		HashSet<string> uids = new HashSet<string>((f["uids"] ?? string.Empty).Split(',', StringSplitOptions.RemoveEmptyEntries));
		int n = p.Msgs.RemoveAll(m => m.Kind == "NOR" && uids.Contains(m.Uid));
		bool life = f["gift_type"] == "life";
		if (!life)
		{
			p.Coin += n * Data.Opt("GIFT_COIN");
		}
		Log(head + " gift_type=" + f["gift_type"] + " uids=" + f["uids"] + " -> " + n + " gifts, " + (life ? "add_life " + n * Data.Opt("GIFT_LIFE") : Balances(p)));
		return life ? Root(A("add_life", n * Data.Opt("GIFT_LIFE"))) : Root(A("coin", p.Coin));
	}

	// DAILY_ROULETTE: Parse_Daily_Roulette_Event reads credit, coin, and DAILYBONUSINFO's reward_index
	// with the wheel that comes next.
	static XElement DailyBonus(string head, Player p, NameValueCollection f)
	{
		bool asked = f["spin_type"] == "1";
		bool free = asked && p.FreeSpin;
		Prize[] wheel = asked ? Data.FreeWheel : Data.PaidWheel;
		if (!free)
		{
			p.Credit = Math.Max(0, p.Credit - Data.Opt("PAID_SPIN_PRICE"));
		}
		else
		{
			p.FreeSpinAt = DateTime.Now;
		}
		int roll = s_Random.Next(wheel.Sum(z => z.Weight));
		int pick = 0;
		while (roll >= wheel[pick].Weight)
		{
			roll -= wheel[pick++].Weight;
		}
		Prize prize = wheel[pick];
		if (prize.Type == "coin")
		{
			p.Coin += prize.Amount;
		}
		else if (prize.Type == "jewel")
		{
			p.Credit += prize.Amount;
		}
		else if (prize.Type == "item")
		{
			p.Items[prize.Index - 1] += prize.Amount;
		}
		Log(head + " spin_type=" + f["spin_type"] + " -> " + (free ? "free" : "paid") + " spin, slot " + (pick + 1) + ": " + prize.Amount + " "
			+ prize.Type + (prize.Type == "item" ? " " + prize.Index : string.Empty) + ", " + Balances(p));
		return Root(A("credit", p.Credit), A("coin", p.Coin), Wheel(p.FreeSpin ? Data.FreeWheel : Data.PaidWheel, pick));
	}

	// NEWYEAR_EVENT: Parse_NewYear_Event reads itid, iid and leftCount of the entries of child 0.
	static XElement NewYear(string head, Player p)
	{
		bool first = !p.NewYearTaken;
		if (first)
		{
			p.NewYearTaken = true;
			p.Items[0] += T.Item(1, "bundle_size");
		}
		Log(head + " -> " + (first ? "item 1 now " + p.Items[0] : "already taken"));
		return Root(new XElement("ITEMINFO", p.Items.Select((n, i) => new XElement("ITEM", A("itid", 1), A("iid", i + 1), A("leftCount", n)))));
	}

	// BUY_JEWEL: comes only after the billing flow reported a purchase. Parse_Buy_Jewel reads credit: the
	// new balance of a signed-in player, the amount to add for a guest (no access_token).
	static XElement BuyJewel(string head, Player p, NameValueCollection f)
	{
		string cid = f["cid"] ?? string.Empty;
		int jewels = Data.JewelPacks.ContainsKey(cid) ? Data.JewelPacks[cid] : 0;
		if (p != null)
		{
			p.Credit += jewels;
		}
		Log(head + " device=" + f["device"] + " cid=" + cid + " -> +" + jewels + " jewels" + (p == null ? " (guest)" : ", " + Balances(p)));
		return Root(A("credit", p == null ? jewels : p.Credit));
	}

	// HEART_SEND, RANK_FRI_HEART (sendtype normal) and ASK_HEART (request): no handler reads the reply.
	static XElement ItemSend(string head, Player p, NameValueCollection f)
	{
		List<string> to = Recipients(f["recvURL"]);
		if (f["sendtype"] == "normal")
		{
			foreach (string uid in to)
			{
				p.HeartAt[uid] = DateTime.Now;
			}
			p.Msgs.RemoveAll(m => m.Kind == "REQ" && to.Contains(m.Uid));
		}
		Log(head + " sendtype=" + f["sendtype"] + " to=" + string.Join(",", to) + " -> success");
		return Root(A("result", "success"));
	}

	// KEY_SEND: keys sent to the friends who asked ("uid,box|uid,box"); no handler reads the reply.
	static XElement KeySend(string head, Player p, NameValueCollection f)
	{
		HashSet<string> to = new HashSet<string>((f["serialized"] ?? string.Empty).Split('|').Select(s => s.Split(',')[0]));
		int n = p.Msgs.RemoveAll(m => m.Kind == "KEY" && to.Contains(m.Uid));
		Log(head + " serialized=" + f["serialized"] + " -> " + n + " key requests answered");
		return Root(A("result", "success"));
	}

	#endregion
}
