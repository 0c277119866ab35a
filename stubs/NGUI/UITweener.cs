// Stand-in for NGUI's UITweener, the base of TweenScale/TweenAlpha: plays once, forward and
// linearly, from the moment it is enabled over `duration` seconds of unscaled time, then disables
// itself, runs onFinished and sends callWhenFinished to eventReceiver.
using System.Collections.Generic;
using UnityEngine;

public abstract class UITweener : MonoBehaviour
{
	public float duration = 1f;
	public bool ignoreTimeScale = true;
	public List<EventDelegate> onFinished = new List<EventDelegate>();
	public GameObject eventReceiver;
	public string callWhenFinished;

	float mFactor;

	/// <summary>Applies the tween at the given point (0 = from, 1 = to).</summary>
	protected abstract void OnUpdate(float factor);

	void Update()
	{
		float delta = ignoreTimeScale ? Time.unscaledDeltaTime : Time.deltaTime;
		mFactor = duration > 0f ? Mathf.Clamp01(mFactor + delta / duration) : 1f;
		OnUpdate(mFactor);
		if (mFactor < 1f) return;

		enabled = false;
		EventDelegate.Execute(onFinished);
		if (eventReceiver != null && !string.IsNullOrEmpty(callWhenFinished))
			eventReceiver.SendMessage(callWhenFinished, this, SendMessageOptions.DontRequireReceiver);
	}

	/// <summary>The T tween on go (added if missing), restarted over the given duration.</summary>
	public static T Begin<T>(GameObject go, float duration) where T : UITweener
	{
		T tw = go.GetComponent<T>();
		if (tw == null) tw = go.AddComponent<T>();
		tw.mFactor = 0f;
		tw.duration = duration;
		tw.enabled = true;
		return tw;
	}
}
