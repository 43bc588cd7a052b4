/*
 * Shows a race room player's name with a host icon. Changing either the name or the host flag
 * places the icon again against the label's text.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;
[Serializable]
public class UiRaceRoomPlayerHead : UiControl
{
	public UiLabel _PlayerName;

	public UiBox _RoomHost;

	public UiRaceRoomPlayerHead()
	{
	}

	public override void CreateChild()
	{
		AddChild(_PlayerName);
		AddChild(_RoomHost);
	}

	public virtual void SetPlayerName(string name)
	{
		_PlayerName.SetText(name);
		UpdateHostIconPos();
	}

	public virtual void SetHost(bool host)
	{
		_RoomHost.SetVisible(host);
		UpdateHostIconPos();
	}

	private void UpdateHostIconPos()
	{
		if (_RoomHost.IsVisible())
		{
			int textDrawOffset = _PlayerName.GetTextDrawOffset();
			// The icon's right edge is placed at the start of the drawn text: label x plus the
			// text draw offset, minus the icon width. A hidden icon is not moved.
			_RoomHost.SetX(checked(_PlayerName.GetX() + textDrawOffset - _RoomHost.GetWidth()));
		}
	}

	public override void Main()
	{
	}
}
