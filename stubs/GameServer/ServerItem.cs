// Part of the game-server stand-in (see GameServer.cs): a sticker item the server keeps for the
// account (or a template that a sticker reward copies).
public class ServerItem
{
	public int Serial;
	public int Index;
	public int Category;
	public int Rating;                 // 0 normal .. 3 legend; GameServer.SellPrice is indexed by it
	public string Name = "";
	public int StatAbility1 = -1;      // ability indexes, -1 none
	public int StatAbility2 = -1;
	public int PassiveAbility1 = -1;
	public int PassiveAbility2 = -1;
	public int PassiveAbility3 = -1;
	public bool IsEquip;

	public ServerItem Copy(int serial)
	{
		ServerItem c = (ServerItem)MemberwiseClone();
		c.Serial = serial;
		c.IsEquip = false;
		return c;
	}
}
