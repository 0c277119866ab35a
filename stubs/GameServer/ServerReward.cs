// Part of the game-server stand-in (see GameServer.cs): one reward of a dungeon. Type is the
// protocol's reward type number (0 gold, 1 ohoo, 102 action points, 103-108 points/tickets/coins,
// 201-205 evolution stones, 301 card, 401 card piece, 501 sticker, 601 master); SubIndex the mob,
// item or master index; Value the amount.
public class ServerReward
{
	public int Type;
	public int SubIndex;
	public int Value;
	public bool ByMail;   // sent to the mailbox instead of given at once
}
