// Part of the game-server stand-in (see GameServer.cs): a hero card the server keeps for the account.
public class ServerHero
{
	public int MobAccountID;
	public int MobIndex;
	public int MobLevel = 1;
	public int MaxLevel = 30;
	public int MobExp;
	public int[] Equip = { -1, -1, -1 };               // item serial in each slot, -1 empty
	public int[] PassiveSkills = { -1, -1, -1, -1 };   // card skills A-D, -1 none
}
