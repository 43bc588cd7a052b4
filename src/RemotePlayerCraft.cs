/*
 * Wraps another player's craft. Both CreateObj overloads look up craft data by id, load its prefab
 * and build the craft with physics type 2. They return null after logging an error when the data
 * or the prefab is missing. Construction calls none of the animation, effect or sound toggles, and
 * the controller is a RemoteController bound to this craft.
 */
using UnityEngine;

[System.Serializable]
public class RemotePlayerCraft : CraftBase
{
	protected RemotePlayerCraft(Transform tranform, CraftData craftData, int phsType)
		: base(tranform, craftData, phsType)
	{
	}

	public static RemotePlayerCraft CreateObj(int id)
	{
		CraftData data = G.CraftDataMgr.GetData(id);
		if (data == null)
		{
			Debug.LogError("can not found craft: " + id);
			return null;
		}
		GameObject val = ObjectLoader.LoadGameObject(data.GetPrefabPath());
		if (!val)
		{
			Debug.LogError("can not found PlayerCraft: " + data.GetPrefabPath());
			return null;
		}
		return new RemotePlayerCraft(val.transform, data, 2);
	}

	public static RemotePlayerCraft CreateObj(int id, Vector3 pos, Quaternion rot)
	{
		CraftData data = G.CraftDataMgr.GetData(id);
		if (data == null)
		{
			Debug.LogError("can not found craft: " + id);
			return null;
		}
		GameObject val = ObjectLoader.LoadGameObject(data.GetPrefabPath());
		if (!val)
		{
			Debug.LogError("can not found PlayerCraft: " + data.GetPrefabPath());
			return null;
		}
		// Position and rotation are set on the loaded object before the craft wraps its transform.
		val.transform.position = pos;
		val.transform.rotation = rot;
		return new RemotePlayerCraft(val.transform, data, 2);
	}

	protected override ControllerBase CreateController()
	{
		return new RemoteController(this);
	}
}
