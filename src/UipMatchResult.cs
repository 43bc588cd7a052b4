/*
 * A result overlay with a win box and a lose box; each Show method shows one box and hides the
 * other.
 */
using UnityEngine;
using System;

[System.Serializable]
public class UipMatchResult : UiPage
{
	public UiBox winBox;
	public UiBox loseBox;
	
	public override void CreateChild()
	{
		AddControl(winBox);
		AddControl(loseBox);
	}
	
	public void ShowSuccess()
	{
		winBox.Show();
		loseBox.Hide();
	}
	
	public void ShowFailed()
	{
		winBox.Hide();
		loseBox.Show();
	}
}
//End of class UipMatchResult
