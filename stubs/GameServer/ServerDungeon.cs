// Part of the game-server stand-in (see GameServer.cs): what clearing a dungeon gives.
using System.Collections.Generic;

public class ServerDungeon
{
	public int Gold;
	public int Exp;
	public List<ServerReward> Rewards = new List<ServerReward>();
}
