// Stand-in for NGUI's UIRect: the common base of widgets and panels, so that a TweenAlpha can fade
// whichever of the two sits on its GameObject.
using UnityEngine;

public abstract class UIRect : MonoBehaviour
{
	public abstract float alpha { get; set; }
}
