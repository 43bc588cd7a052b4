/*
 * Controller that keeps the craft it was built for and handles no input.
 */
using UnityEngine;

[System.Serializable]
public class RemoteController : ControllerBase
{
	protected CraftBase mCraftBase;

	public RemoteController(CraftBase craft)
	{
		mCraftBase = craft;
	}

	protected override void HandleControll(float deltaTime)
	{
	}
}
