/*
 * Shows and hides mesh renderers by track section, according to which section the watched player's
 * craft is inside, or, during suspended updates, the camera. Entering and leaving sections edits a
 * list of occupied sections and raises a refresh flag, and the next update applies visibility.
 * With no occupied section every section is shown. Otherwise all sections are hidden, and only the
 * most recently entered one and its listed visible sections are shown.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class TOTSectionVision : TOTrigger
{
	/// <summary>
	/// Occupied sections in entry order; the last one decides what is shown, and the same section
	/// may appear more than once.
	/// </summary>
	protected List<GameObject> mStayInSections;

	protected bool mNeedToRefresh;

	/// <summary>
	/// Mesh renderers cached per section name; sections that share a name share one entry.
	/// </summary>
	protected Dictionary<string, MeshRenderer[]> mDictRenderer;

	public TOTSectionVision()
	{
		mStayInSections = new List<GameObject>();
		mDictRenderer = new Dictionary<string, MeshRenderer[]>();
		mTag = "TSectionVision";
	}

	protected override void InternalInitialize()
	{
		base.InternalInitialize();
		using (List<GameObject>.Enumerator enumerator = mObjects.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				MeshRenderer[] array = enumerator.Current.GetComponentsInChildren<MeshRenderer>() as MeshRenderer[];
				if (array != null)
				{
					// Only the first object with a given name is cached; it is switched off and
					// then on, leaving its renderers enabled.
					if (!mDictRenderer.ContainsKey(enumerator.Current.name))
					{
						mDictRenderer.Add(enumerator.Current.name, array);
						MakeSection(enumerator.Current, false);
						MakeSection(enumerator.Current, true);
					}
				}
				else
				{
					Debug.Log("Fuck Renderer");
				}
			}
		}
	}

	protected override void InternalTerminate()
	{
		mStayInSections.Clear();
		mDictRenderer.Clear();
	}

	/// <summary>
	/// Forgets occupied sections and forces a refresh, which shows every section until the next
	/// trigger or camera check.
	/// </summary>
	protected override void InternalResume()
	{
		mStayInSections.Clear();
		mNeedToRefresh = true;
	}

	public override void OnTriggerEnter(GameObject obj, GameObject other)
	{
		SectionVision component = obj.GetComponent<SectionVision>();
		if (component == null)
		{
			return;
		}
		if (other.transform.parent == null)
		{
			return;
		}
		CraftBehaviour component2 = other.transform.parent.gameObject.GetComponent<CraftBehaviour>();
		if (component2 == null)
		{
			return;
		}
		Player player = component2.GetCraft().GetPlayer();
		// Only crafts whose player is being watched affect visibility.
		if (player == null || !player.IsBeingWatched())
		{
			return;
		}
		mStayInSections.Add(obj);
		mNeedToRefresh = true;
	}

	public override void OnTriggerExit(GameObject obj, GameObject other)
	{
		SectionVision component = obj.GetComponent<SectionVision>();
		if (component == null)
		{
			return;
		}
		if (other.transform.parent == null)
		{
			return;
		}
		CraftBehaviour component2 = other.transform.parent.gameObject.GetComponent<CraftBehaviour>();
		if (component2 == null)
		{
			return;
		}
		Player player = component2.GetCraft().GetPlayer();
		if (player == null || !player.IsBeingWatched())
		{
			return;
		}
		// Indices of every copy are collected first and removed from the highest down, so earlier
		// indices stay valid.
		List<int> list = new List<int>();
		for (int i = 0; i < mStayInSections.Count; i++)
		{
			if (mStayInSections[i] == obj)
			{
				list.Add(i);
			}
		}
		for (int num = list.Count - 1; num >= 0; num--)
		{
			mStayInSections.RemoveAt(list[num]);
		}
		mNeedToRefresh = true;
	}

	protected override void InternalUpdate(float deltaTime)
	{
		if (!mNeedToRefresh)
		{
			return;
		}
		using (List<GameObject>.Enumerator enumerator = mObjects.GetEnumerator())
		{
			while (enumerator.MoveNext())
			{
				MakeSection(enumerator.Current, mStayInSections.Count <= 0);
			}
		}
		if (mStayInSections.Count > 0)
		{
			GameObject gameObject = mStayInSections[mStayInSections.Count - 1];
			MakeSection(gameObject, true);
			SectionVision component = gameObject.GetComponent<SectionVision>();
			if (component != null)
			{
				using (List<GameObject>.Enumerator enumerator2 = component.VisibleSections.GetEnumerator())
				{
					while (enumerator2.MoveNext())
					{
						MakeSection(enumerator2.Current, true);
					}
				}
			}
		}
		mNeedToRefresh = false;
	}

	/// <summary>
	/// In suspended updates, occupancy is rebuilt from camera positions instead of trigger events
	/// and then applied at once.
	/// </summary>
	protected override void InternalSuspendUpdate(float deltaTime)
	{
		CheckSectionChange();
		InternalUpdate(deltaTime);
	}

	/// <summary>
	/// Sections missing from the cache are ignored.
	/// </summary>
	protected virtual void MakeSection(GameObject section, bool visible)
	{
		if (mDictRenderer.ContainsKey(section.name) && mDictRenderer[section.name] != null)
		{
			int i = 0;
			for (MeshRenderer[] array = mDictRenderer[section.name]; i < array.Length; i++)
			{
				array[i].enabled = visible;
			}
		}
	}

	protected virtual void CheckSectionChange()
	{
		if (!(Camera.main == null))
		{
			Camera camera = ((!(CameraManager.Instance().GetPlayerCamera() == null)) ? CameraManager.Instance().GetPlayerCamera().GetCamera() : null);
			mStayInSections.Clear();
			using (List<GameObject>.Enumerator enumerator = mObjects.GetEnumerator())
			{
				while (enumerator.MoveNext())
				{
					Collider componentInChildren = enumerator.Current.GetComponentInChildren<Collider>();
					// A section counts as occupied when its first child collider's bounds contain
					// the main camera or, if present, the player camera; without a main camera,
					// the list and flag are left untouched.
					if (!componentInChildren || (!componentInChildren.bounds.Contains(Camera.main.transform.position) && (!camera || !componentInChildren.bounds.Contains(camera.transform.position))))
					{
						continue;
					}
					mStayInSections.Add(enumerator.Current);
				}
			}
			mNeedToRefresh = true;
		}
	}
}
