/*
 * Wraps Unity's Input in a lazily created singleton that turns keys, mouse buttons, axes and
 * on-screen buttons into per-frame states and game-key queries. GetInputState samples keys,
 * buttons and axes into the current-state arrays, and the queries compare current with last to
 * find press and release edges. ResetInputState then shifts current into last and clears it, so it
 * must come after the frame's queries. On-screen buttons come from SetScreenInput instead of
 * sampling. Game keys resolve through two physical mapping sets and three screen mapping sets, and
 * a game-key press starts a dead-key record that Update advances while the key is held.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class InputManager
{
	/// <summary>
	/// Single shared instance, created on the first Instance() call and dropped by DeleteInstance.
	/// </summary>
	private static InputManager mInstance_ = null;

	/// <summary>
	/// Two-level state per input slot; edges come from comparing a current array of these with a
	/// last array.
	/// </summary>
	[Serializable]
	public enum EState
	{
		None = 0,
		Pressed,
	}

	/// <summary>
	/// Sentinel position that GetMousePosition returns when input is blocked or no touch exists.
	/// </summary>
	public static readonly Vector2 GHOST_POINT = new Vector2(-9999f, -9999f);
	/// <summary>
	/// Sentinel that GetMousePosXYZ returns while the shared instance is blocked.
	/// </summary>
	private static readonly Vector3 GHOST_POINT_XYZ = new Vector3(-9999f, -9999f, 0f);
	/// <summary>
	/// Number of physical key sets; it also bounds the valid indices for GetGameKeyMapping and
	/// ApplyGameKeyMapping.
	/// </summary>
	public const int KEY_SET_COUNT = 2;
	/// <summary>
	/// Number of screen-key sets checked for each game key.
	/// </summary>
	public const int SCREEN_KEY_SET_COUNT = 3;

	/// <summary>
	/// Axis names that GetInputState reads through Input.GetAxis.
	/// </summary>
	private const string SCROLL_WHEEL_INPUT_NAME = "Mouse ScrollWheel";
	private const string MOUSE_X_INPUT_NAME = "Mouse X";
	private const string MOUSE_Y_INPUT_NAME = "Mouse Y";
	private const string KEY_X_INPUT_NAME = "Horizontal";
	private const string KEY_Y_INPUT_NAME = "Vertical";

	/// <summary>
	/// When set, most queries return false, zero or a sentinel, including the _Force ones;
	/// SetScreenInput, IsScreenInputPress and GetTouches ignore it.
	/// </summary>
	private bool mBlockInput;
	/// <summary>
	/// Set by ResetInputAxes; until the next ResetInputState clears it, the raw key, mouse and axis
	/// queries report nothing, while the game-key and _Force queries ignore it.
	/// </summary>
	private bool mResetInputAxes;
	private int mKeyCodeCount;
	/// <summary>
	/// Every KeyCode value; position i here matches position i in mInputDPadState and
	/// mInputDPadLastState.
	/// </summary>
	private KeyCode[] mKeyCode;
	private int mMouseButtonCount;
	/// <summary>
	/// GetInputState fills position i of the mouse state arrays from button mMouseButton[i], while
	/// IsMousePressed and its relatives index by (int)button, so the two agree when each enum value
	/// equals its position.
	/// </summary>
	private int[] mMouseButton;
	private InputManager.EState[] mInputDPadState;
	private InputManager.EState[] mInputDPadLastState;
	private int mScreenInputCount;
	/// <summary>
	/// Every EScreenKey value; the screen state arrays are sized from this but indexed by
	/// (int)EScreenKey.
	/// </summary>
	private EScreenKey[] mScreenInputKeyCode;
	/// <summary>
	/// Current on-screen button state, written only by SetScreenInput and ResetScreenInputState;
	/// ResetInputState copies it to the last-state array without clearing it, so a held screen
	/// button stays pressed across frames.
	/// </summary>
	private InputManager.EState[] mScreenDPadState;
	private InputManager.EState[] mScreenDPadLastState;
	private InputManager.EState[] mMouseButtonState;
	private InputManager.EState[] mMouseButtonLastState;
	private float mMouseScollWheelValue;
	private float mMouseMoveXValue;
	private float mMouseMoveYValue;
	private float mKeyMoveXValue;
	private float mKeyMoveYValue;
	/// <summary>
	/// Physical key sets; any set that maps a game key can trigger it.
	/// </summary>
	private GameKeyMapping[] mGameKeyMapping;
	/// <summary>
	/// Screen-key sets, checked after the physical sets.
	/// </summary>
	private ScreenToGameKeyMapping[] mScreenToGameKeyMapping;
	/// <summary>
	/// Game keys held since their press edge, each with its DeadInputKey record; GetInputState adds
	/// entries and Update removes them once the key is no longer down.
	/// </summary>
	private Dictionary<EGameKey, DeadInputKey> mDeadKeyDict;

	/// <summary>
	/// Delegates to InputDefine and ignores the block flag.
	/// </summary>
	public virtual KeyCode GetNowAcceptGameKeyDown()
	{
		return InputDefine.GetOneKeyDown();
	}

	public virtual GameKeyMapping GetGameKeyMapping(int index)
	{
		// Returns the stored mapping object itself, so changes to it change input directly; an
		// out-of-range index gives null.
		if (index >= 0 && index < KEY_SET_COUNT)
		{
			return this.mGameKeyMapping[index];
		}
		return null;
	}

	public virtual GameKeyMapping GetGameKeyMappingClone(int index)
	{
		// An out-of-range index still yields a new mapping without SetFromMapping applied, rather
		// than null.
		GameKeyMapping ret = new GameKeyMapping();
		if (index >= 0 && index < KEY_SET_COUNT)
		{
			ret.SetFromMapping(this.mGameKeyMapping[index]);
		}
		return ret;
	}

	public virtual bool ApplyGameKeyMapping(int index, GameKeyMapping keyMapping)
	{
		if (index < 0 || index >= KEY_SET_COUNT)
		{
			return false;
		}
		if (keyMapping == null)
		{
			return false;
		}
		// Copies into the existing slot instead of replacing the reference, so objects obtained
		// from GetGameKeyMapping keep tracking the active set.
		this.mGameKeyMapping[index].SetFromMapping(keyMapping);
		return true;
	}

	public virtual bool IsBlock()
	{
		return this.mBlockInput;
	}

	/// <summary>
	/// Sampling in GetInputState continues while blocked, so the stored state stays current for
	/// when the block is lifted.
	/// </summary>
	public virtual void SetBlock(bool block)
	{
		this.mBlockInput = block;
	}

	public InputManager()
	{
		int i;

		mBlockInput = false;
		mResetInputAxes = false;

		// The arrays are built from enum values in a nested chain; if any lookup fails, every
		// later field in the chain stays null or zero.
		mKeyCode = Enum.GetValues(typeof(KeyCode)) as KeyCode[];
		if (mKeyCode == null)
		{
			DebugLog.Error("Can not get key code!!");
		} else
		{
			mKeyCodeCount = mKeyCode.Length;

			mMouseButton = Enum.GetValues(typeof(EUnityMouseBtn)) as int[];
			if (mMouseButton == null) {
				DebugLog.Error("Can not get mouse code!!");
			} else
			{
				mMouseButtonCount = mMouseButton.Length;

				mInputDPadState = new InputManager.EState[mKeyCodeCount];
				mInputDPadLastState = new InputManager.EState[mKeyCodeCount];
				for (i = 0; i < mKeyCodeCount; ++i)
				{
					mInputDPadLastState[i] = InputManager.EState.None;
					mInputDPadState[i] = InputManager.EState.None;
				}

				mScreenInputKeyCode = Enum.GetValues(typeof(EScreenKey)) as EScreenKey[];
				if (mScreenInputKeyCode == null)
				{
					DebugLog.Error("Can not get screen input key code!!");
				} else
				{
					mScreenInputCount = mScreenInputKeyCode.Length;

					mScreenDPadState = new InputManager.EState[mScreenInputCount];
					mScreenDPadLastState = new InputManager.EState[mScreenInputCount];
					for (i = 0; i < mScreenInputCount; ++i)
					{
						mScreenDPadState[i] = InputManager.EState.None;
						mScreenDPadLastState[i] = InputManager.EState.None;
					}

					mMouseButtonState = new InputManager.EState[mMouseButtonCount];
					mMouseButtonLastState = new InputManager.EState[mMouseButtonCount];
					for (i = 0; i < mMouseButtonCount; ++i)
					{
						mMouseButtonState[i] = InputManager.EState.None;
						mMouseButtonLastState[i] = InputManager.EState.None;
					}
					mMouseScollWheelValue = 0;
					mMouseMoveXValue = 0;
					mMouseMoveYValue = 0;

					mKeyMoveXValue = 0;
					mKeyMoveYValue = 0;

					mGameKeyMapping = new GameKeyMapping[KEY_SET_COUNT];
					for (i = 0; i < mGameKeyMapping.Length; i++)
					{
						mGameKeyMapping[i] = new GameKeyMapping();
					}

					mScreenToGameKeyMapping = new ScreenToGameKeyMapping[SCREEN_KEY_SET_COUNT];
					for (i = 0; i < mScreenToGameKeyMapping.Length; i++)
					{
						mScreenToGameKeyMapping[i] = new ScreenToGameKeyMapping();
					}

					mDeadKeyDict = new Dictionary<EGameKey, DeadInputKey>();
				}
			}
		}
	}

	/// <summary>
	/// Creates the instance on the first call; the static GetMousePosition and GetMousePosXYZ also
	/// go through here.
	/// </summary>
	public static InputManager Instance()
	{
		if (mInstance_ == null)
		{
			mInstance_ = new InputManager();
		}
		return mInstance_;
	}

	/// <summary>
	/// The next Instance() call builds a fresh manager whose mapping sets stay unfilled until
	/// Initialize runs again.
	/// </summary>
	public static void DeleteInstance()
	{
		if (mInstance_ != null)
		{
			mInstance_ = null;
		}
	}

	public static bool IsLoadInstance()
	{
		return mInstance_ != null;
	}

	/// <summary>
	/// Copies default set i from GameDefault into slot i of each mapping array; the constructor
	/// only creates new GameKeyMapping objects, so call this afterwards.
	/// </summary>
	public virtual void Initialize()
	{
		// Key.
		for (int i = 0; i < mGameKeyMapping.Length; i++)
		{
			mGameKeyMapping[i].SetFromMapping(GameDefault.GetGameKeySet(i));
		}
		for (int i = 0; i < mScreenToGameKeyMapping.Length; i++)
		{
			mScreenToGameKeyMapping[i].SetFromMapping(GameDefault.GetScreenToGameKeySet(i));
		}
	}

	/// <summary>
	/// Advances each dead key while its game key is still held and drops the rest.
	/// </summary>
	public virtual void Update(float deltaTime)
	{
		{
			// Keys are collected and removed after the loop because removing from a Dictionary
			// during enumeration makes MoveNext throw; the list is only allocated when something
			// must go.
			List<EGameKey> mKeyToDelete = null;
			Dictionary<EGameKey, DeadInputKey>.Enumerator it = mDeadKeyDict.GetEnumerator();
			while (it.MoveNext())
			{
				DeadInputKey inputKey = it.Current.Value;
				if (this.GetGameKeyDown(inputKey.GetKey()))
				{
					inputKey.Update(deltaTime);
				} else
				{
					// Delete key.
					if (mKeyToDelete == null)
					{
						mKeyToDelete = new List<EGameKey>();
					}
					mKeyToDelete.Add(inputKey.GetKey());
				}
			}
			if (mKeyToDelete != null)
			{
				for (int i = 0; i < mKeyToDelete.Count; i++)
				{
					mDeadKeyDict.Remove(mKeyToDelete[i]);
				}
			}
		}
	}

	//
	// Core.
	//

	public virtual void GetInputState()
	{
		int i;

		// Key
		if (mInputDPadState != null)
		{
			for (i = 0; i < mKeyCodeCount; ++i)
			{
				// Level state only; press edges come from comparing against mInputDPadLastState,
				// which ResetInputState fills.
				mInputDPadState[i] = (!Input.GetKey(mKeyCode[i])) ? InputManager.EState.None : InputManager.EState.Pressed;
			}
		}

		// Tries game key values 0 to 4; GetGameKeyPressed rejects 0, so only 1 to 4 can start a
		// dead key, and a new press replaces any existing record for that key.
		for (i = 0; i < 5; i++)
		{
			EGameKey key = (EGameKey)i;
			if (this.GetGameKeyPressed(key))
			{
				// Start deadkey count.
				DeadInputKey deadKey = new DeadInputKey();
				deadKey.Begin(key);
				mDeadKeyDict[key] = deadKey;
			}
		}

		// Mouse
		for (i = 0; i < mMouseButtonCount; ++i)
		{
			mMouseButtonState[i] = (!Input.GetMouseButton(mMouseButton[i])) ? InputManager.EState.None : InputManager.EState.Pressed;
		}

		// Other
		mMouseScollWheelValue = Input.GetAxis(InputManager.SCROLL_WHEEL_INPUT_NAME);
		// Axis values stay valid only until ResetInputState zeroes them, so reading them after
		// that in the same frame gives 0.
		mMouseMoveXValue = Input.GetAxis(InputManager.MOUSE_X_INPUT_NAME);
		mMouseMoveYValue = Input.GetAxis(InputManager.MOUSE_Y_INPUT_NAME);
		mKeyMoveXValue = Input.GetAxis(InputManager.KEY_X_INPUT_NAME);
		mKeyMoveYValue = Input.GetAxis(InputManager.KEY_Y_INPUT_NAME);
	}

	/// <summary>
	/// Releases every on-screen button; ResetInputState never clears the current screen state
	/// itself.
	/// </summary>
	public virtual void ResetScreenInputState()
	{
		if (mScreenDPadState != null)
		{
			for (int i = 0; i < mScreenInputCount; ++i)
			{
				mScreenDPadState[i] = InputManager.EState.None;
			}
		}
	}

	public virtual void ResetInputState()
	{
		int i;

		// A pending ResetInputAxes runs before the shift, leaving mouse current and last both
		// None; a button held through the reset then reads as newly pressed next frame, while key
		// states shift as usual.
		if (IsResetInputAxes())
		{
			ResetInputReal();
		}
		SetResetInputAxes(false);

		// Key
		if (mInputDPadState != null)
		{
			// Example: a key sampled down this frame has current Pressed; after this loop last is
			// Pressed and current None, so if it is still down next frame GetKeyPressed_Force sees
			// Pressed over Pressed and returns false.
			for (i = 0; i < mKeyCodeCount; ++i)
			{
				mInputDPadLastState[i] = mInputDPadState[i];
				mInputDPadState[i] = InputManager.EState.None;
			}
		}

		// Copies only; the current screen state stays as SetScreenInput left it.
		if (mScreenDPadState != null)
		{
			for (i = 0; i < mScreenInputCount; ++i)
			{
				mScreenDPadLastState[i] = mScreenDPadState[i];
			}
		}

		// Mouse
		for (i = 0; i < mMouseButtonCount; ++i)
		{
			mMouseButtonLastState[i] = mMouseButtonState[i];
			mMouseButtonState[i] = InputManager.EState.None;
		}

		// Other
		mMouseScollWheelValue = 0;
		mMouseMoveXValue = 0;
		mMouseMoveYValue = 0;
		mKeyMoveXValue = 0;
		mKeyMoveYValue = 0;
	}

	/// <summary>
	/// Only sets the flag; the real clearing happens in the next ResetInputState, and until then
	/// the flag silences the raw key, mouse and axis queries.
	/// </summary>
	public virtual void ResetInputAxes()
	{
		SetResetInputAxes(true);
	}

	private void ResetInputReal()
	{
		for (int i = 0; i < mMouseButtonCount; ++i)
		{
			mMouseButtonLastState[i] = InputManager.EState.None;
			mMouseButtonState[i] = InputManager.EState.None;
		}
		mMouseScollWheelValue = 0;
		mMouseMoveXValue = 0;
		mMouseMoveYValue = 0;
		mKeyMoveXValue = 0;
		mKeyMoveYValue = 0;
		// Also zeroes Unity's own axis values so the next sample starts from rest.
		Input.ResetInputAxes();
	}

	private bool IsResetInputAxes()
	{
		return mResetInputAxes;
	}

	private void SetResetInputAxes(bool reset)
	{
		mResetInputAxes = reset;
	}

	public virtual void OnChangeScene()
	{
	}

	private bool IsValidGameKey(EGameKey key)
	{
		// Accepts 1 to 4; 0 and anything from 5 up are rejected.
		return (int)key > 0 && (int)key < 5;
	}

	private bool IsValidMouseButton(int key)
	{
		// The index must fall inside the arrays sized from EUnityMouseBtn.
		return key >= 0 && key < mMouseButtonCount;
	}

	public virtual bool IsDeadKey(EGameKey key)
	{
		return mDeadKeyDict.ContainsKey(key);
	}

	/// <summary>
	/// Returns the stored record, or null when the key has not been held since a press edge.
	/// </summary>
	public virtual DeadInputKey GetDeadKey(EGameKey key)
	{
		if (mDeadKeyDict.ContainsKey(key))
		{
			return mDeadKeyDict[key];
		}
		return null;
	}

	/// <summary>
	/// True when any touch began this frame; ignores the pending-reset flag.
	/// </summary>
	public virtual bool IsAnyTouch()
	{
		if (mBlockInput)
		{
			return false;
		}

		foreach (Touch t in Input.touches)
		{
			if (t.phase == TouchPhase.Began)
			{
				return true;
			}
		}
		
		return false;
	}
	
	//
	// GameKey / ScreenKey.
	//
	// Common.
	//

	public virtual bool GetGameKeyPressed(EGameKey key)
	{
		// Press edge for a game key: physical keys through Unity's GetKeyDown, screen keys through
		// current Pressed over last None; one matching set is enough, and sets mapping the key to
		// None are skipped.
		if (mBlockInput)
		{
			return false;
		}

		if (!this.IsValidGameKey(key))
		{
			return false;
		}

		// Try physical key first.
		for (int i = 0; i < mGameKeyMapping.Length; i++)
		{
			KeyCode code = mGameKeyMapping[i].GetKey(key);
			if (code == KeyCode.None)
			{
				continue;
			}
			if (Input.GetKeyDown(code))
			{
				return true;
			}
		}
		// Try screen key.
		for (int i = 0; i < mScreenToGameKeyMapping.Length; i++)
		{
			EScreenKey screenKey = mScreenToGameKeyMapping[i].GetKey(key);
			if (screenKey == EScreenKey.None)
			{
				continue;
			}
			// Because this uses the stored arrays, it fires only between SetScreenInput(press) and
			// the next ResetInputState.
			if (mScreenDPadState[(int)screenKey] == EState.Pressed && mScreenDPadLastState[(int)screenKey] == EState.None)
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Mirror of GetGameKeyPressed: GetKeyUp for physical keys, and current None over last Pressed
	/// for screen keys.
	/// </summary>
	public virtual bool GetGameKeyRelease(EGameKey key)
	{
		if (mBlockInput)
		{
			return false;
		}
		
		if (!this.IsValidGameKey(key))
		{
			return false;
		}
		
		// Try physical key first.
		for (int i = 0; i < mGameKeyMapping.Length; i++)
		{
			KeyCode code = mGameKeyMapping[i].GetKey(key);
			if (code == KeyCode.None)
			{
				continue;
			}
			if (Input.GetKeyUp(code))
			{
				return true;
			}
		}
		// Try screen key.
		for (int i = 0; i < mScreenToGameKeyMapping.Length; i++)
		{
			EScreenKey screenKey = mScreenToGameKeyMapping[i].GetKey(key);
			if (screenKey == EScreenKey.None)
			{
				continue;
			}
			if (mScreenDPadState[(int)screenKey] == EState.None && mScreenDPadLastState[(int)screenKey] == EState.Pressed)
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// Walks every EGameKey value; values that the game-key queries reject simply report false.
	/// </summary>
	public virtual bool IsAnyGameKeyTrigger()
	{
		foreach (EGameKey key in Enum.GetValues(typeof(EGameKey)))
		{
			if (GetGameKeyPressed(key) || GetGameKeyRelease(key))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Held state: any mapped physical key is down, or any mapped screen key is currently Pressed.
	/// </summary>
	public virtual bool GetGameKeyDown(EGameKey key)
	{
		if (mBlockInput)
		{
			return false;
		}
		
		if (!this.IsValidGameKey(key))
		{
			return false;
		}
		
		// Try physical key first.
		for (int i = 0; i < mGameKeyMapping.Length; i++)
		{
			KeyCode code = mGameKeyMapping[i].GetKey(key);
			if (code == KeyCode.None)
			{
				continue;
			}
			if (Input.GetKey(code))
			{
				return true;
			}
		}
		// Try screen key.
		for (int i = 0; i < mScreenToGameKeyMapping.Length; i++)
		{
			EScreenKey screenKey = mScreenToGameKeyMapping[i].GetKey(key);
			if (screenKey == EScreenKey.None)
			{
				continue;
			}
			if (GetScreenInputState(screenKey) == EState.Pressed)
			{
				return true;
			}
		}

		return false;
	}

	/// <summary>
	/// True whenever no mapped key is held, not only on the frame of release; GetGameKeyRelease
	/// gives that edge. A block or an invalid key gives false.
	/// </summary>
	public virtual bool GetGameKeyUp(EGameKey key)
	{
		if (mBlockInput)
		{
			return false;
		}
		
		if (!this.IsValidGameKey(key))
		{
			return false;
		}
		
		// Try physical key first.
		for (int i = 0; i < mGameKeyMapping.Length; i++)
		{
			KeyCode code = mGameKeyMapping[i].GetKey(key);
			if (code == KeyCode.None)
			{
				continue;
			}
			if (Input.GetKey(code))
			{
				return false;
			}
		}
		// Try screen key.
		for (int i = 0; i < mScreenToGameKeyMapping.Length; i++)
		{
			EScreenKey screenKey = mScreenToGameKeyMapping[i].GetKey(key);
			if (screenKey == EScreenKey.None)
			{
				continue;
			}
			if (GetScreenInputState(screenKey) == EState.Pressed)
			{
				return false;
			}
		}

		return true;
	}

	//
	// ko ko kara, ScreenKey.
	//

	private bool IsValidScreenKey(EScreenKey key)
	{
		// Same 1 to 4 range as game keys; screen-key calls with other values do nothing or report
		// None.
		return (int)key > 0 && (int)key < 5;
	}
	
	/// <summary>
	/// Writes the current state only; the last state follows at the next ResetInputState, which is
	/// what lets GetGameKeyPressed see a one-frame edge.
	/// </summary>
	public virtual void SetScreenInput(EScreenKey screenKey, bool press)
	{
		if (!this.IsValidScreenKey(screenKey))
		{
			return;
		}
		if (press)
		{
			mScreenDPadState[(int)screenKey] = EState.Pressed;
		} else
		{
			mScreenDPadState[(int)screenKey] = EState.None;
		}
	}

	public virtual bool IsScreenInputPress(EScreenKey screenKey)
	{
		if (!this.IsValidScreenKey(screenKey))
		{
			return false;
		}
		return mScreenDPadState[(int)screenKey] == EState.Pressed;
	}

	private EState GetScreenInputState(EScreenKey screenKey)
	{
		if (!this.IsValidScreenKey(screenKey))
		{
			return EState.None;
		}
		return mScreenDPadState[(int)screenKey];
	}

	//
	// Same as unity.
	//

	public static Vector2 GetMousePosition()
	{
		// A static method, so it reads the shared instance's block flag and creates the instance
		// if needed.
		if (InputManager.Instance().IsBlock())
		{
			return InputManager.GHOST_POINT;
		}
		// With a touch, returns its position when it has just begun and Input.mousePosition
		// otherwise; with no touch, returns the sentinel even when a mouse is present.
		if (Input.touchCount > 0)
		{
			if (Input.touches[0].phase != TouchPhase.Began)
			{
				return new Vector2(Input.mousePosition.x, Input.mousePosition.y);
			}
			return Input.touches[0].position;
		}
		return InputManager.GHOST_POINT;
	}

	/// <summary>
	/// Unfiltered: ignores the block flag.
	/// </summary>
	public static Touch[] GetTouches()
	{
		return Input.touches;
	}

	/// <summary>
	/// Input.GetTouch takes an index, not a finger id. This gives the index of the current touch
	/// with that finger id, or -1 when none has it.
	/// </summary>
	public static int GetTouchIndex(int fingerId)
	{
		for (int i = 0; i < Input.touchCount; ++i)
		{
			if (Input.GetTouch(i).fingerId == fingerId)
				return i;
		}
		return -1;
	}

	public virtual bool IsAnyKeyPressed()
	{
		if (mBlockInput)
		{
			return false;
		}
		if (this.IsResetInputAxes())
		{
			return false;
		}
		// Asks Unity directly for every KeyCode, unlike IsAnyKeyPressed_Force, which reads the
		// sampled arrays.
		for (int i = 0; i < mKeyCode.Length; ++i)
		{
			if (Input.GetKeyDown(mKeyCode[i]))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Raw Unity queries gated by the block flag and a pending axes reset; they do not read the
	/// sampled arrays.
	/// </summary>
	public virtual bool GetKeyPressed(KeyCode keyCode)
	{
		return !this.IsBlock() && !this.IsResetInputAxes() && Input.GetKeyDown(keyCode);
	}

	public virtual bool GetKeyRelease(KeyCode keyCode)
	{
		return !this.IsBlock() && !this.IsResetInputAxes() && Input.GetKeyUp(keyCode);
	}

	public virtual bool GetKeyHold(KeyCode keyCode)
	{
		return !this.IsBlock() && !this.IsResetInputAxes() && Input.GetKey(keyCode);
	}

	public virtual float GetKeyMoveX()
	{
		return (!this.IsBlock() && !this.IsResetInputAxes()) ? mKeyMoveXValue : 0.0f;
	}

	public virtual float GetKeyMoveY()
	{
		return (!this.IsBlock() && !this.IsResetInputAxes()) ? mKeyMoveYValue : 0.0f;
	}

	/// <summary>
	/// The _Force variants skip the pending-reset check but still honour the block flag, and they
	/// read the sampled arrays, so GetInputState must have run this frame.
	/// </summary>
	public virtual bool IsAnyKeyPressed_Force()
	{
		if (IsBlock())
		{
			return false;
		}
		for (int i = 0; i < mKeyCodeCount; i++)
		{
			if (GetKeyPressed_Force(mKeyCode[i]))
			{
				return true;
			}
		}
		return false;
	}

	public virtual bool GetKeyPressed_Force(KeyCode keyCode)
	{
		if (IsBlock())
		{
			return false;
		}
		// Looks up by the KeyCode's position in mKeyCode. A key not in the array gives false.
		var index = Array.IndexOf(mKeyCode, keyCode);
		if (index < 0 || index >= mInputDPadState.Length)
		{
			return false;
		}
		// Press edge: Pressed in this sample and None in the previous one.
		var ret = mInputDPadState[index] == InputManager.EState.Pressed;
		if (ret)
		{
			ret = mInputDPadLastState[index] == InputManager.EState.None;
		}
		return ret;
	}

	public virtual bool IsAnyMousePressed()
	{
		if (IsBlock())
		{
			return false;
		}
		if (IsResetInputAxes())
		{
			return false;
		}
		for (int i = 0; i < mMouseButtonCount; ++i)
		{
			// True when the left, right or middle button has a press edge this frame; with no
			// mouse buttons it returns false.
			if (IsMousePressed(EUnityMouseBtn.Left) || IsMousePressed(EUnityMouseBtn.Right) || IsMousePressed(EUnityMouseBtn.Middle))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// An instance method, but it checks the shared instance's block flag rather than this
	/// object's.
	/// </summary>
	public virtual Vector3 GetMousePosXYZ()
	{
		if (InputManager.Instance().IsBlock())
		{
			return GHOST_POINT_XYZ;
		}
		return Input.mousePosition;
	}

	public virtual bool IsMousePressed(EUnityMouseBtn button)
	{
		if (IsBlock())
		{
			return false;
		}
		if (IsResetInputAxes())
		{
			return false;
		}
		// The enum value is used directly as the array index.
		var index = (int)button;
		if (!IsValidMouseButton(index))
		{
			return false;
		}
		var ret = mMouseButtonState[index] == InputManager.EState.Pressed;
		if (ret)
		{
			ret = mMouseButtonLastState[index] == InputManager.EState.None;
		}
		return ret;
	}

	public virtual bool IsMouseRelease(EUnityMouseBtn button)
	{
		if (IsBlock())
		{
			return false;
		}
		if (IsResetInputAxes())
		{
			return false;
		}
		var index = (int)button;
		if (!IsValidMouseButton(index))
		{
			return false;
		}
		// Example: a button let go this frame reads None over Pressed and returns true; after the
		// next ResetInputState it reads None over None and returns false.
		var ret = mMouseButtonState[index] == InputManager.EState.None;
		if (ret)
		{
			ret = mMouseButtonLastState[index] == InputManager.EState.Pressed;
		}
		return ret;
	}

	/// <summary>
	/// Level check; true for every frame the button was down in the latest sample.
	/// </summary>
	public virtual bool IsMouseHold(EUnityMouseBtn button)
	{
		if (IsBlock())
		{
			return false;
		}
		if (IsResetInputAxes())
		{
			return false;
		}
		var index = (int)button;
		if (IsValidMouseButton(index))
		{
			return mMouseButtonState[index] == InputManager.EState.Pressed;
		}
		return false;
	}

	/// <summary>
	/// Values sampled in GetInputState; zero when blocked, while a reset is pending, or after
	/// ResetInputState.
	/// </summary>
	public virtual float GetMouseScrollWheel()
	{
		return (!this.IsBlock() && !this.IsResetInputAxes()) ? mMouseScollWheelValue : 0.0f;
	}

	public virtual float GetMouseMoveX()
	{
		return (!this.IsBlock() && !this.IsResetInputAxes()) ? mMouseMoveXValue : 0.0f;
	}

	public virtual float GetMouseMoveY()
	{
		return (!this.IsBlock() && !this.IsResetInputAxes()) ? mMouseMoveYValue : 0.0f;
	}

	public virtual bool IsAnyMousePressed_Force()
	{
		if (IsBlock())
		{
			return false;
		}
		for (int i = 0; i < mMouseButtonCount; ++i)
		{
			if (IsMousePressed_Force(EUnityMouseBtn.Left) || IsMousePressed_Force(EUnityMouseBtn.Right) || IsMousePressed_Force(EUnityMouseBtn.Middle))
			{
				return true;
			}
		}
		return false;
	}

	/// <summary>
	/// Same edge test as IsMousePressed, without the pending-reset check.
	/// </summary>
	public virtual bool IsMousePressed_Force(EUnityMouseBtn button)
	{
		if (IsBlock())
		{
			return false;
		}
		var index = (int)button;
		if (!IsValidMouseButton(index))
		{
			return false;
		}
		var ret = mMouseButtonState[index] == InputManager.EState.Pressed;
		if (ret)
		{
			ret = mMouseButtonLastState[index] == InputManager.EState.None;
		}
		return ret;
	}

	/// <summary>
	/// Checks the mouse first, and the keys only when no mouse edge was found.
	/// </summary>
	public virtual bool IsAnyKeyOrMousePressed_Force()
	{
		var ret = IsAnyMousePressed_Force();
		if (!ret)
		{
			ret = IsAnyKeyPressed_Force();
		}
		return ret;
	}

	public virtual void Main()
	{
	}
}
