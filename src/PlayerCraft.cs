/*
 * Wraps the local player's craft. CreateObj looks up craft data by id, loads its prefab and builds
 * the craft with physics type 0, returning null after logging when data or prefab is missing.
 * Construction turns on character animation, effects and sound, and the controller is a
 * PlayerController.
 */
using UnityEngine;

[System.Serializable]
public class PlayerCraft : CraftBase
{
	protected PlayerCraft(Transform tranform, CraftData craftData, int phsType)
		: base(tranform, craftData, phsType)
	{
		SetCharacterAnim(true);
		SetCraftEffect(true);
		SetCraftSound(true);
	}

	public static PlayerCraft CreateObj(int id)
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
		return new PlayerCraft(val.transform, data, 0);
	}

	protected override ControllerBase CreateController()
	{
		return new PlayerController();
	}

	public override void Main()
	{
	}
}
