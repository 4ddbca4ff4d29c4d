// Stand-in for the game server: per-account state and the replies to each path, computed from the requests.
using System;
using System.Collections.Generic;
using System.Linq;
using ElvoFen;

public static partial class GameServer
{
	public const string ServerName = "127.0.0.1";
	const int SignDays = 7, DailyDownloads = 3, PlunderedPerDay = 3, ListSize = 10, RankSize = 50, MonthCardDays = 30;
	// Seven sign-in days, money rewards (type 4 = REWARD_TYPE_MONEY; item 1 gold, 2 diamonds).
	static readonly int[,] signRewards = { { 1, 5000 }, { 2, 20 }, { 1, 10000 }, { 2, 30 }, { 1, 20000 }, { 2, 50 }, { 2, 100 } };
	// Arcade rank brackets the awards are given for.
	static readonly int[,] arcadeBrackets = { { 1, 1 }, { 2, 3 }, { 4, 10 }, { 11, 50 } };

	class Player
	{
		public Account account;
		public int uid { get { return account.uid; } }
		public MsgInfoUpdateReq save;
		public DateTime signDay, cardDay, downloadDay, collectedDay;
		public int signCount, downloads, pvpTarget;
		public MsgGetPVPListReq pvp;
		public PlunderPlayerData plunder;
		public MsgRankListReq rank;
		public MsgArcadeUpdateReq arcade;
		public readonly Dictionary<int, (DateTime bought, DateTime taken, int takes)> cards = new Dictionary<int, (DateTime, DateTime, int)>();
		public readonly List<PlunderRecordData> records = new List<PlunderRecordData>();
		public readonly List<Mail> mails = new List<Mail>();
		public readonly HashSet<int> drawnActivities = new HashSet<int>(), enemies = new HashSet<int>();
	}

	static readonly Dictionary<int, Player> players = new Dictionary<int, Player>();
	static readonly List<int> arena = new List<int>();
	static readonly List<Activity> activities = new List<Activity>();
	static string notice = "", noticeTime = "";
	static int nextMailId = 1;
	public static readonly List<MsgContactReq> Feedback = new List<MsgContactReq>();

	// What an operator would post: a notice, an activity, a mail to a player (uid).
	public static void PostNotice(string text) { lock (gate) { notice = text; noticeTime = Now(); } }
	public static void AddActivity(Activity a) { lock (gate) activities.Add(a); }
	public static void SendMail(int uid, string title, string content, string reward)
	{
		lock (gate)
		{
			Account a = accounts.Find(x => x.uid == uid);
			if (a != null) PlayerOf(a.token).mails.Add(new Mail { mailId = nextMailId++, title = title, content = content, reward = reward, time = Now() });
		}
	}

	static string Now() { return DateTimeOffset.Now.ToUnixTimeSeconds().ToString(); }

	// Only a token the login host gave out has a player; any other has none (and no account is made for it).
	static Player PlayerOf(string token)
	{
		Account a = accounts.Find(x => x.token == token);
		if (a == null) return null;
		if (!players.TryGetValue(a.uid, out Player p)) players[a.uid] = p = new Player { account = a };
		return p;
	}

	static IEnumerable<Player> Others(Player p) { return players.Values.Where(o => o != p); }

	static void Register()
	{
		// ---- account and cloud save ----
		On<MsgAccountCheckReq>("/accountCheck", (p, r) => new MsgAccountCheckRep { result = string.IsNullOrEmpty(r.token) ? 0 : 1 });
		On<MsgAccountOnOffReq>("/accountOnOff", (p, r) => new MsgAccountOnOffRep { result = 1, url = "http://" + ServerName + ":" + LoginPort, pvp = 1, arcade = 1, blood = 1, lottery = 1, clearLevel = 1, plunderDailyCountMax = 10 });
		On<MsgAccountBindReq>("/accountBind", (p, r) => { p.account.boundDevice = r.deviceid; return new MsgAccountBindRep { result = 1 }; });
		// Unlocking frees the account from this device: the device starts again as a new guest.
		On<MsgAccountClearReq>("/accountClear", (p, r) => { p.account.boundDevice = null; devices.Remove(r.deviceid ?? ""); return new MsgAccountClearRep { result = true }; });
		// The registered account takes over the guest's game data when it has none of its own.
		On<MsgAccountShiftReq>("/accountShift", (p, r) =>
		{
			Account old = accounts.Find(x => x.token == r.oldToken);
			if (old == null || old == p.account) return new MsgAccountShiftRep { result = false };
			if (players.TryGetValue(old.uid, out Player from) && p.save == null)
			{
				players.Remove(old.uid);
				from.account = p.account;
				players[p.uid] = from;
				arena.Remove(old.uid);
				if (from.pvp != null && !arena.Contains(p.uid)) arena.Add(p.uid);
			}
			return new MsgAccountShiftRep { result = true };
		});
		On<MsgInfoUpdateReq>("/infoUpdate", (p, r) => { p.save = r; return new MsgInfoUpdateRep(); });
		On<MsgInfoUploadCheckReq>("/infoUploadCheck", (p, r) => new MsgInfoUploadCheckRep { result = 1 });
		On<MsgInfoDownloadCheckReq>("/infoDownloadCheck", (p, r) => new MsgInfoDownloadCheckRep { result = p.save == null ? 0 : 1, infoDownloadCount = DailyDownloads - Downloads(p) });
		// An account bound to another device is refused (result 0) with the address to unlock it.
		On<MsgInfoGetReq>("/infoGet", (p, r) =>
		{
			var rep = new MsgInfoGetRep { result = 1 };
			if (p.account.boundDevice != null && p.account.boundDevice != r.deviceid) { rep.result = 0; rep.url = "http://" + ServerName + ":" + LoginPort; return rep; }
			p.downloads = Downloads(p) + 1;
			if (p.save == null) return rep;
			rep.arrayInfo.AddRange(p.save.arrayInfo);
			rep.boolAryInfo.AddRange(p.save.boolAryInfo);
			rep.strAryInfo.AddRange(p.save.strAryInfo);
			rep.intInfo.AddRange(p.save.intInfo);
			rep.boolInfo.AddRange(p.save.boolInfo);
			rep.stringInfo.AddRange(p.save.stringInfo);
			return rep;
		});
		On<MsgUserMonitorReq>("/userMonitor", (p, r) => new MsgUserMonitorRep());
		// The package's code and signature hashes can't be checked here, so they are never verified (result 0).
		On<MsgAndroidCodeReq>("/androidCode", (p, r) => new MsgAndroidCodeRep { result = 0 });
		On<MsgGMReq>("/gm", (p, r) => new MsgGMRep { result = 0 });

		// ---- daily ----
		On<MsgCardReq>("/cardInfo", (p, r) =>
		{
			int refreshed = p.cardDay == DateTime.Today ? 1 : 0;
			p.cardDay = DateTime.Today;
			return new MsgCardRep { refreshed = refreshed };
		});
		On<MsgSignInInfoReq>("/signInInfo", (p, r) =>
		{
			bool signed = p.signDay == DateTime.Today;
			// lastIndex: the next day to claim (the days before it show as claimed)
			var rep = new MsgSignInInfoRep { lastIndex = p.signCount % SignDays, signed = signed ? 1 : 0 };
			for (int i = 0; i < SignDays; i++) rep.data.Add(SignReward(i));
			return rep;
		});
		// One claim a day; a second one gets error 20005 (the game's "already signed" tip).
		On<MsgSignInReq>("/signIn", (p, r) =>
		{
			if (p.signDay == DateTime.Today) return Error(20005);
			int day = p.signCount % SignDays;
			p.signCount++;
			p.signDay = DateTime.Today;
			return new MsgSignInRep { curIndex = day, data = SignReward(day) };
		});

		// ---- mail, notices, activities, feedback ----
		On<MsgMailListReq>("/mailList", (p, r) => { var rep = new MsgMailListRep(); rep.mailList.AddRange(p.mails); return rep; });
		On<MsgReadMailReq>("/readMail", (p, r) =>
		{
			Mail m = p.mails.Find(x => x.mailId == r.mailId);
			if (m == null) return Error(10009);
			p.mails.Remove(m);
			return new MsgReadMailRep { mailId = m.mailId, reward = m.reward, delMail = true };
		});
		On<MsgNoticesReq>("/notices", (p, r) => new MsgNoticesRep { notices = notice, time = noticeTime });
		On<MsgActivityListReq>("/activityList", (p, r) =>
		{
			var rep = new MsgActivityListRep();
			foreach (Activity a in activities)
				rep.activityList.Add(new Activity { activityId = a.activityId, type = a.type, title = a.title, content = a.content, startTime = a.startTime, endTime = a.endTime, drawed = p.drawnActivities.Contains(a.activityId) });
			return rep;
		});
		On<MsgDrawActivityReq>("/drawActivity", (p, r) => { if (activities.Exists(a => a.activityId == r.activityId)) p.drawnActivities.Add(r.activityId); return new MsgDrawActivityRep(); });
		On<MsgContactReq>("/contact", (p, r) => { Feedback.Add(r); return new MsgContactRep(); });

		// ---- shop and payment: the stand-in has no shop of its own and verifies no payment ----
		On<MsgGiftListReq>("/giftList", (p, r) => new MsgGiftListRep());
		On<MsgShopVersionReq>("/shopVersion", (p, r) => new MsgShopVersionRep { note = -1, shop = -1 });
		On<MsgShopReq>("/shop", (p, r) => new MsgShopRep { type = r.type, shopList = "{}" });
		On<MsgPayRecordReq>("/payInfo", (p, r) => new MsgPayRecordRep());
		On<MsgPayLogReq>("/payLog", (p, r) => new MsgPayLogRep { result = 1 });
		On<MsgPayAppleReq>("/applePay", (p, r) => new MsgPayAppleRep { result = 0 });
		On<MsgAisiPayGetReq>("/aisiGet", (p, r) => new MsgAisiPayGetRep { order = Guid.NewGuid().ToString("N") });
		On<MsgAisiPayCheckReq>("/aisiCheck", (p, r) => new MsgAisiPayCheckRep { result = 0, order = r.order });

		// ---- month and forever cards (type 0 month, 1 forever) ----
		On<MsgGetMonthCardsReq>("/getMonthCard", (p, r) => { var rep = new MsgGetMonthCardsRep(); foreach (int t in p.cards.Keys) rep.cards.Add(Card(p, t)); return rep; });
		On<MsgBuyMonthCardReq>("/buyMonthCard", (p, r) =>
		{
			if (r.type != 0 && r.type != 1) return Error(20027);
			p.cards[r.type] = (DateTime.Today, DateTime.MinValue, 0);
			return new MsgBuyMonthCardRep { cardInfo = Card(p, r.type) };
		});
		On<MsgBuyMonthCardReq>("/takeMonthCardGift", (p, r) =>
		{
			MonthCard c = Card(p, r.type);
			if (!c.haveBuy || c.takeToday) return Error(20029);
			var s = p.cards[r.type];
			p.cards[r.type] = (s.bought, DateTime.Today, s.takes + 1);
			return new MsgTakeMonthCardGiftRep { cardInfo = Card(p, r.type) };
		});

		// ---- rank lists: 0 fight, 1 stars, 2 endless stage then score, 3 weapon ----
		On<MsgRankListReq>("/rankList", (p, r) =>
		{
			p.rank = r;
			var order = players.Values.Where(o => o.rank != null).OrderByDescending(o => RankKey(o.rank, r.type)).ThenBy(o => o.uid).ToList();
			var rep = new MsgRankListRep { type = r.type, name = ServerName, number = order.IndexOf(p) + 1, rank = RankOf(p.rank) };
			foreach (Player o in order.Take(RankSize)) rep.rankList.Add(RankOf(o.rank));
			return rep;
		});
		// Each player's best run is kept.
		On<MsgArcadeUpdateReq>("/arcadeUpdate", (p, r) => { if (p.arcade == null || r.score > p.arcade.score) p.arcade = r; return new MsgArcadeUpdateRep { result = 1 }; });
		On<MsgArcadeRankReq>("/arcadeRank", (p, r) =>
		{
			var order = players.Values.Where(o => o.arcade != null).OrderByDescending(o => o.arcade.score).ThenBy(o => o.uid).ToList();
			var rep = new MsgArcadeRankRep();
			for (int i = 0; i < order.Count && i < RankSize; i++) rep.rankList.Add(ArcadeOf(order[i], i + 1));
			rep.self = p.arcade != null ? ArcadeOf(p, order.IndexOf(p) + 1) : new ArcadeRank { uid = p.uid, name = r.name, vip = r.vip, area = ServerName };
			return rep;
		});
		On<MsgArcadeAwardReq>("/arcadeAward", (p, r) =>
		{
			var rep = new MsgArcadeAwardRep();
			for (int i = 0; i < arcadeBrackets.GetLength(0); i++) rep.ary.Add(new ArcadeAward { rank_min = arcadeBrackets[i, 0], rank_max = arcadeBrackets[i, 1] });
			return rep;
		});

		// ---- PVP arena: newcomers join at the bottom; a win over a higher rank swaps the two ----
		On<MsgGetPVPListReq>("/getPVP", (p, r) =>
		{
			p.pvp = r;
			if (!arena.Contains(p.uid)) arena.Add(p.uid);
			var rep = new MsgGetPVPListRep { name = ServerName, self = arena.IndexOf(p.uid) + 1 };
			PvpList(p, rep.list);
			return rep;
		});
		On<MsgStartFightReq>("/startPVPFighting", (p, r) =>
		{
			if (!players.TryGetValue(r.other_guid, out Player o) || o.pvp == null || o == p) return Error(20019);
			p.pvpTarget = o.uid;
			var rep = new MsgStartFightRep { hero = o.pvp.selfData, generalHero = o.pvp.generalData };
			rep.treasureList.AddRange(o.pvp.treasureList);
			return rep;
		});
		On<MsgEndFightReq>("/endPVPFighting", (p, r) =>
		{
			int me = arena.IndexOf(p.uid), other = arena.IndexOf(p.pvpTarget);
			if (r.res == 1 && me >= 0 && other >= 0 && other < me) { arena[me] = p.pvpTarget; arena[other] = p.uid; }
			p.pvpTarget = 0;
			var rep = new MsgEndFightRep();
			PvpList(p, rep.list);
			rep.self = arena.IndexOf(p.uid) + 1;
			return rep;
		});

		// ---- plunder ----
		On<MsgPlunderMatchListReq>("/getPlunderMatch", (p, r) =>
		{
			if (r.selfData != null) p.plunder = r.selfData;
			var rep = new MsgPlunderMatchListRep { result = 1, area = ServerName };
			int fight = p.plunder == null ? 0 : p.plunder.fightPower;
			foreach (Player o in Others(p).Where(o => o.plunder != null).OrderBy(o => Math.Abs(o.plunder.fightPower - fight)).Take(ListSize)) rep.matchList.Add(Simple(o));
			return rep;
		});
		On<MsgPlunderEnemyListReq>("/getPlunderEnemy", (p, r) =>
		{
			var rep = new MsgPlunderEnemyListRep { result = 1 };
			foreach (Player o in Others(p).Where(o => o.plunder != null && p.enemies.Contains(o.uid))) rep.enemyList.Add(Simple(o));
			return rep;
		});
		On<MsgPlunderRecordReq>("/getPlunderRecord", (p, r) => { var rep = new MsgPlunderRecordRep { result = 1 }; rep.dataList.AddRange(p.records); return rep; });
		On<MsgPlunderStartReq>("/startPlunderFighting", (p, r) =>
		{
			if (!players.TryGetValue(r.other_guid, out Player o) || o.plunder == null || o == p) return new MsgPlunderStartRep { result = 0 };
			var rep = new MsgPlunderStartRep { result = 1, underAtkCount = PlunderedPerDay - Today(o.records).Count(x => x.isAtk == 0 && x.result == 0), hero = o.plunder.selfData, generalHero = o.plunder.generalData };
			rep.treasureList.AddRange(o.plunder.treasureList);
			rep.dungeonIdList.AddRange(o.plunder.dungeonIdList.Select(d => d.id));
			return rep;
		});
		// Both sides get a record, each from its own view (result 1 = that side won).
		On<MsgPlunderEndReq>("/endPlunderFighting", (p, r) =>
		{
			if (!players.TryGetValue(r.targetUid, out Player o) || o.plunder == null) return new MsgPlunderEndRep { result = 0 };
			string myName = p.plunder != null ? p.plunder.name : "";
			p.records.Add(new PlunderRecordData { result = r.res == 1 ? 1 : 0, isAtk = 1, name = o.plunder.name, area = ServerName, time = Now() });
			o.records.Add(new PlunderRecordData { result = r.res == 1 ? 0 : 1, isAtk = 0, name = myName, area = ServerName, time = Now() });
			if (r.res == 1) o.enemies.Add(p.uid);
			return new MsgPlunderEndRep { result = 1 };
		});
		On<MsgDungeonCollectionReq>("/getDungeonCollection", (p, r) =>
		{
			var rep = new MsgDungeonCollectionRep { result = 1, infoType = r.infoType };
			if (r.infoType == 2)
			{
				if (p.collectedDay == DateTime.Today) rep.result = 0;
				p.collectedDay = DateTime.Today;
				return rep;
			}
			if (r.selfData != null) p.plunder = r.selfData;
			rep.collected = p.collectedDay == DateTime.Today ? 1 : 0;
			rep.defFail = Today(p.records).Count(x => x.isAtk == 0 && x.result == 0);
			rep.atkSuc = Today(p.records).Count(x => x.isAtk == 1 && x.result == 1);
			return rep;
		});
	}

	static int Downloads(Player p)
	{
		if (p.downloadDay != DateTime.Today) { p.downloadDay = DateTime.Today; p.downloads = 0; }
		return p.downloads;
	}

	static Item SignReward(int day) { return new Item { item = signRewards[day, 0], type = 4, number = signRewards[day, 1] }; }

	// A month card runs 30 days from its purchase and gives at most 30 claims; a forever card never runs out.
	static MonthCard Card(Player p, int type)
	{
		var c = new MonthCard { cardType = type };
		if (!p.cards.TryGetValue(type, out var s)) return c;
		int left = type == 0 ? Math.Min((s.bought.AddDays(MonthCardDays) - DateTime.Today).Days, MonthCardDays - s.takes) : 1;
		c.haveBuy = left > 0;
		c.takeToday = s.taken == DateTime.Today;
		c.days = Math.Max(left, 0);
		return c;
	}

	static long RankKey(MsgRankListReq r, int type)
	{
		switch (type)
		{
			case 1: return r.star;
			case 2: return (long)r.stage << 32 | (uint)r.score;
			case 3: return r.weaponFight;
			default: return r.fight;
		}
	}

	static Rank RankOf(MsgRankListReq r)
	{
		return new Rank { uid = r.uid, username = r.username, fight = r.fight, star = r.star, weaponFight = r.weaponFight, stage = r.stage, score = r.score, vip = r.vip, head = r.head, frame = r.frame };
	}

	static ArcadeRank ArcadeOf(Player p, int rank)
	{
		MsgArcadeUpdateReq a = p.arcade;
		return new ArcadeRank { uid = p.uid, rank = rank, area = ServerName, name = a.name, score = a.score, scoreLevel = a.scoreLevel, cost = a.reviveCount, stage = a.dungeon, skinId = a.skinId, vip = a.vip, head = a.head, frame = a.frame };
	}

	// The arena players nearest to p's rank (p excluded), in rank order; score is the rank.
	static void PvpList(Player p, List<PVPPlayer> list)
	{
		int me = arena.IndexOf(p.uid);
		foreach (int uid in arena.Where(u => u != p.uid).OrderBy(u => Math.Abs(arena.IndexOf(u) - me)).Take(ListSize).OrderBy(u => arena.IndexOf(u)))
		{
			MsgGetPVPListReq o = players[uid].pvp;
			list.Add(new PVPPlayer { guid = uid, name = o.name, score = arena.IndexOf(uid) + 1, level = o.selfData?.level ?? 0, templateID = o.selfData?.templateID ?? 0, generallevel = o.generalData?.level ?? 0, generalStar = o.generalData?.star ?? 0, fightPower = o.fightPower, fashion = o.fashion, vip = o.vip, head = o.head, frame = o.frame });
		}
	}

	static PlunderPlayerDataSimple Simple(Player o)
	{
		PlunderPlayerData d = o.plunder;
		return new PlunderPlayerDataSimple { uid = o.uid, level = d.level, name = d.name, fight = d.fightPower, dungeonCount = d.dungeonCount, area = ServerName, head = d.head, headFrame = d.frame, fashion = d.fashion, vip = d.vip, generalId = d.generalData?.templateID ?? 0, generalLevel = d.generalData?.level ?? 0 };
	}

	static IEnumerable<PlunderRecordData> Today(List<PlunderRecordData> records)
	{
		long start = new DateTimeOffset(DateTime.Today).ToUnixTimeSeconds();
		return records.Where(x => long.Parse(x.time) >= start);
	}
}
