/*
 * A rank row for another player. It shows the name, an icon, the ping as text plus a ping texture,
 * and up to PROP_MAX prop icons. It also stores a player id and a rank flag for callers.
 */
using System;
using UnityEngine;
using Boo.Lang.Runtime;
using UnityScript.Lang;
[Serializable]
public class UiOtherPlayerRank : UiControl
{
	private readonly int PROP_MAX;

	public UiBox _Background;

	public UiLabel _PlayerName;

	public UiBox _IconImage;

	public UiBox[] _PropIcon;

	public UiBox _PingImage;

	public UiLabel _Ping;

	private int _PlayerId;

	private bool _HasRankFlag;

	public UiOtherPlayerRank()
	{
		PROP_MAX = 2;
		// The array gets two slots that start null. CreateChild and the prop methods expect them
		// to be filled before use.
		_PropIcon = new UiBox[PROP_MAX];
	}

	public override void CreateChild()
	{
		AddChild(_Background);
		AddChild(_PlayerName);
		AddChild(_IconImage);
		AddChild((UiControl[])_PropIcon);
		AddChild(_PingImage);
		AddChild(_Ping);
	}

	public virtual void SetPing(int ping, Texture2D tex)
	{
		_Ping.SetText(ping.ToString());
		_PingImage.SetTexture(tex);
	}

	public virtual void SetPlayerName(string name)
	{
		_PlayerName.SetText(name);
	}

	public virtual int GetPlayerId()
	{
		return _PlayerId;
	}

	public virtual void SetPlayerId(int id)
	{
		_PlayerId = id;
	}

	public virtual bool HasRankFlag()
	{
		return _HasRankFlag;
	}

	public virtual void SetRankFlag(bool flag)
	{
		_HasRankFlag = flag;
	}

	public virtual void ResetPropIcon()
	{
		int i = 0;
		while (i < _PropIcon.Length)
		{
			// Setting a null texture empties each prop icon but keeps the box in place.
			_PropIcon[i].SetTexture(null);
			i = checked(i + 1);
		}
	}

	public virtual void UpdatePropIcon(int index, Texture2D tex)
	{
		// Indices outside 0 to PROP_MAX - 1 are ignored. For example, index 2 or -1 changes
		// nothing.
		if (index >= 0)
		{
			if (index < PROP_MAX)
			{
				_PropIcon[index].SetTexture(tex);
				return;
			}
			return;
		}
	}

	public override void Main()
	{
	}
}
