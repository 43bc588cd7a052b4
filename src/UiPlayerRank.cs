/*
 * Draws a player's rank row, made of background, ping number and name, inside its own rect. It
 * draws only during Repaint events, so layout and input passes render nothing.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;
[Serializable]
public class UiPlayerRank : UiControl
{
	public UiBox _backgroundImage;

	public UiNumber _pingImage;

	public UiLabel _playerName;

	public UiPlayerRank()
	{
	}

	public virtual void SetPingValue(int val)
	{
		_pingImage.SetCurValue(val);
	}

	public virtual void SetPlayerName(string name)
	{
		_playerName.SetText(name);
	}

	protected override void Draw(UiRenderState renderState)
	{
		if (Event.current.type == EventType.Repaint)
		{
			// Inside the group, children draw relative to this control's rect.
			GUI.BeginGroup(GetRect());
			_backgroundImage.Render(renderState);
			_pingImage.Render(renderState);
			_playerName.Render(renderState);
			GUI.EndGroup();
		}
	}

	public override void Main()
	{
	}
}
