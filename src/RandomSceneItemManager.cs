/*
 * Scatters speed-up, money and obstacle prefabs along one route through the current level's AI
 * checkpoints, and keeps the spawned objects by kind so they can be reactivated or destroyed
 * later. LoadItems must run first for a level: it destroys the previous set, walks the route and
 * fills the dictionary. CreateHinder then adds scene-defined obstacles to the Hinder entry. Each
 * spawned object is reparented under the section collider that contains it, where sections are the
 * objects tagged TSectionVision. One shared instance is reached through Instance.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class RandomSceneItemManager
{
	/// <summary>
	/// Route distance between speed-up items; the money interval works the same way, while the
	/// obstacle distance comes from the level data instead.
	/// </summary>
	private readonly float ACC_INTERVAL;

	private readonly float MONEY_INTERVAL;

	private readonly string ACC_PATH;

	private readonly string MONEY_PATH;

	private readonly string HINDER_PATH;

	private static RandomSceneItemManager mInstance;

	/// <summary>
	/// Number of money items spawned by the last LoadItems; reset to 0 whenever the list is
	/// cleared.
	/// </summary>
	private int mTotalGoldInLap;

	/// <summary>
	/// Spawned objects per item kind; it holds one array per key, which is why LoadItems clears it
	/// before adding.
	/// </summary>
	private Dictionary<ERANDOM_ITEM_TYPE, GameObject[]> mItemList;

	public RandomSceneItemManager()
	{
		ACC_INTERVAL = 700f;
		MONEY_INTERVAL = 400f;
		ACC_PATH = "Item/Acc";
		MONEY_PATH = "Item/Money";
		HINDER_PATH = "Item/Hinder";
		mItemList = new Dictionary<ERANDOM_ITEM_TYPE, GameObject[]>();
	}

	/// <summary>
	/// Creates the shared instance on the first call and returns that same one afterward.
	/// </summary>
	public static RandomSceneItemManager Instance()
	{
		if (mInstance == null)
		{
			mInstance = new RandomSceneItemManager();
		}
		return mInstance;
	}

	public virtual int GetTotalGoldInLap()
	{
		return mTotalGoldInLap;
	}

	public virtual void LoadItems(int levelId, bool useHinder)
	{
		// Destroys the previous items and empties the dictionary first, so the Add calls at the
		// end cannot hit an existing key.
		ClearList();
		Level currentLevel = G.LevelMgr.GetCurrentLevel();
		if (currentLevel == null)
		{
			return;
		}
		LevelData levelData = currentLevel.GetLevelData();
		if (levelData == null)
		{
			return;
		}
		int hinderDistance = levelData.GetHinderDistance();
		// The walk starts at AI checkpoint 0 and heads for the final AI point; checkPoint2 trails
		// one step behind as the start of the current segment.
		CheckPoint checkPoint = currentLevel.GetAICpData(0);
		CheckPoint checkPoint2 = checkPoint;
		CheckPoint aICpData = currentLevel.GetAICpData(currentLevel.GetFinalAIPointId());
		Vector3 vector = Vector3.zero;
		float d = 0f;
		float num = 0f;
		float num2 = 0f;
		float num3 = 0f;
		Vector3 b = default(Vector3);
		Quaternion a = default(Quaternion);
		List<GameObject> list = new List<GameObject>();
		List<GameObject> list2 = new List<GameObject>();
		List<GameObject> list3 = new List<GameObject>();
		// Mesh colliders of the section objects, gathered once and used to reparent each spawned
		// item.
		GameObject[] array = GameObject.FindGameObjectsWithTag("TSectionVision");
		if (array == null)
		{
			Debug.Log("Cant Found Tag GameObject");
			return;
		}
		List<Collider> list4 = new List<Collider>();
		int i = 0;
		for (i = 0; i < array.Length; i++)
		{
			if ((bool)array[i])
			{
				MeshCollider component = array[i].GetComponent<MeshCollider>();
				if ((bool)component)
				{
					list4.Add(component);
				}
			}
		}
		// Each pass follows one randomly chosen next link and adds that segment's length to three
		// separate counters, one per item kind; the loop ends when the next checkpoint is missing
		// or once the final AI point is reached.
		while (true)
		{
			checkPoint = currentLevel.GetAICpData(checkPoint.RandomNextPointId());
			if (checkPoint == null)
			{
				break;
			}
			float num5 = UnityEngine.Vector3.Distance(checkPoint2.GetPoint(), checkPoint.GetPoint());
			num += num5;
			num2 += num5;
			num3 += num5;
			// A counter that reaches its interval places one item back from the current checkpoint
			// by the overshoot, then resets to 0, so the rest of the overshoot is dropped and each
			// kind gets at most one item per segment.
			if (num >= ACC_INTERVAL)
			{
				b = UnityEngine.Vector3.MoveTowards(checkPoint.GetPoint(), checkPoint2.GetPoint(), num - ACC_INTERVAL);
				a = UnityEngine.Quaternion.Lerp(checkPoint2.GetRotation(), checkPoint.GetRotation(), (num - ACC_INTERVAL) / num5);
				num = 0f;
				// Random sideways offset of up to 4 units either way, applied in the blended
				// rotation's frame together with a fixed height.
				d = UnityEngine.Random.Range(-4f, 4f);
				GameObject gameObject = ObjectLoader.LoadGameObject(ACC_PATH);
				if ((bool)gameObject)
				{
					// Speed-up and money items get an extra fixed turn on top of the track
					// rotation; obstacles use the track rotation unchanged and sit lower.
					gameObject.transform.rotation = a * Quaternion.Euler(new Vector3(90f, 180f, 0f));
					vector = a * new Vector3(d, 1.8f, 0f);
					gameObject.transform.position = b + vector;
					PutInSection(gameObject, list4.ToArray());
					list.Add(gameObject);
				}
			}
			// Example: the counter is at 350 and the segment is 200 long, so the counter becomes
			// 550 and the overshoot is 150. The coin sits 150 back from the current point, which
			// is 50 past the previous one, and its rotation is blended at 150/200 = 0.75.
			if (num2 >= MONEY_INTERVAL)
			{
				b = UnityEngine.Vector3.MoveTowards(checkPoint.GetPoint(), checkPoint2.GetPoint(), num2 - MONEY_INTERVAL);
				a = UnityEngine.Quaternion.Lerp(checkPoint2.GetRotation(), checkPoint.GetRotation(), (num2 - MONEY_INTERVAL) / num5);
				num2 = 0f;
				d = UnityEngine.Random.Range(-4f, 4f);
				GameObject gameObject2 = ObjectLoader.LoadGameObject(MONEY_PATH);
				if ((bool)gameObject2)
				{
					gameObject2.transform.rotation = a * Quaternion.Euler(new Vector3(90f, 180f, 0f));
					vector = a * new Vector3(d, 1.8f, 0f);
					gameObject2.transform.position = b + vector;
					PutInSection(gameObject2, list4.ToArray());
					list2.Add(gameObject2);
					// Counted only when the prefab actually loaded, so the total matches the coins
					// placed.
					mTotalGoldInLap++;
				}
			}
			GameObject gameObject3;
			// Obstacles are placed only when useHinder is set, but their counter still accumulates
			// either way.
			if (num3 >= hinderDistance && useHinder)
			{
				b = UnityEngine.Vector3.MoveTowards(checkPoint.GetPoint(), checkPoint2.GetPoint(), num3 - (float)hinderDistance);
				a = UnityEngine.Quaternion.Lerp(checkPoint2.GetRotation(), checkPoint.GetRotation(), (num3 - (float)hinderDistance) / num5);
				num3 = 0f;
				d = UnityEngine.Random.Range(-4f, 4f);
				gameObject3 = ObjectLoader.LoadGameObject(HINDER_PATH);
				if ((bool)gameObject3)
				{
					gameObject3.transform.rotation = a;
					vector = a * new Vector3(d, 1f, 0f);
					gameObject3.transform.position = b + vector;
					// Gives the obstacle the HinderBehaviour that the hinder trigger requires
					// before acting.
					gameObject3.AddComponent(typeof(HinderBehaviour));
					PutInSection(gameObject3, list4.ToArray());
					list3.Add(gameObject3);
				}
			}
			checkPoint2 = checkPoint;
			// The check comes after placement, so the segment that reaches the final AI point can
			// still receive items.
			if (checkPoint.mID == aICpData.mID)
			{
				break;
			}
		}
		// All three kinds get an array even when it is empty.
		mItemList.Add(ERANDOM_ITEM_TYPE.Acc, list.ToArray());
		mItemList.Add(ERANDOM_ITEM_TYPE.Money, list2.ToArray());
		mItemList.Add(ERANDOM_ITEM_TYPE.Hinder, list3.ToArray());
	}

	/// <summary>
	/// Reparents the obstacles that SceneItemManager loads for the level's scene into sections,
	/// puts the existing Hinder array in front of them, and stores the merged array through the
	/// indexer, which works whether or not the key exists. If the load returns null, only the
	/// existing obstacles remain.
	/// </summary>
	public virtual void CreateHinder(int lvlId)
	{
		Level currentLevel = G.LevelMgr.GetCurrentLevel();
		if (currentLevel == null)
		{
			return;
		}
		GameObject[] array = GameObject.FindGameObjectsWithTag("TSectionVision");
		if (array == null)
		{
			Debug.Log("Cant Found Tag GameObject");
			return;
		}
		List<Collider> list = new List<Collider>();
		int i;
		for (i = 0; i < array.Length; i++)
		{
			if ((bool)array[i])
			{
				MeshCollider component = array[i].GetComponent<MeshCollider>();
				if ((bool)component)
				{
					list.Add(component);
				}
			}
		}
		List<GameObject> list2 = new List<GameObject>();
		GameObject[] array2 = SceneItemManager.Instance().Load(currentLevel.GetLevelData().GetSceneName());
		if (array2 != null)
		{
			i = 0;
			while (i < array2.Length)
			{
				PutInSection(array2[i], list.ToArray());
				i++;
			}
			list2.AddRange(array2);
		}
		GameObject[] existing;
		if (mItemList.TryGetValue(ERANDOM_ITEM_TYPE.Hinder, out existing))
		{
			list2.InsertRange(0, existing);
		}
		mItemList[ERANDOM_ITEM_TYPE.Hinder] = list2.ToArray();
	}

	public virtual void OnGameDestroy()
	{
		ClearList();
	}

	/// <summary>
	/// Reactivates every object of the given kind, including children; the int is cast to
	/// ERANDOM_ITEM_TYPE, and a key not present does nothing.
	/// </summary>
	public virtual void ResetItems(int key)
	{
		if (mItemList.ContainsKey((ERANDOM_ITEM_TYPE)key))
		{
			for (int i = 0; i < mItemList[(ERANDOM_ITEM_TYPE)key].Length; i++)
			{
				mItemList[(ERANDOM_ITEM_TYPE)key][i].SetActiveRecursively(true);
			}
		}
	}

	/// <summary>
	/// Destroys each stored object that still exists, skipping ones already destroyed, then resets
	/// the gold count and empties the dictionary.
	/// </summary>
	private void ClearList()
	{
		foreach (int item in mItemList.Keys)
		{
			for (int i = 0; i < mItemList[(ERANDOM_ITEM_TYPE)item].Length; i++)
			{
				if ((bool)mItemList[(ERANDOM_ITEM_TYPE)item][i])
				{
					UnityEngine.Object.Destroy(mItemList[(ERANDOM_ITEM_TYPE)item][i]);
				}
			}
		}
		mTotalGoldInLap = 0;
		mItemList.Clear();
	}

	/// <summary>
	/// Parents obj under the first section collider whose world bounds contain its position; if
	/// none match, or the inputs are null or empty, the parent is left as it was.
	/// </summary>
	private void PutInSection(GameObject obj, Collider[] sectionList)
	{
		if (!(obj == null) && sectionList != null && sectionList.Length != 0)
		{
			for (int i = 0; i < sectionList.Length; i++)
			{
				if (!(sectionList[i] == null) && sectionList[i].bounds.Contains(obj.transform.position))
				{
					obj.transform.parent = sectionList[i].transform;
					break;
				}
			}
		}
	}
}
