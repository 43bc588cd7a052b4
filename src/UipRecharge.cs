/*
 * A recharge dialog with purchase buttons that each order a fixed item number through
 * PurchaseManager, plus bonus badges and two privilege buttons. While a first purchase is still
 * possible the badges show X2 and the first privilege button is visible; otherwise the badges hide
 * and the second privilege button is visible. OnShow refreshes that state, starts the show
 * animations and registers with WalletManager so that OnChangeWallet refreshes it again; OnHide
 * unregisters. Closing runs BeginHide's animations, and AnimCallBack hides the page when an
 * animation named Hide calls back.
 */
using UnityEngine;
using System;

[Serializable]
public class UipRecharge : UiDialogValteLin,IWallet
{
    public UiBox mBg;

    public UiBox mOptionBg;

    /// <summary>
    /// OnButtonClick reads indexes 0 to 5, and each index orders its own item number.
    /// </summary>
    public UiButton[] mRechargeBtn;

    public UiBox[] mBonusBg;

    /// <summary>
    /// Paired by index with mBonusBg. SetBonusIsShow loops over this array's length and indexes
    /// mBonusBg with the same index.
    /// </summary>
    public UiLabel[] mRechargeBonus;

    public UiLabel mTitle;

    public UiButton mCancelBtn;

    public UiToggleBox mPrivilegeBtn;

    public UiToggleBox mPrivilegeBtn2;

    public UiBox mLineTop;

    public UiBox mLineBot;

    public UipRecharge()
    {
        
    }

    public override void CreateChild()
    {
        AddControl(this.mBg);
        AddControl(this.mOptionBg);
        AddControl(this.mRechargeBtn);
        AddControl(this.mBonusBg);
        AddControl(this.mRechargeBonus);
        AddControl(this.mTitle);
        AddControl(this.mCancelBtn);
        AddControl(this.mLineTop);
        AddControl(this.mLineBot);
        AddControl(this.mPrivilegeBtn);
        AddControl(this.mPrivilegeBtn2);
        
    }
    public override void Init()
    {
       
        
    }

    public override void OnShow()
    {
        this.RefreshBonus();
        UiPageAnimationManager.AnimInfo animInfo = null;
        // The fade and the scale both run under the same animation name, Show.
        animInfo = G.UipAnimMgr.AnimPageFadeIn(this, "Show", UiPageAnimationManager.EaseType.linear);
        animInfo.mDependsTime = false;
        // BeginHide passes these four sizes in swapped pairs, so the hide runs the scale in
        // reverse.
        animInfo = G.UipAnimMgr.AnimScalePopup(this, "Show", UiPageAnimationManager.EaseType.easeInQuad, UiPageAnimationManager.EaseType.easeOutQuad, 80, 60, 30, 30, 0.2f, 0.2f);
        animInfo.mDependsTime = false;
        // The dialog is registered only while shown, and OnHide removes it again.
        WalletManager.Instance().RegisterNotify(this);
    }

    public override void OnHide()
    {
        WalletManager.Instance().UnRegisterNotify(this);
    }

    public override void OnButtonClick(UiButton button, int type)
    {
        // Only type 0 clicks do anything; other types are ignored.
        if (type == 0)
        {
            if (this.mCancelBtn == button)
            {
                this.BeginHide();
            }
            else if (this.mRechargeBtn[0] == button)
            {
                // Each recharge button orders its item and then starts the hide animations.
                PurchaseManager.Instance().OrderItem(38608);
                this.BeginHide();
            }
            else if (this.mRechargeBtn[1] == button)
            {
                PurchaseManager.Instance().OrderItem(38604);
                this.BeginHide();
            }
            else if (this.mRechargeBtn[2] == button)
            {
                PurchaseManager.Instance().OrderItem(38603);
                this.BeginHide();
            }
            else if (this.mRechargeBtn[3] == button)
            {
                PurchaseManager.Instance().OrderItem(38607);
                this.BeginHide();
            }
            else if (this.mRechargeBtn[4] == button)
            {
                PurchaseManager.Instance().OrderItem(38606);
                this.BeginHide();
            }
            else if (this.mRechargeBtn[5] == button)
            {
                PurchaseManager.Instance().OrderItem(38605);
                this.BeginHide();
            }
            else if (this.mPrivilegeBtn2 == button)
            {
                // Both privilege buttons call ShowPrivilege and leave the dialog open.
                PurchaseManager.Instance().ShowPrivilege();
            }
            else if (this.mPrivilegeBtn == button)
            {
                PurchaseManager.Instance().ShowPrivilege();
            }
        }
    }

    public void SetBonusTimes(int times)
    {
        for (int i = 0; i < this.mRechargeBonus.Length; i++)
        {
            // The format "0" prints a whole number, so a value of 2 shows as X2.
            this.mRechargeBonus[i].SetText("X" + times.ToString("0"));
        }
    }

    public void SetBonusIsShow(bool isShow)
    {
        bool yes = true;

        for (int i = 0; i < this.mRechargeBonus.Length; i++)
        {
            // Comparing with true is the same as testing isShow itself.
            if (isShow == yes)
            {
                this.mBonusBg[i].Show();
                this.mRechargeBonus[i].Show();
            }
            else
            {
                this.mBonusBg[i].Hide();
                this.mRechargeBonus[i].Hide();
            }
        }
    }

    public override void AnimCallBack(UiPageAnimationManager.AnimInfo animInfo)
    {
        if (animInfo.mAnimName == "Hide")
        {
            this.Hide();
            // Setting alpha back to 1 after hiding undoes the fade-out, so the page starts opaque
            // when it is shown again.
            this.SetAlpha(1f);
        }
    }

    private void BeginHide()
    {
        UiPageAnimationManager.AnimInfo animInfo = null;
        animInfo = G.UipAnimMgr.AnimPageFadeOut(this, "Hide", UiPageAnimationManager.EaseType.linear);
        animInfo.mDependsTime = false;
        // Both hide animations use the name Hide, the name AnimCallBack checks for.
        animInfo = G.UipAnimMgr.AnimScalePopup(this, "Hide", UiPageAnimationManager.EaseType.easeInQuad, UiPageAnimationManager.EaseType.easeOutQuad, 30, 30, 80, 60, 0.2f, 0.2f);
        animInfo.mDependsTime = false;
    }

    private void RefreshBonus()
    {
        // The first-purchase state alone decides the badges and which privilege button shows; when
        // it is still available, every badge reads X2.
        if (!WalletManager.Instance().CanFristPurchase())
        {           
            this.SetBonusIsShow(false);
            this.mPrivilegeBtn2.Show();
            this.mPrivilegeBtn.Hide();
        }
        else
        {          
            this.SetBonusIsShow(true);
            this.SetBonusTimes(2);
            this.mPrivilegeBtn.Show();
            this.mPrivilegeBtn2.Hide();          
        }
    }
    public void OnChangeWallet(int curValue)
    {
        // The bonus state is checked again whatever curValue is.
        this.RefreshBonus();
    }

    public override void Main()
    {
    }
}
