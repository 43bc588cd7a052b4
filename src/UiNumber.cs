/*
 * Draws an unsigned value as digit images cut from one strip texture, optionally left-padded to a
 * fixed digit count.
 */
using UnityEngine;
using System;
using System.Collections.Generic;

[Serializable]
public class UiNumberPadSetting
{
	/// <summary>
	/// _needPad enables padding to _maxDigitCount digits; _showPad decides whether pad positions
	/// draw a 0 or stay blank while still taking space.
	/// </summary>
	public bool	_needPad;
	public int	_maxDigitCount;
	public bool	_showPad;

	public UiNumberPadSetting()
	{
		_showPad		= true;
	}
		
	public UiNumberPadSetting(UiNumberPadSetting other)
	{
		_needPad		= other._needPad;
		_maxDigitCount	= other._maxDigitCount;
		_showPad		= other._showPad;
	}
}

[Serializable]
public class UiNumber : UiControl
{
    public UiNumberPrefab    _NumberPrefab;
	public UiNumberPadSetting	_padSetting;
    public uint              _curValue;

    public UiNumber() : base()
    {
		_padSetting		= new UiNumberPadSetting();

        SetPenetrateMouse(true);
    }

    public UiNumber(UiNumber other) : base(other)
    {
        _NumberPrefab   = other._NumberPrefab;

		_padSetting		= new UiNumberPadSetting(other._padSetting);

        _curValue       = other._curValue;
    }

    public virtual void SetCurValue(int val)
    {
        // Stored as uint, so -1 becomes 4294967295; Draw casts it back to -1 and draws nothing.
        _curValue	= (uint)val;          
    }

    public virtual int GetCurValue()
    {
        return (int)_curValue;
    }   	

    protected override void Draw(UiRenderState renderState)
    {	
        if(Event.current.type != EventType.Repaint)
        {
            return;
        }

        if (!_NumberPrefab)
        {
            return;
        }
        if ((int)_curValue < 0)
        {
            return;
        }

		// Digits are collected least significant first, so 305 gives [5, 0, 3]; zero yields a
		// single 0.
		List<int>	arrValue	= new List<int>();
        if (_curValue == 0)
        {
            arrValue.Add((int)_curValue);
		}else
		{
			int		temp	= (int)_curValue;
			int		curNum;
			while (temp > 0)
			{
				curNum 	= temp % 10;
				arrValue.Add(curNum);

				temp	/= 10;
			}
		}

        int     offsetX = 0;
        int     width   = _NumberPrefab.GetNumberWidth();
		GUI.BeginGroup(GetRect());

        int     i;		
		if(_padSetting._needPad			
			&& arrValue.Count < _padSetting._maxDigitCount
			)
		{
			// With _maxDigitCount 5 and value 42, three pad positions come before the digits.
			int		padCount		= _padSetting._maxDigitCount
									- arrValue.Count;
			for(i = 0; i < padCount; ++i)
			{
				if(_padSetting._showPad)
				{
			      DrawNumberAt(offsetX, 0);
				}
			  offsetX += width + _NumberPrefab.GetNumberSpace();
			}
		}

        if (arrValue.Count > 0)
        {
            // Walks backwards so the most significant digit is drawn leftmost.
            for (i = arrValue.Count - 1; i >= 0; --i)
            {
                DrawNumberAt(offsetX, arrValue[i]);			              
                offsetX += width + _NumberPrefab.GetNumberSpace();
            }
        }

		GUI.EndGroup();
	}

    private void DrawNumberAt(int posx, int num)
    {
        // Digit n is the slice starting at n times the digit width in the strip; values outside
        // 0..9 draw nothing.
        if (num > 9 || num < 0)
        {
            return;
        }

        if (_NumberPrefab)
        {
            Texture2D texTmp	    = _NumberPrefab.GetNumberTexture();
            int       width	        = _NumberPrefab.GetNumberWidth();
            int       height	    = _NumberPrefab.GetNumberHeight();
			int		  texX			= num * width;

            UiRender.DrawTexture(new Rect(posx, 0, width, height), texTmp
							, new Rect(texX , 0, width, height) );
        }
    }    

    public override void Main()
    {
        return;
    }
}   
