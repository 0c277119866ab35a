using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The signed-in user's data as the server last sent it: money, points, level, cards (heroes),
/// stickers (Inventory), masters and card pieces.
/// </summary>
public class UserManager : MonoBehaviour
{
	public class RewardItem
	{
		public EUtil.RewardType rType;
		public int SubIndex;
		public int Value;
		public EUtil.RewardReceiveType ReceiveType;
	}

	/// <summary>
	/// One owned card. EquipItem0..2 hold the ItemAccountID of the sticker in each slot, -1 when
	/// empty; PassvieSkillIndexs holds four skill slots, -1 when empty.
	/// </summary>
	public class HeroInfo
	{
		public int MobAccountID;
		public int AccountID;
		public int MobIndex;
		public int MobLevel;
		public int MaxLevel;
		public int MobExp;
		public int EquipItem0 = -1;
		public int EquipItem1 = -1;
		public int EquipItem2 = -1;
		public bool IsNew;
		public int LeaderSkillIndex;
		public int Rating;
		public EUtil.MobProperty eProperty;
		public float totalValue;
		public int Cost;
		public int[] PassvieSkillIndexs = new int[] { -1, -1, -1, -1 };
		public int Hp;
		public int Attack;
		public int Defense;
		public float CriticalPercent;
		public float CriticalDamage;
		public float CriticalResist;
		public float Avoid;
		public float Accuracy;
	}

	public class HeroBookPiece
	{
		public int MobIndex;
		public int Count;
	}

	public int AccountID;
	public int UserLevel;
	public int Exp;
	// One flag per user level 1..12: the content that opens at that level has been unlocked.
	public bool[] IsContent;
	public int CurrentActionPoint;
	public int MaxActionPoint;
	public int ActionPointRemainTime;
	public int TeamCost;
	public bool IsNewPost;

	public int Gold;
	public int Ohoo;
	public int FriendShipPoint;
	public int ReputationPoint;
	public int ClearTicket;
	public int DuelCoin;
	public int RaidCoin;
	public int EvolutionStoneBlue;
	public int EvolutionStoneRed;
	public int EvolutionStoneOrange;
	public int EvolutionStoneGreen;
	public int EvolutionStoneGray;

	public List<HeroBookPiece> heroBookPiece;
	public List<Item> Inventory;
	// The masters the user owns, by master index; SelectMasterIndex is the one in use.
	public List<int> MasterIndexs;
	public int SelectMasterIndex;

	// Day of the 28-day daily event the user is on (0 = first day), and whether today's gift has
	// just been received.
	public int DailyEventDay;
	public bool RecvDailyEventGift;
	// Seconds left on the monthly pass.
	public float MonthRemainTime;

	List<HeroInfo> heros;

	public void Initialize()
	{
		IsContent = new bool[12];
		heroBookPiece = new List<HeroBookPiece>();
		Inventory = new List<Item>();
		MasterIndexs = new List<int>();
		heros = new List<HeroInfo>();
	}

	public void Delete()
	{
		heroBookPiece.Clear();
		Inventory.Clear();
		MasterIndexs.Clear();
		heros.Clear();
	}

	/// <summary>
	/// Adds a card. With bReplace a card already held under the same MobAccountID is replaced
	/// instead of listed twice.
	/// </summary>
	public void AddHeros(HeroInfo info, bool bReplace)
	{
		if (bReplace)
		{
			int at = heros.FindIndex(h => h.MobAccountID == info.MobAccountID);
			if (at >= 0)
			{
				heros[at] = info;
				return;
			}
		}
		heros.Add(info);
	}

	/// <summary>
	/// The card with this MobAccountID, or null.
	/// </summary>
	public HeroInfo GetHero(int mobAccountID)
	{
		return heros.Find(h => h.MobAccountID == mobAccountID);
	}

	/// <summary>
	/// The pieces held of this mob, or null when none were ever got.
	/// </summary>
	public HeroBookPiece GetBookHeroPiece(int mobIndex)
	{
		return heroBookPiece.Find(p => p.MobIndex == mobIndex);
	}

	/// <summary>
	/// The sticker with this ItemAccountID, or null.
	/// </summary>
	public Item GetItem(int itemAccountID)
	{
		return Inventory.Find(it => it.ItemAccountID == itemAccountID);
	}

	/// <summary>
	/// Removes the sticker with this ItemAccountID (sold, or used up by an equip).
	/// </summary>
	public void DeleteItem(int itemAccountID)
	{
		Inventory.RemoveAll(it => it.ItemAccountID == itemAccountID);
	}
}
