/// <summary>
/// The player's options as stored on the device (CFunc.GetOption).
/// </summary>
public class OptionData
{
	public EtcOption etcData = new EtcOption();
}
