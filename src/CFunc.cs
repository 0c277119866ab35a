using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;

/// <summary>
/// Shared game state flags and helpers. The UI lives under the root object "UI": the UIManager
/// on it, the HUD on its child "HUD", the loading mark on its child "Loading". The UI's 3D view
/// is the root "UI3D" with the model point "Point" and the lights "Light0", "Light1", ...
/// </summary>
public static class CFunc
{
	// Logs every server message when set.
	public static bool isWebLog = false;
	// Set while the app is paused outside the village (game time frozen).
	public static bool isPause = false;
	public static bool isfocus = true;
	// Set while a camera clip, not MCamera, moves the main camera.
	public static bool isCameraAni = false;
	// The time scale saved when a pause froze the game.
	public static float BeforeTimeScale = 1f;
	public static EUtil.GameMode eGameMode = EUtil.GameMode.None;

	/// <summary>
	/// The log callback: an exception is also written with its stack to the error stream, so a
	/// crash report keeps where it happened.
	/// </summary>
	public static void HandleException(string condition, string stackTrace, LogType type)
	{
		if (type == LogType.Exception)
		{
			Console.Error.WriteLine(type + ": " + condition + "\n" + stackTrace);
		}
	}

	/// <summary>
	/// Shows or hides the loading mark while a server request is under way.
	/// </summary>
	public static void Loading(bool bShow)
	{
		GetUIRoot().transform.FindChild("Loading").gameObject.SetActive(bShow);
	}

	/// <summary>
	/// The text of a server error code: Text_Error's row "Error_&lt;code&gt;".
	/// </summary>
	public static string SetError(string code)
	{
		return LangData.Get("Error_" + code);
	}

	public static string SetString(params string[] parts)
	{
		return string.Concat(parts);
	}

	/// <summary>
	/// Puts a UI object under the UI root; the caller sets its local position and scale.
	/// </summary>
	public static void UIChildAttach(GameObject go)
	{
		go.transform.parent = GetUIRoot().transform;
	}

	public static HUD GetHUDC()
	{
		return GetUIRoot().transform.FindChild("HUD").GetComponent<HUD>();
	}

	public static UIManager GetUICM()
	{
		return GetUIRoot().GetComponent<UIManager>();
	}

	/// <summary>
	/// The orbit camera on the main camera.
	/// </summary>
	public static MCamera MCamera()
	{
		return Camera.main.GetComponent<MCamera>();
	}

	public static OptionData GetOption()
	{
		return new OptionData();
	}

	/// <summary>
	/// The player's party node (the object with PNode), or null outside a battle map.
	/// </summary>
	public static Transform GetPNode()
	{
		PNode node = UnityEngine.Object.FindObjectOfType(typeof(PNode)) as PNode;
		return node ? node.transform : null;
	}

	/// <summary>
	/// Where the UI's 3D models go.
	/// </summary>
	public static Transform GetUI3DPoint()
	{
		return GameObject.Find("UI3D").transform.FindChild("Point");
	}

	/// <summary>
	/// Switches on the UI 3D light of that number and returns it.
	/// </summary>
	public static GameObject GetUI3DLight(int index)
	{
		GameObject light = GameObject.Find("UI3D").transform.FindChild("Light" + index).gameObject;
		light.SetActive(true);
		return light;
	}

	/// <summary>
	/// Switches on the default UI 3D light (0) and returns its number.
	/// </summary>
	public static int GetUI3DLight()
	{
		GetUI3DLight(0);
		return 0;
	}

	/// <summary>
	/// The first object named name anywhere under go (depth first), or null.
	/// </summary>
	public static GameObject GetChild(GameObject go, string name)
	{
		foreach (Transform child in go.transform)
		{
			if (child.name == name)
				return child.gameObject;
			GameObject found = GetChild(child.gameObject, name);
			if (found)
				return found;
		}
		return null;
	}

	/// <summary>
	/// The party slot of the hero behind a HUD skill slot: the HUD lists the skills in party
	/// order, so they are the same number.
	/// </summary>
	public static int GetHeroSlot(int skillSlot)
	{
		return skillSlot;
	}

	/// <summary>
	/// A count-down as a clock: "mm:ss", or "h:mm:ss" from an hour up. type 0 is the clock form,
	/// the only one asked for.
	/// </summary>
	public static string SecToFullTime(int sec, int type)
	{
		int h = sec / 3600;
		int m = sec % 3600 / 60;
		int s = sec % 60;
		if (h > 0)
			return string.Format("{0}:{1:00}:{2:00}", h, m, s);
		return string.Format("{0:00}:{1:00}", m, s);
	}

	/// <summary>
	/// A long count-down in its four parts, days first: "1d 02:03:04".
	/// </summary>
	public static string SecToFullTime4(int sec)
	{
		return string.Format("{0}d {1:00}:{2:00}:{3:00}", sec / 86400, sec % 86400 / 3600, sec % 3600 / 60, sec % 60);
	}

	/// <summary>
	/// A number with thousands separators: 1234567 gives "1,234,567".
	/// </summary>
	public static string T(int value)
	{
		return value.ToString("#,0", CultureInfo.InvariantCulture);
	}

	public static string GetRewardText(EUtil.RewardType type)
	{
		return LangData.Get("Reward_" + type.ToString());
	}

	public static string GetMobPropertyTexture(EUtil.MobProperty property)
	{
		return "Property_" + property.ToString();
	}

	public static string GetUIMobPropertyTexture(EUtil.MobProperty property)
	{
		return "UIProperty_" + property.ToString();
	}

	public static string GetMobGaugePropertyTexture(EUtil.MobProperty property)
	{
		return "GaugeProperty_" + property.ToString();
	}

	public static string GetRatingTexture(int rating)
	{
		return "Rating_" + rating;
	}

	/// <summary>
	/// The star sprite of a sticker rating, the same ones the sticker list cards use.
	/// </summary>
	public static string GetItemRaingImgName(EUtil.ItemRating rating)
	{
		switch (rating)
		{
		case EUtil.ItemRating.Magic: return "star_10";
		case EUtil.ItemRating.Rare: return "star_14";
		case EUtil.ItemRating.Legend: return "star_08";
		default: return "star_12";
		}
	}

	/// <summary>
	/// The label colour code that starts an ability line of that rarity (EUtil.ItemRating order):
	/// white, blue, yellow, orange.
	/// </summary>
	public static string ItemRateColor(int rarity)
	{
		switch ((EUtil.ItemRating)rarity)
		{
		case EUtil.ItemRating.Magic: return "[4fa8ff]";
		case EUtil.ItemRating.Rare: return "[ffd800]";
		case EUtil.ItemRating.Legend: return "[ff8c00]";
		default: return "[ffffff]";
		}
	}

	public static string GetItemAbility(EUtil.ItemAbility ability)
	{
		return LangData.Get("ItemAbility_" + ability.ToString());
	}

	/// <summary>
	/// What the stickers the hero wears (EquipItem0..2, looked up in inventory) add to one stat.
	/// HP, attack and defence abilities add a number or a percent of the hero's own stat; the
	/// others add their value as it is.
	/// </summary>
	public static float GetAddValueFromHeroItem(UserManager.HeroInfo hero, EUtil.ItemAbility ability, List<Item> inventory)
	{
		float stat = 0f;
		switch (ability)
		{
		case EUtil.ItemAbility.HP: stat = hero.Hp; break;
		case EUtil.ItemAbility.Attack: stat = hero.Attack; break;
		case EUtil.ItemAbility.Defence: stat = hero.Defense; break;
		}
		bool byPercent = ability == EUtil.ItemAbility.HP || ability == EUtil.ItemAbility.Attack || ability == EUtil.ItemAbility.Defence;

		float value = 0f;
		foreach (Item item in inventory)
		{
			if (item.ItemAccountID != hero.EquipItem0 && item.ItemAccountID != hero.EquipItem1 && item.ItemAccountID != hero.EquipItem2)
				continue;
			foreach (ItemAbilityData.AbilityInfo a in item.AbilitySets)
				value += AbilityValue(a, ability, stat, byPercent);
			foreach (ItemAbilityData.AbilityInfo a in item.PassiveAbilitySets)
				value += AbilityValue(a, ability, stat, byPercent);
		}
		return value;
	}

	static float AbilityValue(ItemAbilityData.AbilityInfo a, EUtil.ItemAbility ability, float stat, bool byPercent)
	{
		if (a.StatCategory != ability)
			return 0f;
		if (!byPercent || a.AddType == EUtil.ItemAddType.Plus)
			return a.AddValue;
		if (a.AddType == EUtil.ItemAddType.PercentInc)
			return stat * a.AddValue / 100f;
		return 0f;
	}

	/// <summary>
	/// Whether a screen point falls on the part of the screen the UI camera draws.
	/// </summary>
	public static bool IsUITouch(Vector3 screenPos)
	{
		return GetUICamera().pixelRect.Contains(screenPos);
	}

	/// <summary>
	/// The UI collider under a screen point, by a ray from the UI camera against the UI layer.
	/// </summary>
	public static bool GetUIPickObject(Vector3 screenPos, out RaycastHit hit)
	{
		return Physics.Raycast(GetUICamera().ScreenPointToRay(screenPos), out hit, Mathf.Infinity, 1 << GetUIRoot().layer);
	}

	static GameObject GetUIRoot()
	{
		return GameObject.Find("UI");
	}

	static Camera GetUICamera()
	{
		return NGUITools.FindCameraForLayer(GetUIRoot().layer);
	}

	/// <summary>
	/// Puts a popup at the target's place, moved by (x, y) on the UI plane, in front (z -200).
	/// </summary>
	public static void PlaceBy(Transform popup, GameObject target, float x, float y)
	{
		popup.position = target.transform.position;
		Vector3 v = popup.localPosition;
		v.x += x;
		v.y += y;
		v.z = -200.0f;
		popup.localPosition = v;
	}
}
