/*
 * Draws a round counter during repaint only: _quanShuImage, _slant, the current round and then the
 * total round, with later parts drawn on top.
 */
using UnityEngine;

[System.Serializable]
public class UiRound : UiControl
{
	
	public UiBox  _quanShuImage;
	public UiBox  _slant;		
	public UiNumber   _curRound;
	public UiNumber    _totalRound;
	
	/// <summary>
	/// The uint is cast to int without a check, so values above int.MaxValue become negative.
	/// </summary>
	public virtual void SetCurRound(uint num)
	{
		_curRound.SetCurValue((int)num);
	}
				
	public virtual void SetTotalRound(uint num)
	{
		_totalRound.SetCurValue((int)num);
	}
	
	
	protected override void Draw( UiRenderState renderState )
	{
		if(Event.current.type != EventType.repaint)
			return;
		
		GUI.BeginGroup( GetRect() );
			
			_quanShuImage.Render( renderState );
				
			_slant.Render( renderState );	
				
			_curRound.Render( renderState );
				
			_totalRound.Render( renderState );
				
		GUI.EndGroup();				
	}
	
    public override void Main()
    { 
    }
}
