/// <summary>
/// The game's sounds. SoundManager loads each from Resources/Sound/&lt;member name&gt;.
/// </summary>
public enum CM_SOUND
{
	BGM_03_BATTLE_THEME,
	SFX_MaxLevel,
	SFX_Popup,
	SFX_Quick_Win,
	SFX_Reward_Effect
}
