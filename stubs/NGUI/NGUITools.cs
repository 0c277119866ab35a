// Stand-in for NGUI's NGUITools helpers (only FindCameraForLayer is called).
using UnityEngine;

public static class NGUITools
{
	/// <summary>The first active camera whose culling mask includes the layer; failing that the main
	/// camera if it draws the layer; else null.</summary>
	public static Camera FindCameraForLayer(int layer)
	{
		int mask = 1 << layer;
		foreach (Camera cam in Camera.allCameras)
			if ((cam.cullingMask & mask) != 0) return cam;
		Camera main = Camera.main;
		return main != null && (main.cullingMask & mask) != 0 ? main : null;
	}
}
