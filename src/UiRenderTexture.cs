/*
 * Renders a 3D preview of a craft, a character and a pet into a render texture displayed by
 * mRenderBox. Init creates a root object and a camera, both offset by mBindPosition, so several
 * previews can sit apart in one scene. The Show methods reuse an object cached under each id or
 * create one, parent it to the root and reset its rotation. Tick spins the models while SetRotate
 * is in effect and eases them back after Reset, and Draw bobs the craft vertically. Release
 * destroys the models, and Destory also frees the render texture and the root.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;
[Serializable]
public class UiRenderTexture : UiControl
{
	public int TEXTURE_WIDTH;

	public int TEXTURE_HEIGHT;

	public readonly float PET_TURN;

	/// <summary>
	/// Shared by all instances. Each Init with a zero bind position takes its current value and
	/// raises it by 5.
	/// </summary>
	public static int offsetX;

	public const string PET_POS = "playermode/pet";

	public const int Interval = 5;

	public const string HEAD_CAM_POS = "playermode/camera/head camera";

	public bool mHeadOnly;

	public bool mDrift;

	/// <summary>
	/// The fraction of the remaining rotation closed on each tick after Reset.
	/// </summary>
	public float mRollBack;

	public Vector3 mBindPosition;

	public UiRenderBox mRenderBox;

	private RenderTexObject mRenderTexObj;

	private CraftObject mCurCraftObject;

	private System.Collections.Generic.List<CraftObject> mCacheCraftObjet;

	private CharacterObject mCurCharacterObject;

	private System.Collections.Generic.List<CharacterObject> mCacheCharacterObjet;

	private PetObject mCurPetObject;

	private System.Collections.Generic.List<PetObject> mCachePetObject;

	private Vector3 mCraftPosition;

	private Quaternion mCraftRotation;

	private Vector3 mCurCraftPosition;

	private Vector3 mCharacterPosition;

	private Quaternion mCharacterRotation;

	private Vector3 mPetPosition;

	private Quaternion mPetRotation;

	private GameObject _rootObj;

	private Vector3 _rootPos;

	private int mCraftCurId;

	private int mCharacterCurId;

	private int mPetCurId;

	/// <summary>
	/// Degrees added per tick about each model's spin axis while spinning; the sign sets the
	/// direction.
	/// </summary>
	private int mDir;

	/// <summary>
	/// True eases the models back to their rest rotations; false spins them by mDir.
	/// </summary>
	private bool mReset;

	private ECharAnim mCurAction;

	/// <summary>
	/// Accumulated tick time that drives the sine bob. It only advances when not in head-only mode.
	/// </summary>
	private float mTimePass;

	public UiRenderTexture()
	{
		TEXTURE_WIDTH = 128;
		TEXTURE_HEIGHT = 128;
		PET_TURN = 0.07f;
		mDrift = true;
		mRollBack = 0.1f;
		mBindPosition = Vector3.zero;
		mCacheCraftObjet = new System.Collections.Generic.List<CraftObject>();
		mCacheCharacterObjet = new System.Collections.Generic.List<CharacterObject>();
		mCachePetObject = new System.Collections.Generic.List<PetObject>();
		mCraftPosition = new Vector3(0.04366505f, 0.06306188f, 0.7023f);
		mCraftRotation = Quaternion.identity;
		mCurCraftPosition = Vector3.zero;
		mCharacterPosition = new Vector3(-0.1363349f, -0.1045117f, 1.7023f);
		// The product applies the right factor first: a 270° turn about x, then 17° about y.
		mCharacterRotation = Quaternion.AngleAxis((float)17, Vector3.up) * Quaternion.AngleAxis(270f, Vector3.right);
		mPetPosition = new Vector3(0.21f, 0.71f, 1.7f);
		mPetRotation = Quaternion.AngleAxis((float)17, Vector3.up) * Quaternion.AngleAxis(270f, Vector3.right);
		mCraftCurId = 1;
		mCharacterCurId = 1;
		mPetCurId = 1;
		mReset = true;
		mCurAction = ECharAnim.idle;
	}

	static UiRenderTexture()
	{
	}

	public virtual int GetCraftId()
	{
		return mCraftCurId;
	}

	public virtual int GetCharacterId()
	{
		return mCharacterCurId;
	}

	public virtual int GetPetId()
	{
		return mPetCurId;
	}

	public override void Init()
	{
		// A zero bind position gets an x shift from the shared counter. The first such instance
		// gets 0, the next 5, then 10, which keeps their models and cameras apart.
		if (mBindPosition == Vector3.zero)
		{
			mBindPosition.x = mBindPosition.x + offsetX;
			offsetX = checked(offsetX + 5);
		}
		if (!_rootObj)
		{
			_rootObj = new GameObject("Image_Root");
			// The root sits midway between the craft and character rest positions, plus the bind
			// offset, and the camera below is aimed at it.
			_rootPos = Vector3.Lerp(mCraftPosition, mCharacterPosition, 0.5f) + mBindPosition;
			_rootObj.transform.position = _rootPos;
		}
		// Without a render texture manager, mRenderTexObj stays null and no camera is set up.
		if (!(G.RenderTexMgr == null))
		{
			mRenderTexObj = G.RenderTexMgr.CreateRenderTexObject(TEXTURE_WIDTH, TEXTURE_HEIGHT, 24);
			// The control is resized to the texture size so the box shows it pixel for pixel.
			SetWidth(TEXTURE_WIDTH);
			SetHeight(TEXTURE_HEIGHT);
			mRenderBox.SetRect(GetX(), GetY(), GetWidth(), GetHeight());
			mRenderBox.SetTexture(mRenderTexObj.GetCamera().targetTexture);
			Camera camera = mRenderTexObj.GetCamera();
			camera.aspect = 1f;
			camera.orthographic = true;
			camera.orthographicSize = 0.65f;
			camera.clearFlags = CameraClearFlags.SolidColor;
			camera.farClipPlane = 5f;
			Transform transform = camera.transform;
			// The camera is first placed here only to aim it at the root with LookAt. It is then
			// moved to its final spot with that orientation kept, so it looks parallel to the
			// first line of sight rather than straight at the root.
			transform.position = new Vector3(0f, 0.3f, 3.2f) + mBindPosition;
			transform.LookAt(_rootPos);
			transform.position = new Vector3(0.084809f, 0.5151628f, 2.770653f) + mBindPosition;
		}
	}

	/// <summary>
	/// Deactivates the craft but keeps it cached, so showing the same id again reuses it.
	/// </summary>
	public virtual void HideCraft()
	{
		if (mCurCraftObject != null)
		{
			mCurCraftObject.SetActive(false);
			mCurCraftObject = null;
		}
	}

	public virtual void HideChar()
	{
		if (mCurCharacterObject != null)
		{
			mCurCharacterObject.SetActive(false);
			mCurCharacterObject = null;
		}
	}

	public virtual void HidePet()
	{
		if (mCurPetObject != null)
		{
			mCurPetObject.SetActive(false);
			mCurPetObject = null;
		}
	}

	/// <summary>
	/// Destroys every cached object and the current ones, and empties the caches. Later Show calls
	/// create objects again through UiObjectManager.
	/// </summary>
	public virtual void Release()
	{
		int num;
		num = 0;
		while (num < mCacheCharacterObjet.Count)
		{
			mCacheCharacterObjet[num].Destroy();
			num = checked(num + 1);
		}
		num = 0;
		while (num < mCacheCraftObjet.Count)
		{
			mCacheCraftObjet[num].Destroy();
			num = checked(num + 1);
		}
		num = 0;
		while (num < mCachePetObject.Count)
		{
			mCachePetObject[num].Destroy();
			num = checked(num + 1);
		}
		if (mCacheCraftObjet.Count > 0)
		{
			mCacheCraftObjet.Clear();
		}
		if (mCacheCharacterObjet.Count > 0)
		{
			mCacheCharacterObjet.Clear();
		}
		if (mCachePetObject.Count > 0)
		{
			mCachePetObject.Clear();
		}
		if (mCurCraftObject != null)
		{
			mCurCraftObject.Destroy();
			mCurCraftObject = null;
		}
		if (mCurCharacterObject != null)
		{
			mCurCharacterObject.Destroy();
			mCurCharacterObject = null;
		}
		if (mCurPetObject != null)
		{
			mCurPetObject.Destroy();
			mCurPetObject = null;
		}
	}

	/// <summary>
	/// Release runs first. Then the render texture is handed back to the manager by its id and the
	/// root object is destroyed.
	/// </summary>
	public virtual void Destory()
	{
		Release();
		if (mRenderTexObj != null)
		{
			G.RenderTexMgr.DeleteRenderTexObject(mRenderTexObj.GetID());
			mRenderTexObj = null;
		}
		if ((bool)_rootObj)
		{
			UnityEngine.Object.Destroy(_rootObj);
			_rootObj = null;
		}
	}

	public virtual void ShowCraft(int id)
	{
		// An id of 0 means no craft, so the current one is hidden.
		if (id == 0)
		{
			HideCraft();
			return;
		}
		if (mCurCraftObject != null)
		{
			mCurCraftObject.SetActive(false);
		}
		CraftObject craftObject = GetCacheCraft(id);
		if (craftObject == null)
		{
			// Each new craft is created once per id, cached, and its body node tilted 45° about z.
			// A cached craft keeps that tilt and is not tilted again.
			craftObject = UiObjectManager.CreateCraft(id);
			if (craftObject == null)
			{
				return;
			}
			mCacheCraftObjet.Add(craftObject);
			craftObject.GetCarBodyNode().Rotate(new Vector3(0f, 0f, 45f));
		}
		if (!(craftObject == null))
		{
			Vector3 position = mCraftPosition + mBindPosition;
			// When Draw has recorded a position, a newly shown craft takes it over, so swapping
			// crafts keeps the bob. Before any draw, the rest position plus the bind offset is
			// used.
			craftObject.SetPosition((!(mCurCraftPosition == Vector3.zero)) ? mCurCraftPosition : position);
			if (mDrift)
			{
				// The bob height is sin(mTimePass) × 0.03, so it swings between -0.03 and 0.03
				// with a period of about 6.28 s.
				craftObject.SetYPos(Mathf.Sin(mTimePass) * 0.03f);
			}
			craftObject.SetActive(true);
			mCurCraftObject = craftObject;
			mCurCraftObject.SetParent(_rootObj.transform);
			ResetRotation();
			mCraftCurId = id;
		}
	}

	public virtual void ShowCharacter(int id)
	{
		CharacterObject characterObject = GetCacheCharacter(id);
		if (characterObject == null)
		{
			characterObject = UiObjectManager.CreateCharacter(id);
			if (characterObject == null)
			{
				return;
			}
			mCacheCharacterObjet.Add(characterObject);
		}
		if (!(characterObject == null))
		{
			// Showing the character that is already current does nothing, so its animation is not
			// restarted.
			if (!RuntimeServices.EqualityOperator(mCurCharacterObject, characterObject))
			{
				if (mCurCharacterObject != null)
				{
					mCurCharacterObject.SetActive(false);
				}
				// The full view scales the character to 1.25. ShowHeadOnly leaves the scale as it
				// is.
				characterObject.SetLocalScale(new Vector3(1.25f, 1.25f, 1.25f));
				Vector3 position = mCharacterPosition + mBindPosition;
				characterObject.SetPosition(position);
				characterObject.SetActive(true);
				characterObject.PlayAnimation(mCurAction);
				mCurCharacterObject = characterObject;
				mCurCharacterObject.SetParent(_rootObj.transform);
				mCharacterCurId = id;
				ResetRotation();
			}
		}
	}

	public virtual void ShowHeadOnly(int id)
	{
		CharacterObject characterObject = GetCacheCharacter(id);
		if (characterObject == null)
		{
			characterObject = UiObjectManager.CreateCharacter(id);
			if (characterObject == null)
			{
				return;
			}
			mCacheCharacterObjet.Add(characterObject);
		}
		if (!(characterObject == null))
		{
			if (!RuntimeServices.EqualityOperator(mCurCharacterObject, characterObject))
			{
				if (mCurCharacterObject != null)
				{
					mCurCharacterObject.SetActive(false);
				}
				Vector3 position = mCharacterPosition + mBindPosition;
				characterObject.SetPosition(position);
				characterObject.SetActive(true);
				characterObject.PlayAnimation(mCurAction);
				mCurCharacterObject = characterObject;
				mCurCharacterObject.SetParent(_rootObj.transform);
				mCharacterCurId = id;
				// The head-only view narrows the orthographic size from 0.65 to 0.16. It moves the
				// camera onto the character's head camera node, turned -90° about y, and then
				// plays the drive animation.
				Camera camera = mRenderTexObj.GetCamera();
				camera.aspect = 1f;
				camera.orthographic = true;
				camera.orthographicSize = 0.16f;
				camera.clearFlags = CameraClearFlags.SolidColor;
				camera.farClipPlane = 5f;
				Transform transform = mCurCharacterObject.FindNode("playermode/camera/head camera");
				Transform transform2 = camera.transform;
				if (transform && transform2)
				{
					transform2.position = transform.position;
					transform2.rotation = transform.rotation * Quaternion.Euler(Vector3.up * -90f);
				}
				PlayAnimation(ECharAnim.drive);
			}
		}
	}

	public virtual void ShowPet(int id)
	{
		PetObject petObject = GetCachePet(id);
		if (petObject == null)
		{
			petObject = UiObjectManager.CreatePet(id);
			if (petObject == null)
			{
				return;
			}
			mCachePetObject.Add(petObject);
		}
		if (!(petObject == null))
		{
			if (!RuntimeServices.EqualityOperator(mCurPetObject, petObject))
			{
				if (mCurPetObject != null)
				{
					mCurPetObject.SetActive(false);
				}
				// The pet's position comes from the current character's pet node, so a character
				// must be shown before ShowPet.
				mPetPosition = mCurCharacterObject.FindNode("playermode/pet").position;
				petObject.SetPosition(mPetPosition);
				petObject.SetActive(true);
				petObject.SetRotation(petObject.GetOrgRotation());
				mCurPetObject = petObject;
				mCurPetObject.SetParent(_rootObj.transform);
				// This resets the craft and character to their rest rotations as well as the pet.
				ResetRotation();
				mCurPetObject.SetLocalScale(new Vector3(1.3f, 1.3f, 1.3f));
				mPetCurId = id;
			}
		}
	}

	public virtual void PlayAnimation(ECharAnim ani)
	{
		// The animation is remembered only when a character exists. Characters shown later start
		// with mCurAction.
		if (mCurCharacterObject != null)
		{
			mCurCharacterObject.PlayAnimation(ani);
			mCurAction = ani;
		}
	}

	public virtual void SetRotate(int dir)
	{
		mReset = false;
		mDir = dir;
	}

	public virtual void Reset()
	{
		mReset = true;
	}

	public virtual void ResetRotation()
	{
		if (mCurCraftObject != null)
		{
			mCurCraftObject.SetRotation(mCraftRotation);
		}
		if (mCurCharacterObject != null)
		{
			mCurCharacterObject.SetRotation(mCharacterRotation);
		}
		if (mCurPetObject != null)
		{
			mCurPetObject.SetRotation(mPetRotation);
		}
	}

	protected override void Draw(UiRenderState renderState)
	{
		Rect rect = GetRect();
		mRenderBox.SetRect(rect);
		mRenderBox.Render(renderState);
		// The bob is applied while drawing and saved in mCurCraftPosition for ShowCraft. A craft
		// with no native object is skipped.
		if (!mHeadOnly && mDrift && !(mCurCraftObject == null) && (bool)mCurCraftObject.GetNative())
		{
			mCurCraftObject.SetYPos(Mathf.Sin(mTimePass) * 0.03f);
			mCurCraftPosition = mCurCraftObject.GetPosition();
		}
	}

	public override void Tick(float deltaTime)
	{
		if (!mHeadOnly)
		{
			if (!mReset)
			{
				if (mCurCraftObject != null)
				{
					// The craft turns about its local up axis, the character about world up, and
					// the pet about its local forward axis.
					mCurCraftObject.GetNative().Rotate(Vector3.up * mDir);
				}
				if (mCurCharacterObject != null)
				{
					mCurCharacterObject.GetNative().Rotate(Vector3.up * mDir, Space.World);
				}
				if (mCurPetObject != null)
				{
					mCurPetObject.GetNative().Rotate(Vector3.forward * mDir);
				}
			}
			else
			{
				if (mCurCraftObject != null)
				{
					// Each tick closes mRollBack of the remaining gap. With 0.1, ten ticks close
					// about 65% of it, since 1 - 0.9^10 ≈ 0.65.
					mCurCraftObject.SetRotation(Quaternion.Lerp(mCurCraftObject.GetRotation(), mCraftRotation, mRollBack));
				}
				if (mCurCharacterObject != null)
				{
					mCurCharacterObject.SetRotation(Quaternion.Lerp(mCurCharacterObject.GetRotation(), mCharacterRotation, mRollBack));
				}
				if (mCurPetObject != null)
				{
					mCurPetObject.SetRotation(Quaternion.Lerp(mCurPetObject.GetRotation(), mPetRotation, mRollBack));
				}
			}
			mTimePass += deltaTime;
		}
	}

	/// <summary>
	/// Searches linearly for a cached entry whose native data id matches. Entries without native
	/// data are skipped, and null means no match.
	/// </summary>
	private CharacterObject GetCacheCharacter(int id)
	{
		int num = 0;
		CharacterObject result;
		while (true)
		{
			if (num < mCacheCharacterObjet.Count)
			{
				if (mCacheCharacterObjet[num].GetNativeData() != null && mCacheCharacterObjet[num].GetNativeData().GetID() == id)
				{
					result = mCacheCharacterObjet[num];
					break;
				}
				num = checked(num + 1);
				continue;
			}
			result = null;
			break;
		}
		return result;
	}

	private PetObject GetCachePet(int id)
	{
		int num = 0;
		PetObject result;
		while (true)
		{
			if (num < mCachePetObject.Count)
			{
				if (mCachePetObject[num].GetNativeData() != null && mCachePetObject[num].GetNativeData().GetID() == id)
				{
					result = mCachePetObject[num];
					break;
				}
				num = checked(num + 1);
				continue;
			}
			result = null;
			break;
		}
		return result;
	}

	private CraftObject GetCacheCraft(int id)
	{
		int num = 0;
		CraftObject result;
		while (true)
		{
			if (num < mCacheCraftObjet.Count)
			{
				if (mCacheCraftObjet[num].GetNativeData() != null && mCacheCraftObjet[num].GetNativeData().GetID() == id)
				{
					result = mCacheCraftObjet[num];
					break;
				}
				num = checked(num + 1);
				continue;
			}
			result = null;
			break;
		}
		return result;
	}

	public override void Main()
	{
	}
}
