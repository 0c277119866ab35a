using UnityEngine;

/// <summary>
/// The "etc" page of the player's options, kept in PlayerPrefs.
/// </summary>
public class EtcOption
{
	// 1 once the player has asked never to be sent to the store review again.
	public int DontOpenReview = PlayerPrefs.GetInt("DontOpenReview", 0);
}
