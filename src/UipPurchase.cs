/*
 * A purchase wait dialog that shows a processing label when it appears; DelayHide swaps that label
 * for a reminder. While mPlay is set, Tick adds Time.fixedDeltaTime on each call. Once
 * mTotalWaitTime (5 s by default) is reached, it clears mPlay and asks PurchaseManager to process
 * the bill result.
 */
using UnityEngine;
using Boo.Lang;

#pragma warning disable 219
#pragma warning disable 414
#region Define

public class UipPurchase : UiDialogValteLin
{
    public UiLabel mRemind;
    public UiLabel mProcessLabel;
    public UiBox mLoading;
    public UiBox mBox;
    
    public float mTotalWaitTime = 5.0f;

    private float mTimePass;

    private bool mPlay = false;

    public override void CreateChild()
    {
        AddControl(mLoading);
        AddControl(mBox);
        AddControl(mRemind);
        AddControl(mProcessLabel);
    }
    
    public override void Tick(float deltaTime)
    {
        if (mPlay)
        {
            mTimePass += Time.fixedDeltaTime;

            if (mTimePass >= mTotalWaitTime)
            {
                // mPlay is cleared first, so the result is processed only once per wait.
                mPlay = false;
                PurchaseManager.Instance().Process_BillResult();
            }
        }
    }

    // Notify
    public override void OnShow()
    {
        mProcessLabel.Show();
        mRemind.Hide();
    }

    public void DelayHide()
    {
        mProcessLabel.Hide();
        mRemind.Show();
    }

	public override void Main() {}
}

#pragma warning restore 219
#pragma warning restore 414

#endregion
