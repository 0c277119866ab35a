// Stand-in for the game server (the socket.io server the client talks to). Plain and in-process, no
// network: the socket stand-in (SocketIO.SocketIOComponent) connects to GameServer.I, hands it the
// JSON text of what the client emits and queues what it sends back. It keeps one account's state in
// public fields (tests set them) and knows nothing of the client's classes: the numbers in it
// (reward types, item ratings, OverhaulState) are the protocol's.
//
// The client emits "fromclient" with {"pN": name, "arg": [...]}; the answer is an event named pN
// whose data holds "e" (0 for success, else one of the Err* codes below, then nothing else) and:
//   ManagementServerStatus [version]             State (OverhaulState, an EUtil.OverhaulState number)
//   any other name (a data table) [version]      Data (the text in Tables[name]; none: ErrBadRequest)
//   actiontimeupdate [account, type]             CurrentActionPoint, MaxActionPoint, RemainSec
//   townstate [account]                          Gold, Ohoo, IsNewPost (1 while MailCount > 0)
//   getdailydungeonindex [account]               DailyDungeonIndex (DailyDungeonIndexes[Now's weekday];
//                                                -1 there: ErrNoDungeon)
//   facebooklogin [account, facebook id]         LoginState (1: the id is linked to another account,
//                                                0: linked to this one); empty id: ErrBadRequest
//   coupon [account, code, event type]           (nothing) a code of Coupons is taken once;
//                                                ErrCouponInvalid, ErrCouponUsed
//   quickdungeonclear [account, chapter, dungeon]  spends UseClearTicketCount tickets and
//                                                ConsumeActionPoint action points (ErrNoDungeon,
//                                                ErrNoTicket, ErrNoActionPoint), gives Dungeons["c-d"]:
//                                                ClearGold, IsEventGold, IsEventExp (0/1),
//                                                ChangeExp [{UserLevel, Exp, IsLevelUp, AddExp}],
//                                                LevelUpInfo [{CurrentActionPoint, MaxActionPoint,
//                                                RemainSec, TeamCost}] (only on a level-up),
//                                                RewardList [{Type, SubIndex, Value, ReceiveType}],
//                                                ChangeList [{Type, totals of that kind}]
//   selectmaster [account, master]               SelectMasterIndex (a master not in Masters: ErrNoMaster)
//   equipheroitem [account, hero, slot, item]    MobAccountID, EquipPos, EquipItem, DelItem (the item
//                                                that was in the slot, now gone, or -1)
//   unequipheroitem [account, hero, slot, item]  MobAccountID, EquipPos, UnEquipItem, Ohoo (after
//                                                paying UnequipCost; too little: ErrNoOhoo)
//   sellheroitem [account, item]                 SellItem, PlusGold (SellPrice[rating]), Gold
//   (ErrNoHero / ErrNoItem for a hero or item the account lacks, or an equipped item to equip or sell)
// Pushed by Kick(account, reason): "kick" {AccountID, Reason} to every connected client.
using System;
using System.Collections.Generic;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

public class GameServer
{
	// Error codes (the client shows the Text_Error row "Error_<code>").
	public const int ErrBadRequest = 2;        // no such data or request, an empty facebook id
	public const int ErrCouponInvalid = 3;
	public const int ErrNoDungeon = 4;         // not open today, or unknown
	public const int ErrCouponUsed = 6;
	public const int ErrNoTicket = 7;
	public const int ErrNoActionPoint = 8;
	public const int ErrNoMaster = 9;
	public const int ErrNoHero = 10;
	public const int ErrNoItem = 11;
	public const int ErrNoOhoo = 12;

	const int ActionPointReward = 102;
	const int CardReward = 301;
	const int CardPieceReward = 401;
	const int StickerReward = 501;
	const int MasterReward = 601;

	// Reward types counted in the wallet, with their field name in the wallet and in ChangeList.
	static readonly Dictionary<int, string> WalletFields = new Dictionary<int, string>
	{
		{ 0, "Gold" }, { 1, "Ohoo" }, { 103, "FriendShipPoint" }, { 104, "ReputationPoint" },
		{ 105, "ClearTicket" }, { 106, "DuelCoin" }, { 108, "RaidCoin" },
		{ 201, "EvolutionStoneBlue" }, { 202, "EvolutionStoneRed" }, { 203, "EvolutionStoneOrange" },
		{ 204, "EvolutionStoneGreen" }, { 205, "EvolutionStoneGray" }
	};

	static GameServer i;

	public static GameServer I
	{
		get { return i ?? (i = new GameServer()); }
	}

	// A fresh server with the default state and no connections (do it before the client connects).
	public static void Reset()
	{
		i = null;
	}

	public int OverhaulState = 1;
	public Dictionary<string, string> Tables = new Dictionary<string, string>();
	public DateTime Now = DateTime.Now;                 // the server's clock
	public int Level = 1;
	public int Exp;                                     // total
	public int[] LevelUpExp = { 100, 300, 600, 1000, 1500, 2100, 2800, 3600, 4500, 5500 };   // total exp reaching level 2, 3, ...
	public int TeamCost = 10;
	public int CurrentActionPoint = 30;
	public int MaxActionPoint = 30;
	public int ActionPointRechargeSec = 300;            // one point each
	public DateTime ActionPointTime;                    // start of the running recharge
	public Dictionary<string, int> Wallet = new Dictionary<string, int> { { "Gold", 1000 }, { "Ohoo", 100 }, { "ClearTicket", 3 } };
	public int MailCount;
	public int[] DailyDungeonIndexes = { -1, -1, -1, -1, -1, -1, -1 };   // by DayOfWeek, Sunday first
	public Dictionary<string, int> FacebookAccounts = new Dictionary<string, int>();   // facebook id -> account
	public HashSet<string> Coupons = new HashSet<string>();
	public HashSet<string> UsedCoupons = new HashSet<string>();
	public int UseClearTicketCount = 1;
	public int ConsumeActionPoint = 5;
	public int GoldEventPercent = 100;
	public int ExpEventPercent = 100;
	public Dictionary<string, ServerDungeon> Dungeons = new Dictionary<string, ServerDungeon>();   // "chapter-dungeon"
	public List<int> Masters = new List<int>();
	public int SelectMaster;
	public List<ServerHero> Heroes = new List<ServerHero>();
	public List<ServerItem> Items = new List<ServerItem>();
	public Dictionary<int, ServerItem> ItemTemplates = new Dictionary<int, ServerItem>();   // sticker rewards, by item index
	public Dictionary<int, int[]> CardSkills = new Dictionary<int, int[]>();   // card rewards' skills A-D, by mob index
	public Dictionary<int, int> Pieces = new Dictionary<int, int>();   // card pieces, by mob index
	public int UnequipCost = 10;                        // Ohoo
	public int[] SellPrice = { 100, 300, 1000, 3000 };  // gold, by item rating
	public int NextId = 1000;                           // next hero or item serial

	readonly List<Action<string, string>> clients = new List<Action<string, string>>();

	public GameServer()
	{
		ActionPointTime = Now;
	}

	public void Connect(Action<string, string> client)
	{
		clients.Add(client);
	}

	public void Disconnect(Action<string, string> client)
	{
		clients.Remove(client);
	}

	public void Kick(string accountId, string reason)
	{
		string data = new JObject { { "AccountID", int.Parse(accountId) }, { "Reason", int.Parse(reason) } }.ToString(Formatting.None);
		foreach (Action<string, string> client in clients.ToArray())
		{
			client("kick", data);
		}
	}

	public void Receive(string ev, string json, Action<string, string> reply)
	{
		if (ev != "fromclient")
		{
			return;
		}
		JObject request = JObject.Parse(json);
		string name = (string)request["pN"];
		JObject answer = new JObject { { "e", 0 } };
		int e = Answer(name, (JArray)request["arg"], answer);
		if (e != 0)
		{
			answer = new JObject { { "e", e } };
		}
		reply(name, answer.ToString(Formatting.None));
	}

	int Answer(string name, JArray arg, JObject a)
	{
		switch (name)
		{
		case "ManagementServerStatus":
			a["State"] = OverhaulState;
			return 0;
		case "actiontimeupdate":
			Recharge();
			a["CurrentActionPoint"] = CurrentActionPoint;
			a["MaxActionPoint"] = MaxActionPoint;
			a["RemainSec"] = RemainSec();
			return 0;
		case "townstate":
			a["Gold"] = Get("Gold");
			a["Ohoo"] = Get("Ohoo");
			a["IsNewPost"] = MailCount > 0 ? 1 : 0;
			return 0;
		case "getdailydungeonindex":
			int daily = DailyDungeonIndexes[(int)Now.DayOfWeek];
			if (daily == -1)
			{
				return ErrNoDungeon;
			}
			a["DailyDungeonIndex"] = daily;
			return 0;
		case "facebooklogin":
			return FacebookLogin((int)arg[0], (string)arg[1], a);
		case "coupon":
			if (!Coupons.Contains((string)arg[1]))
			{
				return ErrCouponInvalid;
			}
			return UsedCoupons.Add((string)arg[1]) ? 0 : ErrCouponUsed;
		case "quickdungeonclear":
			return QuickDungeonClear((int)arg[1], (int)arg[2], a);
		case "selectmaster":
			if (!Masters.Contains((int)arg[1]))
			{
				return ErrNoMaster;
			}
			SelectMaster = (int)arg[1];
			a["SelectMasterIndex"] = SelectMaster;
			return 0;
		case "equipheroitem":
			return Equip((int)arg[1], (int)arg[2], (int)arg[3], a);
		case "unequipheroitem":
			return UnEquip((int)arg[1], (int)arg[2], (int)arg[3], a);
		case "sellheroitem":
			return Sell((int)arg[1], a);
		}
		string text;
		if (!Tables.TryGetValue(name, out text))
		{
			return ErrBadRequest;
		}
		a["Data"] = text;
		return 0;
	}

	int FacebookLogin(int account, string facebookId, JObject a)
	{
		if (string.IsNullOrEmpty(facebookId))
		{
			return ErrBadRequest;
		}
		int linked;
		if (FacebookAccounts.TryGetValue(facebookId, out linked) && linked != account)
		{
			a["LoginState"] = 1;
		}
		else
		{
			FacebookAccounts[facebookId] = account;
			a["LoginState"] = 0;
		}
		return 0;
	}

	int QuickDungeonClear(int chapter, int dungeon, JObject a)
	{
		ServerDungeon d;
		if (!Dungeons.TryGetValue(chapter + "-" + dungeon, out d))
		{
			return ErrNoDungeon;
		}
		if (Get("ClearTicket") < UseClearTicketCount)
		{
			return ErrNoTicket;
		}
		Recharge();
		if (CurrentActionPoint < ConsumeActionPoint)
		{
			return ErrNoActionPoint;
		}
		AddTo("ClearTicket", -UseClearTicketCount);
		CurrentActionPoint -= ConsumeActionPoint;

		int gold = d.Gold * GoldEventPercent / 100;
		AddTo("Gold", gold);
		a["ClearGold"] = gold;
		a["IsEventGold"] = GoldEventPercent > 100 ? 1 : 0;
		a["IsEventExp"] = ExpEventPercent > 100 ? 1 : 0;

		JArray rewards = new JArray();
		JArray changes = new JArray();
		foreach (ServerReward r in d.Rewards)
		{
			rewards.Add(new JObject { { "Type", r.Type }, { "SubIndex", r.SubIndex }, { "Value", r.Value }, { "ReceiveType", r.ByMail ? 1 : 0 } });
			if (r.ByMail)
			{
				MailCount++;
				continue;
			}
			JObject change = Give(r);
			if (change != null)
			{
				changes.Add(change);
			}
		}
		AddExp(d.Exp * ExpEventPercent / 100, a);

		// Totals after everything (a level-up refills the action points).
		changes.Add(new JObject { { "Type", 0 }, { "Gold", Get("Gold") } });
		changes.Add(new JObject { { "Type", 105 }, { "ClearTicket", Get("ClearTicket") } });
		changes.Add(ActionPointChange());
		a["RewardList"] = rewards;
		a["ChangeList"] = changes;
		return 0;
	}

	// Applies one reward; returns its ChangeList entry (null for a kind the client keeps no total of).
	JObject Give(ServerReward r)
	{
		JObject c = new JObject { { "Type", r.Type } };
		switch (r.Type)
		{
		case ActionPointReward:
			Recharge();
			CurrentActionPoint += r.Value;
			return ActionPointChange();
		case CardReward:
			int[] skills;
			if (!CardSkills.TryGetValue(r.SubIndex, out skills))
			{
				skills = new[] { -1, -1, -1, -1 };
			}
			ServerHero h = new ServerHero { MobAccountID = NextId++, MobIndex = r.SubIndex, PassiveSkills = (int[])skills.Clone() };
			Heroes.Add(h);
			c["MobAccountID"] = h.MobAccountID;
			c["MobLevel"] = h.MobLevel;
			c["MaxLevel"] = h.MaxLevel;
			c["MobExp"] = h.MobExp;
			c["MobIndex"] = h.MobIndex;
			c["PassiveSkillA"] = h.PassiveSkills[0];
			c["PassiveSkillB"] = h.PassiveSkills[1];
			c["PassiveSkillC"] = h.PassiveSkills[2];
			c["PassiveSkillD"] = h.PassiveSkills[3];
			return c;
		case CardPieceReward:
			int count;
			Pieces.TryGetValue(r.SubIndex, out count);
			Pieces[r.SubIndex] = count + r.Value;
			c["MobIndex"] = r.SubIndex;
			c["Count"] = Pieces[r.SubIndex];
			return c;
		case StickerReward:
			ServerItem item = ItemTemplates[r.SubIndex].Copy(NextId++);
			Items.Add(item);
			c["SerialNumber"] = item.Serial;
			c["ItemIndex"] = item.Index;
			c["Category"] = item.Category;
			c["Rating"] = item.Rating;
			c["Name"] = item.Name;
			c["StatAbilitySetIndex1"] = item.StatAbility1;
			c["StatAbilitySetIndex2"] = item.StatAbility2;
			c["PassiveAbilitySetIndex1"] = item.PassiveAbility1;
			c["PassiveAbilitySetIndex2"] = item.PassiveAbility2;
			c["PassiveAbilitySetIndex3"] = item.PassiveAbility3;
			return c;
		case MasterReward:
			Masters.Add(r.SubIndex);
			c["MasterIndex"] = r.SubIndex;
			return c;
		}
		string field;
		if (!WalletFields.TryGetValue(r.Type, out field))
		{
			return null;
		}
		c[field] = AddTo(field, r.Value);
		return c;
	}

	void AddExp(int exp, JObject a)
	{
		int before = Level;
		Exp += exp;
		while (Level - 1 < LevelUpExp.Length && Exp >= LevelUpExp[Level - 1])
		{
			Level++;
		}
		bool levelUp = Level > before;
		a["ChangeExp"] = new JArray(new JObject { { "UserLevel", Level }, { "Exp", Exp }, { "IsLevelUp", levelUp ? 1 : 0 }, { "AddExp", exp } });
		if (levelUp)
		{
			CurrentActionPoint = Math.Max(CurrentActionPoint, MaxActionPoint);
			a["LevelUpInfo"] = new JArray(new JObject { { "CurrentActionPoint", CurrentActionPoint }, { "MaxActionPoint", MaxActionPoint }, { "RemainSec", RemainSec() }, { "TeamCost", TeamCost } });
		}
	}

	int Equip(int heroId, int slot, int itemId, JObject a)
	{
		ServerHero h = Heroes.Find(x => x.MobAccountID == heroId);
		ServerItem item = Items.Find(x => x.Serial == itemId);
		if (h == null)
		{
			return ErrNoHero;
		}
		if (item == null || item.IsEquip)
		{
			return ErrNoItem;
		}
		// A sticker in the slot is destroyed by the new one.
		int old = h.Equip[slot];
		if (old != -1)
		{
			Items.RemoveAll(x => x.Serial == old);
		}
		h.Equip[slot] = itemId;
		item.IsEquip = true;
		a["MobAccountID"] = heroId;
		a["EquipPos"] = slot;
		a["EquipItem"] = itemId;
		a["DelItem"] = old;
		return 0;
	}

	int UnEquip(int heroId, int slot, int itemId, JObject a)
	{
		ServerHero h = Heroes.Find(x => x.MobAccountID == heroId);
		ServerItem item = Items.Find(x => x.Serial == itemId);
		if (h == null)
		{
			return ErrNoHero;
		}
		if (item == null || h.Equip[slot] != itemId)
		{
			return ErrNoItem;
		}
		if (Get("Ohoo") < UnequipCost)
		{
			return ErrNoOhoo;
		}
		h.Equip[slot] = -1;
		item.IsEquip = false;
		a["MobAccountID"] = heroId;
		a["EquipPos"] = slot;
		a["UnEquipItem"] = itemId;
		a["Ohoo"] = AddTo("Ohoo", -UnequipCost);
		return 0;
	}

	int Sell(int itemId, JObject a)
	{
		ServerItem item = Items.Find(x => x.Serial == itemId);
		if (item == null || item.IsEquip)
		{
			return ErrNoItem;
		}
		Items.Remove(item);
		int plus = SellPrice[item.Rating];
		a["SellItem"] = itemId;
		a["PlusGold"] = plus;
		a["Gold"] = AddTo("Gold", plus);
		return 0;
	}

	// Action points recharge one per ActionPointRechargeSec up to the maximum.
	void Recharge()
	{
		if (CurrentActionPoint >= MaxActionPoint)
		{
			ActionPointTime = Now;
			return;
		}
		int n = (int)((Now - ActionPointTime).TotalSeconds / ActionPointRechargeSec);
		CurrentActionPoint = Math.Min(MaxActionPoint, CurrentActionPoint + n);
		ActionPointTime = ActionPointTime.AddSeconds(n * ActionPointRechargeSec);
	}

	int RemainSec()
	{
		return CurrentActionPoint >= MaxActionPoint ? 0 : ActionPointRechargeSec - (int)(Now - ActionPointTime).TotalSeconds;
	}

	JObject ActionPointChange()
	{
		return new JObject { { "Type", ActionPointReward }, { "CurrentActionPoint", CurrentActionPoint }, { "MaxActionPoint", MaxActionPoint }, { "RemainSec", RemainSec() } };
	}

	int Get(string field)
	{
		int n;
		Wallet.TryGetValue(field, out n);
		return n;
	}

	int AddTo(string field, int value)
	{
		return Wallet[field] = Get(field) + value;
	}
}
