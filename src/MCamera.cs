/*
 * Drives an orbiting follow camera. Each frame Update picks a yaw, pitch and distance: the x, y
 * and dist fields in Battle mode, or RunPos in Run mode. It also eases an invisible focal-point
 * object toward the target plus targetOffset. LateUpdate then eases the camera's rotation and
 * distance and places the camera behind that focal point, looking at it. The public Start, End and
 * Slot methods only write shared state (target, x, y, dist, targetOffset, MoveSpeed, isFollow,
 * isRotate), which later frames consume and smooth. Every End method restores a preset chosen by
 * dungeon type and map name, and a short random shake can be layered on top.
 */
using UnityEngine;

public class MCamera : MonoBehaviour
{

	// Set to true if you want the camera to use the target's axis when
	// calculating position instead of using the camera's axis
	[HideInInspector]
	public bool useTargetAxis = false;

	/// <summary>
	/// In Update the focal point follows the target only when lockToTarget is set or this flag is
	/// false; with this true and lockToTarget false, the focal point stays where it was.
	/// </summary>
	[HideInInspector]
	public bool allowEdgeMovement = false;

	[HideInInspector]
	public bool lockToTarget = false;

	[HideInInspector]
	public bool limitBounds = false;

	[HideInInspector]
	public bool showEdges = false;
	[HideInInspector]
	public Texture2D edgeTexture;

	[HideInInspector]
	public bool invertRotationX = false;
	[HideInInspector]
	public bool invertRotationY = false;

	[HideInInspector]
	public bool mouseLook = false;
	[HideInInspector]
	public bool useJoystick = false;
	/// <summary>
	/// Update applies this after the mode presets, so it overrides the Battle and Run angles every
	/// frame; only stayBehindTarget, applied later, can still change the yaw.
	/// </summary>
	[HideInInspector]
	public bool returnToOrigin = false;
	[HideInInspector]
	public bool stayBehindTarget = false;

	[HideInInspector]
	public bool setOriginLeft = false;
	[HideInInspector]
	public bool setOriginMiddle = false;
	[HideInInspector]
	public bool setOriginRight = false;

	/// <summary>
	/// Swaps the direction of each scroll-wheel step in Update.
	/// </summary>
	[HideInInspector]
	public bool invertZoom = false;

	// The target the camera will follow
	public Transform target;

	/// <summary>
	/// Both are looked up on this same GameObject in Start; SetCameraMotionBlur and
	/// SetGrayScaleEffect use them directly.
	/// </summary>
	protected GrayscaleEffect GEffectComponent = null;
	protected MotionBlur RBlurComponent = null;

	// used to keep track of the target when zooming
	private float _oldDistance;

	// Cached transform value
	private Transform _t;

	// Where the camera is looking
	private Transform _focalPoint;

	/// <summary>
	/// These count Update calls per real-time second to build _fpsString.
	/// </summary>
	private float _fpsCheckTime;
	private int _fpsCheckCount;

	/// <summary>
	/// shake is the remaining shake time, counted down in LateUpdate by Time.deltaTime *
	/// decreaseFactor, and shakeOption marks a shake in progress. With CameraShake's values 0.1 and
	/// 1.0, a shake lasts about 0.1 seconds. Because Time.deltaTime follows Time.timeScale, a shake
	/// runs longer in slow motion and does not advance at a timeScale of 0.
	/// </summary>
	private float shake = 0;
	public float shakeAmount;
	public float decreaseFactor;
	private bool shakeOption = false;

	/// <summary>
	/// _oldDistance and _angle are seeded here, before the first LateUpdate, so the camera eases
	/// from the configured distance and originRotation rather than from zero.
	/// </summary>
	void Start()
	{
		_t = transform;
		_oldDistance = distance;
		_angle = originRotation;

		RBlurComponent = gameObject.GetComponent<MotionBlur>();

		if (RBlurComponent)
		{
			// Motion blur starts off until SetCameraMotionBlur turns it on; the grayscale effect
			// keeps whatever state it had.
			RBlurComponent.enabled = false;
		}

		GEffectComponent = gameObject.GetComponent<GrayscaleEffect>();

		// The focal point is placed using the targetOffset held before the next line replaces it.
		// Update then moves the focal point each frame.
		CreateFocalPoint();
		// _oldTargetPos starts at zero, so over the first frames Update's lerp slides the focal
		// point out from the target's position to this run offset.
		targetOffset = RunTargetOffSet;
	}

	/// <summary>
	/// enabled is written only when it changes. blurAmount is written only while blur is on, so
	/// calling with enable false keeps the previous amount.
	/// </summary>
	public void SetCameraMotionBlur(bool enable, float amount = 0.8f)
	{
		if (RBlurComponent.enabled != enable)
		{
			RBlurComponent.enabled = enable;
		}

		if (RBlurComponent.enabled)
		{
			RBlurComponent.blurAmount = amount;
		}
	}

	public void SetGrayScaleEffect(bool enable)
	{
		if (GEffectComponent.enabled != enable)
		{
			GEffectComponent.enabled = enable;
		}
	}

	/// <summary>
	/// Restores the full battle preset, including targetOffset.
	/// </summary>
	public void SettingCamera()
	{
		SetBattleReadyCamera();
	}

	/// <summary>
	/// The Daily dungeon check comes before any map name. Otherwise ground_00 to ground_10 each
	/// pick their own pair, and any other name uses the Default pair. The method writes yaw to x,
	/// pitch to y and distance to dist, which Update copies in Battle mode. With isTargetOffSet
	/// false, the current targetOffset is kept; EndCameraEffect2, 4 and 5 rely on this. The field
	/// initializers of all these presets are equal, so any difference comes from values set
	/// elsewhere.
	/// </summary>
	private void SetBattleReadyCamera(bool isTargetOffSet = true)
	{
		if (SingletonMono<Managers>.I.Battle.DungeonType == EUtil.DungeonType.Daily)
		{
			x = DailyBattlePos.x;
			y = DailyBattlePos.y;
			dist = DailyBattlePos.z;
			if (isTargetOffSet)
			{
				targetOffset = DailyBattleTargetOffSet;
			}
		}
		else
		{
			switch (SingletonMono<Managers>.I.Map.CurrentMapName)
			{
				case "ground_00":
					x = g00BattlePos.x;
					y = g00BattlePos.y;
					dist = g00BattlePos.z;
					if (isTargetOffSet)
					{
						targetOffset = g00BattleTargetOffSet;
					}
					break;
				case "ground_01":
					x = g01BattlePos.x;
					y = g01BattlePos.y;
					dist = g01BattlePos.z;
					if (isTargetOffSet)
					{
						targetOffset = g01BattleTargetOffSet;
					}
					break;
				case "ground_02":
					x = g02BattlePos.x;
					y = g02BattlePos.y;
					dist = g02BattlePos.z;
					if (isTargetOffSet)
					{
						targetOffset = g02BattleTargetOffSet;
					}
					break;
				case "ground_03":
					x = g03BattlePos.x;
					y = g03BattlePos.y;
					dist = g03BattlePos.z;
					if (isTargetOffSet)
					{
						targetOffset = g03BattleTargetOffSet;
					}
					break;
				case "ground_04":
					x = g04BattlePos.x;
					y = g04BattlePos.y;
					dist = g04BattlePos.z;
					if (isTargetOffSet)
					{
						targetOffset = g04BattleTargetOffSet;
					}
					break;
				case "ground_05":
					x = g05BattlePos.x;
					y = g05BattlePos.y;
					dist = g05BattlePos.z;
					if (isTargetOffSet)
					{
						targetOffset = g05BattleTargetOffSet;
					}
					break;
				case "ground_06":
					x = g06BattlePos.x;
					y = g06BattlePos.y;
					dist = g06BattlePos.z;
					if (isTargetOffSet)
					{
						targetOffset = g06BattleTargetOffSet;
					}
					break;
				case "ground_07":
					x = g07BattlePos.x;
					y = g07BattlePos.y;
					dist = g07BattlePos.z;
					if (isTargetOffSet)
					{
						targetOffset = g07BattleTargetOffSet;
					}
					break;
				case "ground_08":
					x = g08BattlePos.x;
					y = g08BattlePos.y;
					dist = g08BattlePos.z;
					if (isTargetOffSet)
					{
						targetOffset = g08BattleTargetOffSet;
					}
					break;
				case "ground_09":
					x = g09BattlePos.x;
					y = g09BattlePos.y;
					dist = g09BattlePos.z;
					if (isTargetOffSet)
					{
						targetOffset = g09BattleTargetOffSet;
					}
					break;
				case "ground_10":
					x = g10BattlePos.x;
					y = g10BattlePos.y;
					dist = g10BattlePos.z;
					if (isTargetOffSet)
					{
						targetOffset = g10BattleTargetOffSet;
					}
					break;
				default:
					x = DefaultBattlePos.x;
					y = DefaultBattlePos.y;
					dist = DefaultBattlePos.z;
					if (isTargetOffSet)
					{
						targetOffset = DefaultBattleTargetOffSet;
					}
					break;
			}
		}
	}

	/// <summary>
	/// Uses the same preset selection as SetBattleReadyCamera but writes only targetOffset; angles
	/// and distance are untouched.
	/// </summary>
	public void SetDefaultTarget()
	{
		if (SingletonMono<Managers>.I.Battle.DungeonType == EUtil.DungeonType.Daily)
		{
			targetOffset = DailyBattleTargetOffSet;
		}
		else
		{
			switch (SingletonMono<Managers>.I.Map.CurrentMapName)
			{
				case "ground_00":
					targetOffset = g00BattleTargetOffSet;
					break;
				case "ground_01":
					targetOffset = g01BattleTargetOffSet;
					break;
				case "ground_02":
					targetOffset = g02BattleTargetOffSet;
					break;
				case "ground_03":
					targetOffset = g03BattleTargetOffSet;
					break;
				case "ground_04":
					targetOffset = g04BattleTargetOffSet;
					break;
				case "ground_05":
					targetOffset = g05BattleTargetOffSet;
					break;
				case "ground_06":
					targetOffset = g06BattleTargetOffSet;
					break;
				case "ground_07":
					targetOffset = g07BattleTargetOffSet;
					break;
				case "ground_08":
					targetOffset = g08BattleTargetOffSet;
					break;
				case "ground_09":
					targetOffset = g09BattleTargetOffSet;
					break;
				case "ground_10":
					targetOffset = g10BattleTargetOffSet;
					break;
				default:
					targetOffset = DefaultBattleTargetOffSet;
					break;
			}
		}
	}

	// Update is called once per frame
	void Update()
	{
		if (CFunc.isPause)
		{
			return;
		}

		_fpsCheckCount++;
		// Once a full real-time second has passed since the last reset, the count becomes the
		// string, for example 58 calls gives "fps : 58". realtimeSinceStartup ignores
		// Time.timeScale.
		if (_fpsCheckTime + 1.0f <= Time.realtimeSinceStartup)
		{
			_fpsString = string.Format("fps : {0}", _fpsCheckCount);
			_fpsCheckCount = 0;
			_fpsCheckTime = Time.realtimeSinceStartup;
		}
		_rotString = string.Format("Angle x:{0} y:{1} dist:{2}", _angle.x, _angle.y, distance);

		if (isRotate)
		{
			return;
		}

		// Battle mode copies x, y and dist every frame, so presets, effects and slots only need to
		// set those fields. Run mode forces MoveSpeed 1, RunPos and RunTargetOffSet every frame,
		// overriding what effect methods set. Any other mode leaves _angle and distance as they
		// were.
		if (CFunc.eGameMode == EUtil.GameMode.Battle)
		{
			_angle.x = x;
			_angle.y = y;
			distance = dist;
		}
		else if (CFunc.eGameMode == EUtil.GameMode.Run)
		{
			MoveSpeed = 1.0f;

			_angle.x = RunPos.x;
			_angle.y = RunPos.y;
			distance = RunPos.z;

			targetOffset = RunTargetOffSet;
		}

		if (returnToOrigin)
		{
			_angle = originRotation;
		}

		// Copies the target's heading into the yaw. With useTargetAxis off, the camera yaw equals
		// that heading. Because this runs after returnToOrigin, it wins for yaw.
		if (stayBehindTarget && target)
		{
			_angle.x = target.rotation.eulerAngles.y;
		}

		Screen.lockCursor = false;

		// Keep the distance between the min and max distances
		float scroll = 0;
		// The wheel is read only when Controllable and allowZoom are both true; otherwise scroll
		// stays 0.
		if (_controllable && allowZoom)
		{
			scroll = Input.GetAxis("Mouse ScrollWheel");
		}
		// A negative scroll adds zoomSpeed (moves out) and a positive one subtracts it (moves in);
		// invertZoom swaps the two. The step is a fixed zoomSpeed per frame, whatever the wheel
		// delta. Example: distance 12, zoomSpeed 1, scroll -0.1 gives 13, and at 20 it stays at
		// maxDistance 20. In Battle and Run modes distance was reset above, so the step lasts one
		// frame. A preset dist of 0 becomes minDistance 1 here.
		distance = Mathf.Clamp(distance + (scroll != 0.0f ? (scroll < 0) ? (invertZoom) ? -zoomSpeed : zoomSpeed : (invertZoom) ? zoomSpeed : -zoomSpeed : 0), minDistance, maxDistance);

		// Focal point follows the target
		if (_focalPoint && target)
		{
			if (lockToTarget || !allowEdgeMovement)
			{
				// 처음 타겟과 현재 타겟이 너무차이가 내므로 부드럽게 캐릭터 못히들어가게 함.
				Vector3 temp = Vector3.Lerp(_oldTargetPos, targetOffset, Time.unscaledDeltaTime * 7.0f);
				_oldTargetPos = temp;

				// With relativeOffset true, the offset is in the target's local axes, so (0, 0, 4)
				// stays 4 units ahead of the target whichever way it faces. With it false, the
				// offset is in world axes.
				Vector3 position = target.rotation * temp;
				if (!relativeOffset)
				{
					position = temp;
				}

				_focalPoint.position = target.position + position;
			}
		}

		// If the focal-point object has been destroyed, a new one is made at the target plus
		// offset.
		if (!_focalPoint)
		{
			CreateFocalPoint();
		}
	}

	/// <summary>
	/// Runs after every Update, so it uses the focal point moved this frame. It returns early on
	/// pause, during a camera animation, or when isFollow is false, leaving the camera where it is.
	/// </summary>
	void LateUpdate()
	{
		if (CFunc.isPause)
		{
			return;
		}

		if (CFunc.isCameraAni)
		{
			return;
		}

		if (!isFollow)
		{
			return;
		}

		// On a boss map the camera is not placed from the focal point; only the shake touches its
		// local position.
		if (SingletonMono<Managers>.I.Map.IsBossMap)
		{
			if (shakeOption)
			{
				if (shake > 0)
				{
					transform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;
					shake -= Time.deltaTime * decreaseFactor;
				}
				else
				{
					shake = 0;
					shakeOption = false;
					transform.localPosition = originalPos;
				}
			}
		}
		else if (target && _focalPoint)
		{
			// Rotation of the camera based on the focal point
			if (!isRotate)
			{
				// Euler takes pitch from _angle.y and yaw from _angle.x. The default battle preset
				// (13.6, 23.23) gives 13.6 degrees of yaw and 23.23 degrees of downward pitch.
				Quaternion tempRot = Quaternion.Euler(_angle.y, _angle.x, 0);

				// Determine how we are going to rotate - in local or world space?
				Quaternion rotation = useTargetAxis ? (target.rotation * tempRot) : tempRot;

				// The fraction is unscaledDeltaTime * rotationSmoothing * MoveSpeed: at 60 fps
				// with defaults, 1/60 * 5 * 1 ≈ 0.083 per frame. A MoveSpeed of 2 doubles it, and
				// Lerp clamps it at 1.
				Quaternion temp = Quaternion.Lerp(_oldRotation, rotation, Time.unscaledDeltaTime * (rotationSmoothing * MoveSpeed));
				_oldRotation = temp;

				// Change the distance variable to a value closer
				// to the oldDistance - this is used to smooth the zoom
				float tempDistance = Mathf.Lerp(_oldDistance, distance, Time.unscaledDeltaTime * (zoomSmoothing * MoveSpeed));
				_oldDistance = tempDistance;

				// temp * forward is the eased view direction. Stepping back tempDistance along it
				// puts the camera behind the focal point, for example 20 units back at distance
				// 20.
				_t.position = _focalPoint.position - ((temp * Vector3.forward) * tempDistance);

				// LookAt aims exactly at the focal point; under useTargetAxis the up direction
				// follows the target's up.
				_t.LookAt(_focalPoint.position, (useTargetAxis ? target.TransformDirection(Vector3.up) : Vector3.up));

				// While a shake runs, the local position is replaced by the originalPos captured
				// in CameraShake plus a random point within radius shakeAmount, so the placement
				// computed above is overwritten. Once shake reaches 0, the position returns to
				// originalPos and the flag clears.
				if (shakeOption)
				{
					if (shake > 0)
					{
						// invoke shaking only for childs
						transform.localPosition = originalPos + Random.insideUnitSphere * shakeAmount;
						shake -= Time.deltaTime * decreaseFactor;
					}
					else
					{
						shake = 0;
						shakeOption = false;
						transform.localPosition = originalPos;
					}
				}
			}
			else
			{
				// In orbit mode the camera turns around the target about world up at zoomSmoothing
				// * MoveSpeed degrees per second, for example 5 * 2 = 10. RotateAround also turns
				// the camera itself, so it keeps its relative facing. The smoothed rotation and
				// distance are not advanced here.
				_t.RotateAround(target.transform.position, Vector3.up, Time.unscaledDeltaTime * (zoomSmoothing * MoveSpeed));
			}
		}
	}

	void OnDrawGizmos()
	{
		if (limitBounds)
		{
			// Draw the camera bounds in the scene editor (for visual aid)
			Gizmos.DrawWireCube(boundOrigin, boundSize);
		}
	}

	/// <summary>
	/// Makes a new empty GameObject on every call. Here the offset is always rotated by the
	/// target's rotation, whatever relativeOffset says. Without a target, the object stays at the
	/// world origin until Update moves it.
	/// </summary>
	void CreateFocalPoint()
	{
		GameObject focalPoint = new GameObject();
		focalPoint.name = "_SRPGCfocalPoint";
		_focalPoint = focalPoint.transform;
		if (target)
		{
			_focalPoint.position = target.position + (target.rotation * targetOffset);
		}
	}

	/// <summary>
	/// Wraps each component by at most one full turn, so inputs from -540 to 540 end within [-180,
	/// 180]: 200 becomes -160 and -500 becomes -140, but 900 becomes 540.
	/// </summary>
	void ClampAngle(ref Vector3 angle)
	{
		if (angle.x < -180)
		{
			angle.x += 360;
		}
		else if (angle.x > 180)
		{
			angle.x -= 360;
		}
		if (angle.y < -180)
		{
			angle.y += 360;
		}
		else if (angle.y > 180)
		{
			angle.y -= 360;
		}
		if (angle.z < -180)
		{
			angle.z += 360;
		}
		else if (angle.z > 180)
		{
			angle.z -= 360;
		}
	}

	/// <summary>
	/// Same one-turn wrap as the Vector3 overload, for two components.
	/// </summary>
	void ClampAngle(ref Vector2 angle)
	{
		if (angle.x < -180)
		{
			angle.x += 360;
		}
		else if (angle.x > 180)
		{
			angle.x -= 360;
		}
		if (angle.y < -180)
		{
			angle.y += 360;
		}
		else if (angle.y > 180)
		{
			angle.y -= 360;
		}
	}

	private Rect _guiVersion = new Rect(10, 120, 300, 40);
	private Rect _guiLabelsize = new Rect(10, 140, 300, 40);
	private Rect _guiAnglesize = new Rect(10, 160, 300, 40);
	private Rect _guiTimeScalesize = new Rect(10, 180, 300, 40);

	void OnGUI()
	{
	}

	/// <summary>
	/// Calls during a running shake are ignored, so originalPos is never captured from an already
	/// shaken position. Each new shake resets amount and decay to fixed values, replacing any set
	/// on the component.
	/// </summary>
	public void CameraShake()
	{
		if (shakeOption)
		{
			return;
		}
		shakeOption = true;
		shake = 0.1f;
		shakeAmount = 0.7f;
		decreaseFactor = 1.0f;
		originalPos = transform.localPosition;
	}

	/// <summary>
	/// Turns following back on, targets the Transform returned by
	/// CFunc.GetPNode().FindChild("Center"), and restores the full preset.
	/// </summary>
	public void EndCameraEffectBattleReady()
	{
		isFollow = true;

		target = CFunc.GetPNode().FindChild("Center");

		SetBattleReadyCamera();
	}

	/// <summary>
	/// Enters orbit mode: isRotate makes Update stop after its debug strings and makes LateUpdate
	/// spin around the target. speed becomes MoveSpeed, which scales the orbit rate. With isF
	/// false, LateUpdate returns before orbiting and the camera holds still.
	/// </summary>
	public void StartCameraEffect0(Transform _target, float speed, bool isF)
	{
		MoveSpeed = speed;

		isFollow = isF;
		isRotate = true;

		target = _target;
	}

	/// <summary>
	/// _oldRotation and _oldDistance were not advanced during the orbit, so normal placement
	/// resumes from their pre-orbit values, not from the orbited position.
	/// </summary>
	public void EndCameraEffect0(bool isF)
	{
		isFollow = isF;
		isRotate = false;

		target = CFunc.GetPNode().FindChild("Center");

		SetBattleReadyCamera();
	}

	/// <summary>
	/// Effects 1 to 14 follow one pattern: leave orbit mode, set MoveSpeed as a multiplier on both
	/// smoothing rates, set following, choose a target (given or "Center"), and load a preset into
	/// x, y, dist and targetOffset. Update copies x, y and dist only in Battle mode.
	/// </summary>
	public void StartCameraEffect1(Transform _target, float speed, bool isF)
	{
		isRotate = false;

		MoveSpeed = speed;

		isFollow = isF;
		target = _target;

		x = CameraEffect1.x;
		y = CameraEffect1.y;
		dist = CameraEffect1.z;

		targetOffset = CameraEffectOffSet1;
	}

	public void EndCameraEffect1(bool isF)
	{
		isFollow = isF;
		target = CFunc.GetPNode().FindChild("Center");

		SetBattleReadyCamera();
	}

	/// <summary>
	/// Targets "Center" instead of taking a Transform.
	/// </summary>
	public void StartCameraEffect2(float speed, bool isF)
	{
		isRotate = false;

		MoveSpeed = speed;

		isFollow = isF;
		target = CFunc.GetPNode().FindChild("Center");

		x = CameraEffect2.x;
		y = CameraEffect2.y;
		dist = CameraEffect2.z;

		targetOffset = CameraEffectOffSet2;
	}

	/// <summary>
	/// Keeps the current target and the effect's offset; only the angles and distance return to the
	/// preset.
	/// </summary>
	public void EndCameraEffect2(bool isF)
	{
		isFollow = isF;
		SetBattleReadyCamera(false);
	}

	public void StartCameraEffect3(float speed, bool isF)
	{
		isRotate = false;

		MoveSpeed = speed;

		isFollow = isF;
		target = CFunc.GetPNode().FindChild("Center");

		x = CameraEffect3.x;
		y = CameraEffect3.y;
		dist = CameraEffect3.z;

		targetOffset = CameraEffectOffSet3;
	}

	/// <summary>
	/// Keeps the current target but restores the preset offset.
	/// </summary>
	public void EndCameraEffect3(bool isF)
	{
		isFollow = isF;
		SetBattleReadyCamera();
	}

	public void StartCameraEffect4(Transform _target, float speed, bool isF)
	{
		isRotate = false;

		MoveSpeed = speed;

		isFollow = isF;
		target = _target;

		x = CameraEffect4.x;
		y = CameraEffect4.y;
		dist = CameraEffect4.z;

		targetOffset = CameraEffectOffSet4;
	}

	/// <summary>
	/// Keeps whatever target is current and the effect's offset.
	/// </summary>
	public void EndCameraEffect4(bool isF)
	{
		isFollow = isF;
		SetBattleReadyCamera(false);
	}

	public void StartCameraEffect5(float speed, bool isF)
	{
		isRotate = false;

		MoveSpeed = speed;

		isFollow = isF;
		target = CFunc.GetPNode().FindChild("Center");

		x = CameraEffect5.x;
		y = CameraEffect5.y;
		dist = CameraEffect5.z;

		targetOffset = CameraEffectOffSet5;
	}

	/// <summary>
	/// Retargets "Center" but keeps the effect's offset.
	/// </summary>
	public void EndCameraEffect5(bool isF)
	{
		isFollow = isF;
		target = CFunc.GetPNode().FindChild("Center");
		SetBattleReadyCamera(false);
	}

	public void StartCameraEffect6(Transform _target, float speed, bool isF)
	{
		isRotate = false;

		MoveSpeed = speed;

		isFollow = isF;
		target = _target;

		x = CameraEffect6.x;
		y = CameraEffect6.y;
		dist = CameraEffect6.z;

		targetOffset = CameraEffectOffSet6;
	}

	public void EndCameraEffect6(bool isF)
	{
		isFollow = isF;
		target = CFunc.GetPNode().FindChild("Center");
		SetBattleReadyCamera();
	}

	public void StartCameraEffect7(Transform _target, float speed, bool isF)
	{
		isRotate = false;

		target = _target;

		MoveSpeed = speed;

		isFollow = isF;

		x = CameraEffect7.x;
		y = CameraEffect7.y;
		dist = CameraEffect7.z;

		targetOffset = CameraEffectOffSet7;
	}

	public void EndCameraEffect7(bool isF)
	{
		isFollow = isF;
		target = CFunc.GetPNode().FindChild("Center");
		SetBattleReadyCamera();
	}

	/// <summary>
	/// The initializers of effects 8 to 14 are all zero. Unless set elsewhere, they give yaw 0,
	/// pitch 0 and a distance clamped to minDistance.
	/// </summary>
	public void StartCameraEffect8(float speed, bool isF)
	{
		isRotate = false;

		target = CFunc.GetPNode().FindChild("Center");

		MoveSpeed = speed;

		isFollow = isF;

		x = CameraEffect8.x;
		y = CameraEffect8.y;
		dist = CameraEffect8.z;

		targetOffset = CameraEffectOffSet8;
	}

	public void EndCameraEffect8(bool isF)
	{
		isFollow = isF;
		target = CFunc.GetPNode().FindChild("Center");
		SetBattleReadyCamera();
	}

	public void StartCameraEffect9(float speed, bool isF)
	{
		isRotate = false;

		target = CFunc.GetPNode().FindChild("Center");

		MoveSpeed = speed;

		isFollow = isF;

		x = CameraEffect9.x;
		y = CameraEffect9.y;
		dist = CameraEffect9.z;

		targetOffset = CameraEffectOffSet9;
	}

	public void EndCameraEffect9(bool isF)
	{
		isFollow = isF;
		target = CFunc.GetPNode().FindChild("Center");
		SetBattleReadyCamera();
	}

	public void StartCameraEffect10(Transform _target, float speed, bool isF)
	{
		isRotate = false;

		target = _target;

		MoveSpeed = speed;

		isFollow = isF;

		x = CameraEffect10.x;
		y = CameraEffect10.y;
		dist = CameraEffect10.z;

		targetOffset = CameraEffectOffSet10;
	}

	public void EndCameraEffect10(bool isF)
	{
		isFollow = isF;
		target = CFunc.GetPNode().FindChild("Center");
		SetBattleReadyCamera();
	}

	public void StartCameraEffect11(Transform _target, float speed, bool isF)
	{
		isRotate = false;

		target = _target;

		MoveSpeed = speed;

		isFollow = isF;

		x = CameraEffect11.x;
		y = CameraEffect11.y;
		dist = CameraEffect11.z;

		targetOffset = CameraEffectOffSet11;
	}

	public void EndCameraEffect11(bool isF)
	{
		isFollow = isF;
		target = CFunc.GetPNode().FindChild("Center");
		SetBattleReadyCamera();
	}

	public void StartCameraEffect12(Transform _target, float speed, bool isF)
	{
		isRotate = false;

		target = _target;

		MoveSpeed = speed;

		isFollow = isF;

		x = CameraEffect12.x;
		y = CameraEffect12.y;
		dist = CameraEffect12.z;

		targetOffset = CameraEffectOffSet12;
	}

	public void EndCameraEffect12(bool isF)
	{
		isFollow = isF;
		target = CFunc.GetPNode().FindChild("Center");
		SetBattleReadyCamera();
	}

	public void StartCameraEffect13(Transform _target, float speed, bool isF)
	{
		isRotate = false;

		target = _target;

		MoveSpeed = speed;

		isFollow = isF;

		x = CameraEffect13.x;
		y = CameraEffect13.y;
		dist = CameraEffect13.z;

		targetOffset = CameraEffectOffSet13;
	}

	public void EndCameraEffect13(bool isF)
	{
		isFollow = isF;
		target = CFunc.GetPNode().FindChild("Center");
		SetBattleReadyCamera();
	}

	public void StartCameraEffect14(Transform _target,float speed, bool isF)
	{
		isRotate = false;

		target = _target;

		MoveSpeed = speed;

		isFollow = isF;

		x = CameraEffect14.x;
		y = CameraEffect14.y;
		dist = CameraEffect14.z;

		targetOffset = CameraEffectOffSet14;
	}

	public void EndCameraEffect14(bool isF)
	{
		isFollow = isF;
		target = CFunc.GetPNode().FindChild("Center");
		SetBattleReadyCamera();
	}

	/// <summary>
	/// Uses fixed values: yaw 20.5, pitch 23.1, distance 10. Only the y and z of targetOffset are
	/// replaced and x is kept. MoveSpeed, isRotate and isFollow are untouched, so the earlier
	/// smoothing speed still applies.
	/// </summary>
	public void StartCameraEffectBackZoomIn(Transform _target, float speed)
	{
		target = _target;
		x = 20.5f;
		y = 23.1f;
		dist = 10.0f;

		targetOffset.y = 4.9f;
		targetOffset.z = 4.0f;
	}

	/// <summary>
	/// Resets MoveSpeed to 1 before restoring the preset; most other End methods leave MoveSpeed as
	/// the effect set it.
	/// </summary>
	public void EndCameraEffectBackZoomIn()
	{
		MoveSpeed = 1.0f;

		target = CFunc.GetPNode().FindChild("Center");
		SetBattleReadyCamera();
	}

	/// <summary>
	/// The slot methods change only the preset and MoveSpeed, keeping the target and follow state.
	/// SlotEndMove restores the preset but leaves MoveSpeed at the last slot's value.
	/// </summary>
	public void SlotZeroMove(float speed)
	{
		MoveSpeed = speed;

		x = CameraSlotZero.x;
		y = CameraSlotZero.y;
		dist = CameraSlotZero.z;

		targetOffset = CameraSlotZeroOffSet;
	}

	public void SlotOneMove(float speed)
	{
		MoveSpeed = speed;

		x = CameraSlotOne.x;
		y = CameraSlotOne.y;
		dist = CameraSlotOne.z;

		targetOffset = CameraSlotOneOffSet;
	}

	public void SlotTwoMove(float speed)
	{
		MoveSpeed = speed;

		x = CameraSlotTwo.x;
		y = CameraSlotTwo.y;
		dist = CameraSlotTwo.z;

		targetOffset = CameraSlotTwoOffSet;
	}

	public void SlotThreeMove(float speed)
	{
		MoveSpeed = speed;

		x = CameraSlotThree.x;
		y = CameraSlotThree.y;
		dist = CameraSlotThree.z;

		targetOffset = CameraSlotThreeOffSet;
	}

	public void SlotEndMove()
	{
		SetBattleReadyCamera();
	}

	#region Camera Copy Src

	// The distance in the x-z plane to the target
	[HideInInspector]
	public float distance = 20.0f;

	public LayerMask collisionLayers = new LayerMask();
	[HideInInspector]
	public string targetTag = string.Empty;
	[HideInInspector]
	public Vector3 targetOffset = new Vector3();
	[HideInInspector]
	public bool relativeOffset = true;
	[HideInInspector]
	public Vector3 boundOrigin = new Vector3();
	[HideInInspector]
	public Vector3 boundSize = new Vector3();
	[HideInInspector]
	public float collisionBuffer = 0.2f;
	public LayerMask collisionAlphaLayers = new LayerMask();
	[HideInInspector]
	public float collisionAlpha = 0.15f;
	[HideInInspector]
	public float collisionFadeSpeed = 10.0f;
	[HideInInspector]
	public float edgePadding = 20.0f;
	[HideInInspector]
	public float scrollSpeed = 10.0f;
	[HideInInspector]
	public bool allowRotation = true;
	/// <summary>
	/// Orbit-mode flag, set only by StartCameraEffect0. It is cleared by EndCameraEffect0 and by
	/// every other numbered Start effect.
	/// </summary>
	private bool isRotate = false;
	[HideInInspector]
	public string joystickHorizontalAxis = "JoystickHorizontal";
	[HideInInspector]
	public string joystickVerticalAxis = "JoystickVertical";
	[HideInInspector]
	public bool allowRotationLeft = true;
	[HideInInspector]
	public bool allowRotationMiddle = true;
	[HideInInspector]
	public bool allowRotationRight = true;
	/// <summary>
	/// x is yaw and y is pitch. It seeds _angle in Start and is the value returnToOrigin forces.
	/// </summary>
	[HideInInspector]
	public Vector2 originRotation = new Vector2(4.0f, 52.0f);

	[HideInInspector]
	public float minAngle = -85.0f;
	[HideInInspector]
	public float maxAngle = 85.0f;
	[HideInInspector]
	public float rotationSmoothing = 5.0f;
	[HideInInspector]
	public Vector2 rotationSensitivity = new Vector2(5.0f, 5.0f);
	[HideInInspector]
	public bool lockCursor = true;
	[HideInInspector]
	public bool lockLeft = true;
	[HideInInspector]
	public bool lockMiddle = true;
	[HideInInspector]
	public bool lockRight = true;

	[HideInInspector]
	public bool allowRotationKeys = true;
	[HideInInspector]
	public Vector2 rotationKeySensitivity = new Vector2(3.0f, 3.0f);

	[HideInInspector]
	public bool allowZoom = true;
	/// <summary>
	/// Bounds for the zoom clamp in Update. The default battle dist of 20 sits exactly at
	/// maxDistance.
	/// </summary>
	[HideInInspector]
	public float minDistance = 1.0f;
	[HideInInspector]
	public float maxDistance = 20.0f;
	[HideInInspector]
	public float zoomSpeed = 1.0f;
	/// <summary>
	/// Also serves as the orbit rate in degrees per second when isRotate is set.
	/// </summary>
	[HideInInspector]
	public float zoomSmoothing = 5.0f;
	[HideInInspector]
	public float keyZoomDelay = 0.5f;

	/// <summary>
	/// x is yaw and y is pitch in degrees, and dist is the wanted distance before clamping. They
	/// are written by presets, effects and slots, and read by Update only in Battle mode.
	/// </summary>
	public float x = 8.21f;
	public float y = 13.25f;
	public float dist = 12.0f;

	/// <summary>
	/// Multiplier on rotation and zoom smoothing and on the orbit rate. Run mode resets it to 1
	/// every frame.
	/// </summary>
	float MoveSpeed = 1.0f;

	/// <summary>
	/// Each Pos vector holds (yaw, pitch, distance) for x, y and dist; each OffSet vector becomes
	/// targetOffset.
	/// </summary>
	[HideInInspector]
	public Vector3 DefaultBattlePos = new Vector3(13.6f, 23.23f, 20.0f);
	[HideInInspector]
	public Vector3 DefaultBattleTargetOffSet = new Vector3(0.7f, 1.78f, 3.87f);

	[HideInInspector]
	public Vector3 g00BattlePos = new Vector3(13.6f, 23.23f, 20.0f);
	[HideInInspector]
	public Vector3 g00BattleTargetOffSet = new Vector3(0.7f, 1.78f, 3.87f);

	[HideInInspector]
	public Vector3 g01BattlePos = new Vector3(13.6f, 23.23f, 20.0f);
	[HideInInspector]
	public Vector3 g01BattleTargetOffSet = new Vector3(0.7f, 1.78f, 3.87f);

	[HideInInspector]
	public Vector3 g02BattlePos = new Vector3(13.6f, 23.23f, 20.0f);
	[HideInInspector]
	public Vector3 g02BattleTargetOffSet = new Vector3(0.7f, 1.78f, 3.87f);

	[HideInInspector]
	public Vector3 g03BattlePos = new Vector3(13.6f, 23.23f, 20.0f);
	[HideInInspector]
	public Vector3 g03BattleTargetOffSet = new Vector3(0.7f, 1.78f, 3.87f);

	[HideInInspector]
	public Vector3 g04BattlePos = new Vector3(13.6f, 23.23f, 20.0f);
	[HideInInspector]
	public Vector3 g04BattleTargetOffSet = new Vector3(0.7f, 1.78f, 3.87f);

	[HideInInspector]
	public Vector3 g05BattlePos = new Vector3(13.6f, 23.23f, 20.0f);
	[HideInInspector]
	public Vector3 g05BattleTargetOffSet = new Vector3(0.7f, 1.78f, 3.87f);

	[HideInInspector]
	public Vector3 g06BattlePos = new Vector3(13.6f, 23.23f, 20.0f);
	[HideInInspector]
	public Vector3 g06BattleTargetOffSet = new Vector3(0.7f, 1.78f, 3.87f);

	[HideInInspector]
	public Vector3 g07BattlePos = new Vector3(13.6f, 23.23f, 20.0f);
	[HideInInspector]
	public Vector3 g07BattleTargetOffSet = new Vector3(0.7f, 1.78f, 3.87f);

	[HideInInspector]
	public Vector3 g08BattlePos = new Vector3(13.6f, 23.23f, 20.0f);
	[HideInInspector]
	public Vector3 g08BattleTargetOffSet = new Vector3(0.7f, 1.78f, 3.87f);

	[HideInInspector]
	public Vector3 g09BattlePos = new Vector3(13.6f, 23.23f, 20.0f);
	[HideInInspector]
	public Vector3 g09BattleTargetOffSet = new Vector3(0.7f, 1.78f, 3.87f);

	[HideInInspector]
	public Vector3 g10BattlePos = new Vector3(13.6f, 23.23f, 20.0f);
	[HideInInspector]
	public Vector3 g10BattleTargetOffSet = new Vector3(0.7f, 1.78f, 3.87f);

	[HideInInspector]
	public Vector3 DailyBattlePos = new Vector3(13.6f, 23.23f, 20.0f);
	[HideInInspector]
	public Vector3 DailyBattleTargetOffSet = new Vector3(0.7f, 1.78f, 3.87f);

	[HideInInspector]
	public Vector3 BossBattlePos = new Vector3(0.0f, 2.8f, 1.7f);
	[HideInInspector]
	public Vector3 BossBattleTargetOffSet = new Vector3(0.0f, 4.5f, 0.0f);

	/// <summary>
	/// Applied every frame in Run mode: yaw 0, pitch 24.81, distance 19.
	/// </summary>
	[HideInInspector]
	public Vector3 RunPos = new Vector3(0.0f, 24.81f, 19.0f);
	[HideInInspector]
	public Vector3 RunTargetOffSet = new Vector3(0.3f, 0.3f, 4.0f);

	[HideInInspector]
	public Vector3 CameraEffect1 = new Vector3(182.1f, 29.0f, 5.88f);
	[HideInInspector]
	public Vector3 CameraEffectOffSet1 = new Vector3(0.0f, 2.58f, 2.5f);

	[HideInInspector]
	public Vector3 CameraEffect2 = new Vector3(-3.8f, 14.1f, 10.4f);
	[HideInInspector]
	public Vector3 CameraEffectOffSet2 = new Vector3(0.7f, 1.78f, 3.87f);

	[HideInInspector]
	public Vector3 CameraEffect3 = new Vector3(182.7f, 14.1f, 2.65f);
	[HideInInspector]
	public Vector3 CameraEffectOffSet3 = new Vector3(0.15f, 2.17f, 3.84f);

	[HideInInspector]
	public Vector3 CameraEffect4 = new Vector3(-3.8f, 14.1f, 15.4f);
	[HideInInspector]
	public Vector3 CameraEffectOffSet4 = new Vector3(0.7f, 2.0f, 3.87f);

	[HideInInspector]
	public Vector3 CameraEffect5 = new Vector3(182.1f, 29.0f, 3.6f);
	[HideInInspector]
	public Vector3 CameraEffectOffSet5 = new Vector3(0.7f, -0.1f, 3.87f);

	[HideInInspector]
	public Vector3 CameraEffect6 = new Vector3(125.2f, 20.4f, 6.4f);
	[HideInInspector]
	public Vector3 CameraEffectOffSet6 = new Vector3(0.6f, 1.0f, 0.0f);

	[HideInInspector]
	public Vector3 CameraEffect7 = new Vector3(182.1f, 29.0f, 5.88f);
	[HideInInspector]
	public Vector3 CameraEffectOffSet7 = new Vector3(0.0f, 2.58f, 2.5f);

	[HideInInspector]
	public Vector3 CameraEffect8 = new Vector3(0.0f, 0.0f, 0.0f);
	[HideInInspector]
	public Vector3 CameraEffectOffSet8 = new Vector3(0.0f, 0.0f, 0.0f);

	[HideInInspector]
	public Vector3 CameraEffect9 = new Vector3(0.0f, 0.0f, 0.0f);
	[HideInInspector]
	public Vector3 CameraEffectOffSet9 = new Vector3(0.0f, 0.0f, 0.0f);

	[HideInInspector]
	public Vector3 CameraEffect10 = new Vector3(0.0f, 0.0f, 0.0f);
	[HideInInspector]
	public Vector3 CameraEffectOffSet10 = new Vector3(0.0f, 0.0f, 0.0f);

	[HideInInspector]
	public Vector3 CameraEffect11 = new Vector3(0.0f, 0.0f, 0.0f);
	[HideInInspector]
	public Vector3 CameraEffectOffSet11 = new Vector3(0.0f, 0.0f, 0.0f);

	[HideInInspector]
	public Vector3 CameraEffect12 = new Vector3(0.0f, 0.0f, 0.0f);
	[HideInInspector]
	public Vector3 CameraEffectOffSet12 = new Vector3(0.0f, 0.0f, 0.0f);

	[HideInInspector]
	public Vector3 CameraEffect13 = new Vector3(0.0f, 0.0f, 0.0f);
	[HideInInspector]
	public Vector3 CameraEffectOffSet13 = new Vector3(0.0f, 0.0f, 0.0f);

	[HideInInspector]
	public Vector3 CameraEffect14 = new Vector3(0.0f, 0.0f, 0.0f);
	[HideInInspector]
	public Vector3 CameraEffectOffSet14 = new Vector3(0.0f, 0.0f, 0.0f);

	[HideInInspector]
	public Vector3 CameraSlotZero = new Vector3(14.13f, 23.9f, 20.98f);
	[HideInInspector]
	public Vector3 CameraSlotZeroOffSet = new Vector3(0.19f, -2.99f, 11.0f);

	[HideInInspector]
	public Vector3 CameraSlotOne = new Vector3(-4.38f, 23.9f, 20.98f);
	[HideInInspector]
	public Vector3 CameraSlotOneOffSet = new Vector3(0.3f, -2.99f, 11.0f);

	[HideInInspector]
	public Vector3 CameraSlotTwo = new Vector3(12.09f, 23.9f, 20.98f);
	[HideInInspector]
	public Vector3 CameraSlotTwoOffSet = new Vector3(-1.6f, -2.99f, 11.0f);

	[HideInInspector]
	public Vector3 CameraSlotThree = new Vector3(-14.99f, 23.9f, 20.98f);
	[HideInInspector]
	public Vector3 CameraSlotThreeOffSet = new Vector3(0.17f, -2.99f, 11.0f);

	/// <summary>
	/// Smoothed state carried between frames and advanced only in LateUpdate's follow branch and
	/// Update's focal-point lerp.
	/// </summary>
	private Quaternion _oldRotation = new Quaternion();
	/// <summary>
	/// x is yaw and y is pitch, fed to Quaternion.Euler as (y, x, 0).
	/// </summary>
	private Vector2 _angle = new Vector2();
	private Vector3 _oldTargetPos = new Vector3();
	private bool _controllable = true;
	private string _fpsString = "0";
	private string _szVersionString = string.Empty;
	private string _rotString = string.Empty;

	Vector3 originalPos = Vector3.zero;
	/// <summary>
	/// When false, LateUpdate returns at once, so the camera holds still while Update keeps moving
	/// the focal point.
	/// </summary>
	bool isFollow = true;

	/// <summary>
	/// In this class it gates only scroll-wheel zoom in Update.
	/// </summary>
	public bool Controllable
	{
		get
		{
			return _controllable;
		}
		set
		{
			_controllable = value;
		}
	}

	protected string _strDString = string.Empty;
	public string DString
	{
		get
		{
			return _strDString;
		}
		set
		{
			_strDString = value;
		}
	}

	#endregion
}
