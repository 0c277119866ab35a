using System.Collections.Generic;

/// <summary>
/// A sticker the user owns (UserManager.Inventory). ItemAccountID is its serial number on the
/// server; a hero's EquipItem0..2 hold the serial numbers of the stickers it wears.
/// </summary>
public class Item
{
	public int ItemAccountID;
	public int Index;
	public EUtil.ItemCategory Category;
	public EUtil.ItemRating Rating;
	public string Name;
	// 1 while a hero wears it, else 0.
	public int IsEquip;
	public List<ItemAbilityData.AbilityInfo> AbilitySets = new List<ItemAbilityData.AbilityInfo>();
	public List<ItemAbilityData.AbilityInfo> PassiveAbilitySets = new List<ItemAbilityData.AbilityInfo>();
}
