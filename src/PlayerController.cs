/*
 * Controller for the local craft, whose control handling and Main do nothing.
 */
using UnityEngine;

[System.Serializable]
public class PlayerController : ControllerBase
{
	public PlayerController()
	{
	}

	protected override void HandleControll(float deltaTime)
	{
	}

	public override void Main()
	{
	}
}
