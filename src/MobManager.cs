using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// The mobs of a battle. The party is the Body objects under the PNode, in slot order. A fight
/// zone is the parent of its BattleTrigger and its enemies are the active Body objects under it;
/// a boss is a mob of index 10000 or more.
/// </summary>
public class MobManager : MonoBehaviour
{
	public Player MyPlayer;
	// The party slot whose skills the HUD shows.
	public int SelectSlotNum;

	// The enemies of the zone being fought, set when they start moving.
	List<Body> enemies;

	public void Initialize()
	{
		SelectSlotNum = 0;
		enemies = new List<Body>();
	}

	public void Delete()
	{
		enemies.Clear();
	}

	/// <summary>
	/// Called by Managers every frame: drops the enemies that died or were removed.
	/// </summary>
	public void cUpdate()
	{
		enemies.RemoveAll(e => e == null || e.Stat.HP <= 0);
	}

	/// <summary>
	/// The boss among the enemies of the trigger's zone, or null when the zone has none.
	/// </summary>
	public GameObject CheckBoss(string triggerName)
	{
		foreach (Body b in ZoneEnemies(triggerName))
		{
			if (b.Stat.MyData.Index >= 10000)
				return b.gameObject;
		}
		return null;
	}

	/// <summary>
	/// Puts the enemies of the trigger's zone under physics (a Rigidbody each) and orders them to
	/// move; they become the enemies of the battle.
	/// </summary>
	public void AddEnemyRigidbody(string triggerName)
	{
		enemies.Clear();
		foreach (Body b in ZoneEnemies(triggerName))
		{
			b.gameObject.AddComponent<Rigidbody>();
			b.AnimCtrl.PlayOrder(EUtil.EOrderType.Move);
			enemies.Add(b);
		}
	}

	/// <summary>
	/// Hangs an HP bar (UI/UIGaugebar) in the HUD over each enemy of the battle.
	/// </summary>
	public void AddEnemyGaugeBar()
	{
		Transform hud = CFunc.GetHUDC().transform;
		foreach (Body b in enemies)
		{
			GameObject bar = Instantiate(Resources.Load("UI/UIGaugebar", typeof(GameObject))) as GameObject;
			bar.name = "UIGaugebar";
			bar.transform.parent = hud;
			bar.transform.localScale = Vector3.one;
			bar.layer = hud.gameObject.layer;
			bar.GetComponent<UIGaugebar>().Setup(b.gameObject);
		}
	}

	/// <summary>
	/// The mob's element as its buffs leave it: the last property-changing buff wins over the
	/// element of its data.
	/// </summary>
	public EUtil.MobProperty GetMobBuffProperty(Body b)
	{
		EUtil.MobProperty property = b.Stat.MyData.eProperty;
		foreach (State.BuffState buff in b.Stat.BuffStates)
		{
			switch (buff.buffData.BuffEffect)
			{
			case EUtil.BuffEffect.GetFireProperty: property = EUtil.MobProperty.Fire; break;
			case EUtil.BuffEffect.GetWindProperty: property = EUtil.MobProperty.Wind; break;
			case EUtil.BuffEffect.GetEarthProperty: property = EUtil.MobProperty.Earth; break;
			case EUtil.BuffEffect.GetWaterProperty: property = EUtil.MobProperty.Water; break;
			case EUtil.BuffEffect.GetNoneProperty: property = EUtil.MobProperty.Free; break;
			}
		}
		return property;
	}

	/// <summary>
	/// The party member in the slot, or null.
	/// </summary>
	public Body GetHero(int slot)
	{
		Transform pnode = CFunc.GetPNode();
		if (pnode == null)
			return null;
		Body[] party = pnode.GetComponentsInChildren<Body>();
		return (slot >= 0 && slot < party.Length) ? party[slot] : null;
	}

	/// <summary>
	/// A model of the mob (Resources/Mob/&lt;index&gt;) for the UI's 3D view, in the layer of the
	/// UI 3D point; the caller places it.
	/// </summary>
	public GameObject CreateHUDHero(int mobIndex)
	{
		GameObject go = Instantiate(Resources.Load("Mob/" + mobIndex, typeof(GameObject))) as GameObject;
		go.name = mobIndex.ToString();
		go.layer = CFunc.GetUI3DPoint().gameObject.layer;
		return go;
	}

	// The active enemies of the zone that holds the trigger.
	Body[] ZoneEnemies(string triggerName)
	{
		return GameObject.Find(triggerName).transform.parent.GetComponentsInChildren<Body>();
	}
}
