// Stand-in for Unity Standard Assets' MotionBlur camera image effect (no rendering here): the
// camera script switches it on/off through `enabled` and sets blurAmount.
using UnityEngine;

public class MotionBlur : MonoBehaviour
{
	public float blurAmount = 0.8f;
}
