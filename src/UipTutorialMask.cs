/*
 * Tutorial overlay that points a floating arrow at a control, shows tip text, and can show a panel
 * of control pictures. DrawPage makes the arrow bob and counts a delay of about one second before
 * the control panel can be dismissed. A click of type 0, once the panel is visible and the delay
 * has passed, clears the guest controls, hides the panel and the page, and sets Time.timeScale
 * back to 1. SetArrowPoint moves the arrow above a control only if the page accepts it as a guest
 * control.
 */
using System;
using Boo.Lang.Runtime;
[Serializable()]
public class UipTutorialMask : UiPage
{
    public UiBox mArrow;
    public UiLabel mTipsContent;
    public UiBox mCtrlPic;
    public UiBox mPropTip;
    public UiBox mShiftTip;
    public UiButton mActionBtn;
    /// <summary>
    /// Settings for the arrow bobbing. mArrowFloatOrigY is the base y, which SetArrowPoint
    /// overwrites.
    /// </summary>
    public bool mArrowFloatAble;
    public int mArrowFloatRange;
    public float mArrowFloatSpeed;
    public int mArrowFloatOrigY;
    /// <summary>
    /// Bobbing phase; OnShow resets it and DrawPage advances it.
    /// </summary>
    private float mTime;
    /// <summary>
    /// True while the control panel cannot be dismissed yet.
    /// </summary>
    private bool mDelayCtrl;
    private float mDelayTimePass;
    public UipTutorialMask ()
    {
        mArrowFloatAble = true;
        mArrowFloatRange = 40;
        mArrowFloatSpeed = 0.5F;
    }

    public override void CreateChild ()
    {
        AddControl(mArrow);
        AddControl(mTipsContent);
        AddControl(mCtrlPic);
        AddControl(mPropTip);
        AddControl(mShiftTip);
        AddControl(mActionBtn);
    }

    public override void OnShow ()
    {
        mTime = 0F;
    }

    public override void OnHide ()
    {
        // Leaves a single space in the tip and hides the label, so the next ShowTips call starts
        // clean.
        mTipsContent.SetText(" ");
        mTipsContent.Hide();
    }

    public override void Tick (float deltaTime)
    {
    }

    protected override void DrawPage (UiRenderState renderState)
    {
        base.DrawPage(renderState);
        // The phase advances by a fixed 0.01 per DrawPage call rather than by elapsed time, so the
        // bobbing speed follows how often the page is drawn.
        mTime += 0.01F;
        if (mArrowFloatAble && mArrow != null && mArrow.IsVisible())
        {
            // With range 40 and speed 0.5, PingPong stays in 0..0.5, so the arrow rises by up to
            // 20 px above its origin.
            int curY = checked((int)(mArrowFloatOrigY - mArrowFloatRange * UnityEngine.Mathf.PingPong(mTime, mArrowFloatSpeed)));
            mArrow.SetY(curY);
        }
        // Counting only on Repaint events keeps other GUI events from adding time. Each repaint
        // adds fixedDeltaTime, and the delay ends once the total passes 1; at 0.02 per repaint
        // that takes 51 repaints.
        if (UnityEngine.Event.current.type == UnityEngine.EventType.Repaint && mDelayCtrl)
        {
            mDelayTimePass += UnityEngine.Time.fixedDeltaTime;
            if (!(mDelayTimePass <= 1))
            {
                mDelayCtrl = false;
                mDelayTimePass = 0F;
            }
        }
    }

    public override void OnButtonClick (UiButton button, int type)
    {
        if (type == 0 && mCtrlPic.IsVisible() && !mDelayCtrl)
        {
            ClearGuestControl();
            HideCtrlDirectionTutorial();
            Hide();
            // Puts Time.timeScale back to normal speed when the panel is dismissed.
            UnityEngine.Time.timeScale = 1F;
        }
    }

    public void ShowTips (string content)
    {
        // A null or empty string is ignored, which leaves the previous tip in place.
        if (mTipsContent != null && !string.IsNullOrEmpty(content))
        {
            mTipsContent.SetText(content);
            mTipsContent.Show();
        }
    }

    public void ShowCtrlDirectionTutorial ()
    {
        mArrow.Hide();
        mCtrlPic.Show();
        // Starts the dismissal delay, so a click that arrives as the panel opens does not close it
        // straight away.
        mDelayCtrl = true;
        mPropTip.Show();
        mShiftTip.Show();
    }

    public void HideCtrlDirectionTutorial ()
    {
        mArrow.Show();
        mCtrlPic.Hide();
        mDelayCtrl = false;
        mPropTip.Hide();
        mShiftTip.Hide();
    }

    public bool SetArrowPoint (UiControl ctrl)
    {
        // Uses default offsets of 5 px across and 12 px down.
        return SetArrowPoint(ctrl, 5, 12);
    }

    public bool SetArrowPoint (UiControl ctrl, int offsetX, int offsetY)
    {
        bool flag = false;
        // Controls that the page does not contain as guests return false and leave the arrow where
        // it was.
        if (ContainGuestControl(ctrl))
        {
            UnityEngine.Rect cR = ctrl.GetGlobalRect();
            // Centres the arrow over the control using integer halves of the widths. For example,
            // a control at x 100 and width 200 with a 40-wide arrow gives 100 + 100 - 20 + 5 =
            // 185.
            int curX = checked((int)(cR.x + ctrl.GetWidth() / 2 - mArrow.GetWidth() / 2 + offsetX));
            // Places the arrow above the control and lets it overlap by offsetY. For example, y
            // 300, arrow height 50 and offset 12 give 262, so the arrow's bottom sits 12 px into
            // the control.
            int curY = checked((int)(cR.y - mArrow.GetHeight() + offsetY));
            // Stores the new base height, so the bobbing in DrawPage continues from the new
            // position.
            mArrowFloatOrigY = curY;
            mArrow.SetX(curX);
            mArrow.SetY(curY);
            flag = true;
        }
        return flag;
    }

    public override void Main ()
    {
    }
}
