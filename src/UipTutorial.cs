/*
 * Tutorial dialogue page. SetupPage loads the text in a paused state, stores the next step id,
 * shows the page and starts its appear animations. When the "Show" animation completes, clicking
 * is enabled and the text starts typing. The first click while the text is still typing calls
 * Stop. A click after that passes the stored step to TutorialMaskManager and hides the page, and
 * OnHide resets the click gate and the step.
 */
using System;
using Boo.Lang.Runtime;
[Serializable()]
public class UipTutorial : UiPage
{
    public UiBox mBg;
    public UiBox mTalkBg;
    public UiBox mBitch;
    public UiButton mBtn;
    public UiBox mSkipBox;
    public UiTypingLabel mText;
    /// <summary>
    /// Resting y position of the skip indicator; both SetupPage and Tick measure from it.
    /// </summary>
    public int mSkipOrginY;
    /// <summary>
    /// Stays false until the show animation finishes, so early clicks and the indicator bobbing are
    /// ignored.
    /// </summary>
    private bool mCanClick;
    /// <summary>
    /// Step id that GoOnTutorial receives when the player moves on; OnHide resets it to 0.
    /// </summary>
    private int mNextToDo;
    public override void CreateChild ()
    {
        AddControl(mBg);
        AddControl(mTalkBg);
        AddControl(mBitch);
        AddControl(mText);
        AddControl(mSkipBox);
        AddControl(mBtn);
        // The background uses the UI manager's black texture.
        mBg.SetTexture(G.UiMgr.GetBlackTexture());
    }

    public override void Tick (float deltaTime)
    {
        if (IsVisible() && mCanClick)
        {
            mSkipBox._PosY = checked((int)(mSkipOrginY + UnityEngine.Mathf.Sin(UnityEngine.Time.time) * 3));
            // PingPong(t, 0.5) runs between 0 and 0.5, so the indicator rises by up to 20 px above
            // its origin. For example, Time.time 0.25 puts it 10 px up.
            int posY = checked((int)(mSkipOrginY - 40 * UnityEngine.Mathf.PingPong(UnityEngine.Time.time, 0.5F)));
            mSkipBox._PosY = posY;
        }
    }

    public void SetupPage (string str, int toDo)
    {
        mText.SetTotalStr(str);
        mSkipBox.SetY(mSkipOrginY);
        // Typing stays paused during the opening animation; AnimCallBack starts it.
        mText.Pause();
        Show();
        mNextToDo = toDo;
        G.UipAnimMgr.AnimPageFadeIn(this, "Show", UiPageAnimationManager.EaseType.linear);
        G.UipAnimMgr.AnimPagePopupOut(this, string.Empty);
    }

    public override void OnHide ()
    {
        mCanClick = false;
        mNextToDo = 0;
    }

    public override void AnimCallBack (UiPageAnimationManager.AnimInfo animInfo)
    {
        if (animInfo.mAnimName == "Show")
        {
            mCanClick = true;
            mText.Play();
            // Forces full opacity once the fade-in has finished.
            SetAlpha(1);
        }
    }

    public override void OnButtonClick (UiButton button, int type)
    {
        if (type == 0)
            DoButtonAction(button);
    }

    private void DoButtonAction (UiButton button)
    {
        if (RuntimeServices.EqualityOperator(button, mBtn) && mCanClick)
        {
            // A click while the text is still typing only calls Stop on the label; the next click
            // moves the tutorial on.
            if (mText.IsPlaying())
                mText.Stop();
            else
            {
                TutorialMaskManager.Instance().GoOnTutorial(mNextToDo);
                Hide();
            }
        }
    }

    public override void Main ()
    {
    }
}
