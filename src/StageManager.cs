using UnityEngine;

/// <summary>
/// The scene flow: which loading background the fade shows (BGImg, a name under
/// Resources/Texture/Bg) and whether the store review prompt is due.
/// </summary>
public class StageManager : MonoBehaviour
{
	public string BGImg;
	// Set on every fifth level reached; the village shows the review prompt when it is set.
	public bool IsShowReview;

	public void Initialize()
	{
		BGImg = "0";
		IsShowReview = false;
	}

	public void Delete()
	{
	}
}
