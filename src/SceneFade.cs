/*
 * Draws a full-screen background texture through OnGUI and fades its alpha toward targetAlpha at a
 * steady rate, timed with unscaled time. FadeIn lowers alpha (by default to 0) and FadeOut raises
 * it (by default to 1). Each frame moves alpha by alphaDifference multiplied by deltaTime divided
 * by currentDuration, then clamps it to the range 0 to 1. For example, FadeOut(0.5) from alpha 0.2
 * sets the difference to 0.8, and alpha reaches 1 after about 0.5 seconds. When the texture is
 * named "3", OnGUI also draws loading text and a tip chosen by the no-argument FadeOut.
 */
using UnityEngine;

public class SceneFade : MonoBehaviour {
	public Texture2D  fadeTexture;
	protected float   startAlpha = 1.0f;
	protected float   fadeDuration = 1.0f;
 	public int   guiDepth = -1000;
	private float   currentAlpha = 1.0f;
	/// <summary>
	/// 1 raises alpha and -1 lowers it; OnGUI changes alpha only while it is still on the target's
	/// far side.
	/// </summary>
	private int    fadeDirection = -1;
	private float   currentDuration = 0f;
	private float   targetAlpha= 0.0f;
	/// <summary>
	/// The total change the fade covers in currentDuration seconds, fixed when the fade starts.
	/// </summary>
	private float   alphaDifference = 0.0f;
	private GUIStyle   backgroundStyle = new GUIStyle();
	private Texture2D dummyTex;
	
	public Font font;

	private string _innerText1 = "Loading";
	private string _innerText2 = "Tip";

	private int fontSizeTitle = 20;
	private int fontSizeText = 17;
	private string szRandomID = string.Empty;

	public float StartAlpha{
		get{ return startAlpha; }
		set{ startAlpha = value; }
	}

	public float FadeDuration{
		get{ return fadeDuration; }
		set{ fadeDuration = value; }
	}

	
	public void Start() {
		dummyTex = new Texture2D(1, 1);
		dummyTex.SetPixel(0, 0,Color.clear);
		
		// The texture is loaded from Resources under Texture/Bg. If it is missing, setting its
		// name throws.
		FadeBgTextureSetting(SingletonMono<Managers>.I.Stage.BGImg);
		backgroundStyle.normal.background = fadeTexture;

		// targetAlpha is still 0, so with direction 1 and alpha 1 nothing moves: the screen stays
		// fully covered until a fade is started.
		fadeDirection = 1;
		currentAlpha = 1;
	}

	public void DetailEnd(float alpha, float duration) {
		startAlpha = alpha;
		currentAlpha = startAlpha;
		this.FadeOut();
		// Set after FadeOut, so this duration replaces the fadeDuration that FadeOut passed on.
		currentDuration = duration;
	}
	
	public void DetailStart(float alpha, float duration) {
		startAlpha = alpha;
		currentAlpha = startAlpha;
		this.FadeIn(duration);
	}

	public void FadeIn(){
		FadeIn(fadeDuration, 0);
	}

	public void FadeIn(float duration) {
		FadeIn(duration, 0);
	}
	
	public void FadeIn(float duration, float to) {
		currentDuration = duration;
		targetAlpha = to;
		// Clamped so that a fade that starts already past its target gets a step of 0 rather than
		// a negative one.
		alphaDifference = Mathf.Clamp01(currentAlpha - targetAlpha);
		fadeDirection = -1;		
	}

	public void FadeOut(){
		// Random.Range with int bounds leaves out the upper bound, so the tip number is 0 to 18.
		// Only this overload picks a new tip.
		int i = Random.Range(0, 19);
		szRandomID = "Tip_" + i;

		this.FadeOut(fadeDuration, 1);
	}

	public void FadeOut(float duration) {
		this.FadeOut(duration, 1);
	}
	
	public void FadeOut(float duration, float to) {
		currentDuration = duration;
		targetAlpha = to;
		alphaDifference = Mathf.Clamp01(targetAlpha - currentAlpha);
		fadeDirection = 1;		
	}

	public void FadeBgTextureSetting( string s ){

		this.fadeTexture = Resources.Load( "Texture/Bg/" + s, typeof(Texture2D) ) as Texture2D;
		this.fadeTexture.name = s;
		backgroundStyle.normal.background = fadeTexture;
	}

	/// <summary>
	/// A grey tint whose alpha OnGUI replaces each frame with currentAlpha.
	/// </summary>
	private Color alphaColor = new Color(0.74509805f, 0.74509805f, 0.74509805f, 1.0f);
	public void OnGUI(){
		if( (fadeDirection == -1 && currentAlpha > targetAlpha) || (fadeDirection == 1 && currentAlpha < targetAlpha) ){
			// A duration of 0 makes the step infinite, so the clamp below takes alpha straight to
			// 0 or 1.
			currentAlpha += fadeDirection * alphaDifference * (Time.unscaledDeltaTime / currentDuration);
			currentAlpha = Mathf.Clamp01(currentAlpha);
		}
		
		// Nothing is drawn once the overlay is fully transparent.
		if( currentAlpha > 0 ){
			alphaColor.a = currentAlpha;
			GUI.color = alphaColor;
			GUI.depth = guiDepth;
			// The rectangle reaches one pixel past every screen edge so no gap shows along the
			// borders.
			GUI.Label(new Rect(-1, -1, Screen.width+1, Screen.height+1), dummyTex, backgroundStyle );

			if( fadeTexture.name.Equals("3") ){
				// Scales a 480x800 layout to the current screen; the rects below are in that layout.
				GUI.matrix = Matrix4x4.TRS(Vector3.zero, Quaternion.identity, new Vector3(Screen.width / 480.0f, Screen.height / 800.0f, 1.0f));
				GUI.skin.label.fontStyle = FontStyle.Bold;
				GUI.skin.label.font = font;
				GUI.skin.label.fontSize = fontSizeTitle;
				GUI.skin.label.alignment = TextAnchor.MiddleCenter;

				GUI.contentColor = Color.white;

				GUI.Label(new Rect(360, 30, 100, 100), _innerText1);

				GUI.contentColor = Color.yellow;
				GUI.Label(new Rect(0, 800/2- 140, 480, 100), _innerText2);

				GUI.skin.label.fontStyle = FontStyle.Bold;
				GUI.skin.label.fontSize = fontSizeText;
				GUI.contentColor = Color.white;
				// The key is empty unless the no-argument FadeOut has run.
				GUI.Label(new Rect(0, 800/2- 100, 480, 100), LangData.Get(szRandomID));
			}
		}
	}
}
