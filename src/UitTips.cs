/*
 * Sizes a tooltip to its text. SetContain fills the label with the text and colour, places it
 * inside the border, and sets the tip's size from the label plus the border.
 */
using System;
using UnityEngine;

[System.Serializable]
public class UitTips : UiTips
{
    public UiLabel mContain;
    public int mMaxWidth;
    public RectOffset mBorder;

    public UitTips()
    {
    }

    public override void CreateChild()
    {
        AddControl(mContain);
    }

    public override void Init()
    {
    }

    public override void SetContain(UiTipsInfo info)
    {
        // 设置内容文字和颜色.
        mContain.SetText(info.GetContain());
        mContain.SetTextColor(info.GetContainColor());

        // 检查换行数.
        int lineH = mContain.GetLineHeight();
        int width = mMaxWidth;
        int cntH = mContain.CalcContainHeight(mMaxWidth);
        // Text that fits on one line at mMaxWidth shrinks the tip to the text's own width, while
        // longer text wraps at mMaxWidth. For example, with a maximum of 300 and a line height of
        // 20, a one-line text 120 wide gives a tip 120 wide plus the left and right borders.
        if (cntH <= lineH)
        {
            Vector2 sz = mContain.CalcContainSize();
            width = (int)sz.x;
        }

        mContain.SetX(mBorder.left);
        mContain.SetY(mBorder.top);
        mContain.SetWidth(width);
        mContain.SetHeight(cntH);

        SetWidth(width + mBorder.horizontal);
        SetHeight(cntH + mBorder.vertical);
    }

	public override void  Main ()
	{}
}
