using UnityEngine;

/// <summary>
/// A master's model (the prefabs under Resources/Player): MobManager.MyPlayer in the world, and
/// the model that the master screens show (UIInit).
/// </summary>
public class Player : MonoBehaviour
{
	public string szResources = string.Empty;
	public string szTexture = string.Empty;
	/// <summary>
	/// The Animator state playing.
	/// </summary>
	public string szAni = string.Empty;

	/// <summary>
	/// Dresses the model for a screen: pose 0 stands, pose 3 (the master just chosen) plays the
	/// win pose.
	/// </summary>
	public void UIInit(string szRes, int nPose, string szTex, string szWeapon)
	{
		szResources = szRes;
		szTexture = szTex;
		SetAni(nPose == 3 ? "Win" : "Stand");
	}

	public void SetAni(string szName)
	{
		szAni = szName;
		GetComponentInChildren<Animator>().Play(szName);
	}
}
