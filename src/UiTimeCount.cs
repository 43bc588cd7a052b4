/*
 * Shows a time as three two-digit numbers (minutes, seconds and hundredths) separated by two
 * separator images, all laid out from a shared UiTimePrefab. InitTimePos, called from Init and
 * CopyFrom, creates the number and separator parts when they are missing and places them side by
 * side. It does nothing while no prefab is set. SetTime converts seconds into the three values,
 * and Draw renders the parts inside the control's rect on repaint.
 */
using UnityEngine;

[System.Serializable]
public class UiTimeCount : UiControl
{
    public UiTimePrefab _TimePrefab;

    private UiNumber _minuteNum;
    private UiNumber _secondNum;
    private UiNumber _millisecondNum;
    private UiBox _minuteSplit;
    private UiBox _secondSplit;

    bool ch;
    public UiTimeCount()
    {
        if (ch)
        {
            return;
        }
        ch = true;
    }

/// <summary>
/// Passes other to the base constructor, takes its prefab and creates fresh parts. The parts are
/// not positioned until InitTimePos runs.
/// </summary>
public	UiTimeCount(UiTimeCount other)
		: base((UiControl) other)
{
    if (ch)
    {
    }
    else ch = true;
    _minuteNum = new UiNumber();
    _secondNum = new UiNumber();
    _millisecondNum = new UiNumber();
    _minuteSplit = new UiBox();
    _secondSplit = new UiBox();
    _TimePrefab = other._TimePrefab;
}

    // 传时间显示，-1显示59:59:99，分钟最多显示59.
    public virtual void SetTime(float time)
    {
        int minuteNum;
        int secondNum;
        int millisecondNum;
        // A value of -1 selects the maximum display. Otherwise minutes are clamped to 0..59,
        // seconds are the remainder after dividing by 60, and the fraction becomes hundredths. So
        // 125.5 gives 2, 5 and 50, and 4000 gives 59 minutes and 40 seconds, since only minutes
        // are clamped.
        if (time != -1)
        {
            minuteNum = (int)Mathf.Clamp(time / 60, 0, 59);
            secondNum = (int)(time % 60);
            millisecondNum = (int)((time - Mathf.Floor(time)) * 100);
        }
        else
        {
            minuteNum = 59;
            secondNum = 59;
            millisecondNum = 99;
        }

        _minuteNum.SetCurValue(minuteNum);
        _secondNum.SetCurValue(secondNum);
        _millisecondNum.SetCurValue(millisecondNum);
    }

    public virtual void CopyFrom(UiTimeCount other)
    {
        // Takes the template's rect and prefab, then rebuilds the layout of the parts for them.
        SetRect(other.GetRect());
        _TimePrefab = other._TimePrefab;

        InitTimePos();
    }

    public override void Init()
    {
        InitTimePos();
    }

    protected override void Draw(UiRenderState renderState)
    {
        if (Event.current.type != EventType.Repaint)
        {
            return;
        }

        GUI.BeginGroup(GetRect());

        _minuteNum.Render(renderState);
        _secondNum.Render(renderState);
        _millisecondNum.Render(renderState);
        _minuteSplit.Render(renderState);
        _secondSplit.Render(renderState);

        GUI.EndGroup();
    }

    protected virtual void InitTimePos()
    {
        if (!_TimePrefab)
        {
            return;
        }

        // Each field holds two digits plus the gap between them. With digits 10 wide, a gap of 2,
        // separators 4 wide and 1 pixel of space on each side, the fields start at x 0, 28 and 56
        // and the separators at 23 and 51.
        int totalWidth = (_TimePrefab.GetNumberWidth() << 1) + _TimePrefab.GetNumberSpace();
        int numberH = _TimePrefab.GetNumberHeight();

        int splitWidth = _TimePrefab.GetSplitWidth();
        int splitHeight = _TimePrefab.GetSplitHeight();
        int splitLeftSpace = _TimePrefab.GetSplitLeftSpace();
        int splitRightSpace = _TimePrefab.GetSplitRightSpace();
        int splitOffsetY = _TimePrefab.GetSplitOffsetY();

        // 分钟.
        if (_minuteNum == null)
        {
            _minuteNum = new UiNumber();
        }
        _minuteNum._NumberPrefab = _TimePrefab;
        _minuteNum._padSetting._needPad = true;
        _minuteNum._padSetting._maxDigitCount = 2;
        _minuteNum.SetRect(0, 0, totalWidth, numberH);

        // 秒.
        if (_secondNum == null)
        {
            _secondNum = new UiNumber();
        }
        _secondNum._NumberPrefab = _TimePrefab;
        _secondNum._padSetting._needPad = true;
        _secondNum._padSetting._maxDigitCount = 2;
        _secondNum.SetRect(totalWidth + splitWidth + splitLeftSpace + splitRightSpace, 0, totalWidth, numberH);

        // 毫秒.
        if (_millisecondNum == null)
        {
            _millisecondNum = new UiNumber();
        }
        _millisecondNum._NumberPrefab = _TimePrefab;
        _millisecondNum._padSetting._needPad = true;
        _millisecondNum._padSetting._maxDigitCount = 2;
        _millisecondNum.SetRect(((totalWidth + splitWidth + splitLeftSpace + splitRightSpace) << 1), 0, totalWidth, numberH);

        // 分钟的分隔符.
        if (_minuteSplit == null)
        {
            _minuteSplit = new UiBox();
        }

        _minuteSplit._texture = _TimePrefab.GetSplitTexture();
        _minuteSplit.SetRect(totalWidth + splitLeftSpace, splitOffsetY, splitWidth, splitHeight);


        // 秒的分隔符.
        if (_secondSplit == null)
        {
            _secondSplit = new UiBox();
        }

        _secondSplit._texture = _TimePrefab.GetSplitTexture();
        _secondSplit.SetRect((totalWidth << 1) + splitWidth + (splitLeftSpace << 1) + splitRightSpace, splitOffsetY,
            splitWidth, splitHeight);
    }

    public override void Main()
    {

    }
}
