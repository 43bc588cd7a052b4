/*
 * Shop page where the player buys four kinds of prop, money, an item bag and chests; on the first
 * visit it also runs tutorial steps. OnShow refreshes the promotion logos and prop counts and
 * subscribes to PlayerInfoManager, WalletManager and PlayerRankerManager, plus TutorialMaskManager
 * on a first run, and OnHide undoes each subscription. After that, counts change through
 * OnChangeProperty and logos through OnChangeWallet. Buttons act on release in OnButtonUp rather
 * than on click, and the "GoOn" button leaves the shop for the story and advances the tutorial.
 */
using System;
using UnityEngine;

[Serializable]
public class UipShop : UiPageValteLin, IRanker, IWallet, IPropertyUpdate, ITutorial
{
	public UiBox mBackground;

	public UiBox mMoneyLogo;

	public UiAnimLabel mPromotion;

	public UiToggleBox mGiftBtn;

	public UiToggleBox mItemGiftBtn;

	public UiToggleBox mCarBtn;

	public UiToggleBox mPrivilegeBtn;

	public UiToggleBox mPrivilegeBtn2;

	public UiToggleBox mGoOnBtn;

	public UiButton mChest;

	public UiButton mAccPropBtn;

	public UiButton mAttackPropBtn;

	public UiButton mShadowPropBtn;

	public UiButton mShieldPropBtn;

	public UiButton mMoneyBtn;

	public UiNumber mAccPropCount;

	public UiNumber mAttackPropCount;

	public UiNumber mShadowPropCount;

	public UiNumber mShieldPropCount;

	public UiNumber mChestCount;

	/// <summary>
	/// Tutorial talk page, fetched when step 4 is reached.
	/// </summary>
	private UipTutorial mTalkTutorial;

	public override void CreateChild()
	{
		((UiPage)this).AddControl((UiControl)(object)mBackground);
		((UiPage)this).AddControl((UiControl)(object)mMoneyLogo);
		((UiPage)this).AddControl((UiControl)(object)mPromotion);
		((UiPage)this).AddControl((UiControl)(object)mItemGiftBtn);
		((UiPage)this).AddControl((UiControl)(object)mPrivilegeBtn);
		((UiPage)this).AddControl((UiControl)(object)mPrivilegeBtn2);
		((UiPage)this).AddControl((UiControl)(object)mGoOnBtn);
		((UiPage)this).AddControl((UiControl)(object)mChest);
		((UiPage)this).AddControl((UiControl)(object)mAccPropBtn);
		((UiPage)this).AddControl((UiControl)(object)mAttackPropBtn);
		((UiPage)this).AddControl((UiControl)(object)mShadowPropBtn);
		((UiPage)this).AddControl((UiControl)(object)mShieldPropBtn);
		((UiPage)this).AddControl((UiControl)(object)mMoneyBtn);
		((UiPage)this).AddControl((UiControl)(object)mAccPropCount);
		((UiPage)this).AddControl((UiControl)(object)mAttackPropCount);
		((UiPage)this).AddControl((UiControl)(object)mShadowPropCount);
		((UiPage)this).AddControl((UiControl)(object)mShieldPropCount);
		((UiPage)this).AddControl((UiControl)(object)mChestCount);
	}

	public override void Init()
	{
	}

	public override void OnShow()
	{
		UipShop uipShop = this;
		ReFlashLogo();
		if (PlayerInfoManager.Instance().GetIsFirstInGame())
		{
			TutorialMaskManager.Instance().RegisterNotify(this);
			// A first run jumps the tutorial to step 4, which comes back through OnTutorialAction;
			// later visits show a push unit instead.
			TutorialMaskManager.Instance().GoOnTutorial(4);
		}
		else
		{
			GamePusherManager.Instance().ShowPushUnit();
		}
		PlayerInfoManager.Instance().RegisterNotify(this);
		WalletManager.Instance().RegisterNotify(this);
		uipShop.ReFlashPropNum();
		PlayerRankerManager.Instance().RegisterNotify(this);
	}

	public override void OnHide()
	{
		if (PlayerInfoManager.Instance().GetIsFirstInGame())
		{
			// Unregistered only while still a first run, mirroring the condition in OnShow.
			TutorialMaskManager.Instance().UnRegisterNotify(this);
		}
		PlayerInfoManager.Instance().UnRegisterNotify(this);
		WalletManager.Instance().UnRegisterNotify(this);
		PlayerRankerManager.Instance().UnRegisterNotify(this);
	}

	public void ReFlashLogo()
	{
		if (PlayerInfoManager.Instance().IsItemBag())
		{
			((UiControl)mItemGiftBtn).Show();
		}
		else
		{
			((UiControl)mItemGiftBtn).Hide();
		}
		// Exactly one item of each pair is visible: the promotion and mPrivilegeBtn while first
		// purchase is available, and mMoneyLogo and mPrivilegeBtn2 after that.
		if (WalletManager.Instance().CanFristPurchase())
		{
			((UiControl)mPromotion).Show();
			((UiControl)mMoneyLogo).Hide();
			((UiControl)mPrivilegeBtn).Show();
			((UiControl)mPrivilegeBtn2).Hide();
		}
		else
		{
			((UiControl)mPromotion).Hide();
			((UiControl)mMoneyLogo).Show();
			((UiControl)mPrivilegeBtn2).Show();
			((UiControl)mPrivilegeBtn).Hide();
		}
	}

	public void OnTutorialAction(int step)
	{
		if (PlayerInfoManager.Instance().GetIsFirstInGame())
		{
			if (step == 4)
			{
				mTalkTutorial = (UipTutorial)(object)G.UiMgr.GetUiPage(typeof(UipTutorial));
				// Literal tutorial text, shown by SetupPage with 5 as the step that follows.
				string text = "这里是购物商城，在这里能够购买比赛道具和金币，让你在比赛中无往不胜！";
				mTalkTutorial.SetupPage(text, 5);
			}
			else if (step == 5)
			{
				((UiPage)TutorialMaskManager.Instance().GetUipTutorialMask()).AddGuestControl(((UiPage)this).GetControl("GoOn"));
				// Step 5 adds the "GoOn" control as a guest control of the tutorial mask, points
				// the mask's arrow at it, and then refreshes and shows the mask.
				TutorialMaskManager.Instance().GetUipTutorialMask().SetArrowPoint(((UiPage)this).GetControl("GoOn"));
				((UiPage)TutorialMaskManager.Instance().GetUipTutorialMask()).RefreshMask();
				((UiPage)TutorialMaskManager.Instance().GetUipTutorialMask()).Show();
			}
		}
	}

	private void ReFlashPropNum()
	{
		// Prop ids 1 to 4 map to the acc, attack, shadow and shield counts; the chest count is
		// read separately and arrives as type 5 in OnChangeProperty.
		int propCount = PlayerInfoManager.Instance().GetPropCount(1);
		mAccPropCount.SetCurValue(propCount);
		propCount = PlayerInfoManager.Instance().GetPropCount(2);
		mAttackPropCount.SetCurValue(propCount);
		propCount = PlayerInfoManager.Instance().GetPropCount(3);
		mShadowPropCount.SetCurValue(propCount);
		propCount = PlayerInfoManager.Instance().GetPropCount(4);
		mShieldPropCount.SetCurValue(propCount);
		propCount = (int)PlayerInfoManager.Instance().GetChestCount();
		mChestCount.SetCurValue(propCount);
	}

	public void OnChangeProperty(int propType, int count)
	{
		// Type 5 updates the chest count, and any unknown type is ignored.
		switch (propType)
		{
		case 1:
			mAccPropCount.SetCurValue(count);
			break;
		case 2:
			mAttackPropCount.SetCurValue(count);
			break;
		case 3:
			mShadowPropCount.SetCurValue(count);
			break;
		case 4:
			mShieldPropCount.SetCurValue(count);
			break;
		case 5:
			mChestCount.SetCurValue(count);
			break;
		default:
			break;
		}
	}

	private bool DoButtonAction(UiControl button)
	{
		UipShop uipShop = this;
		checked
		{
			if (button == uipShop.mAccPropBtn)
			{
				uipShop.SelectAccProp();
			}
			else if (button == uipShop.mAttackPropBtn)
			{
				uipShop.SelectAttackProp();
			}
			else if (button == uipShop.mShadowPropBtn)
			{
				uipShop.SelectShadowProp();
			}
			else if (button == uipShop.mShieldPropBtn)
			{
				uipShop.SelectShieldProp();
			}
			else if (button == uipShop.mMoneyBtn)
			{
				uipShop.SelectMoneyProp();
			}
			else if (button == uipShop.mGoOnBtn)
			{
				uipShop.doGoOnAction();
			}
			else if (button == uipShop.mItemGiftBtn)
			{
				uipShop.doItemGiftAction();
			}
			else if (button == uipShop.mPrivilegeBtn)
			{
				// Both privilege buttons make the same money purchase; ReFlashLogo keeps only one
				// of them visible.
				WalletManager.Instance().PurchaseMoney();
			}
			else if (button == uipShop.mPrivilegeBtn2)
			{
				WalletManager.Instance().PurchaseMoney();
			}
			else if (button == uipShop.mChest)
			{
				ChestManager.Instance().ShowChestPage();
			}
			return false;
		}
	}

	private void doItemGiftAction()
	{
		if (PlayerInfoManager.Instance().IsItemBag())
		{
			// If order type 38611 needs no confirmation, the bag is ordered directly; otherwise a
			// reminder is shown, and nothing happens when no item bag is available.
			if (CheatManager.Instance().IsNoConfirm(38611))
			{
				PlayerInfoManager.Instance().OrderItemBag(false);
			}
			else
			{
				PlayerInfoManager.Instance().RemindItemBag();
			}
		}
	}

	private void doGoOnAction()
	{
		UipDefaultBackGround uipDefaultBackGround = (UipDefaultBackGround)(object)G.UiMgr.GetUiPage(typeof(UipDefaultBackGround));
		if ((bool)uipDefaultBackGround)
		{
			// The mask is cleared only on a first run, but the tutorial advances to step 6 on
			// every GoOn.
			if (PlayerInfoManager.Instance().GetIsFirstInGame())
			{
				((UiPage)TutorialMaskManager.Instance().GetUipTutorialMask()).ClearGuestControl();
				((UiPage)TutorialMaskManager.Instance().GetUipTutorialMask()).Hide();
			}
			((UiPage)this).Hide();
			uipDefaultBackGround.ShowStroy();
			TutorialMaskManager.Instance().GoOnTutorial(6);
		}
	}

	private void SelectAccProp()
	{
		PlayerInfoManager.Instance().PopBuyProp(1);
	}

	private void SelectAttackProp()
	{
		PlayerInfoManager.Instance().PopBuyProp(2);
	}

	private void SelectShadowProp()
	{
		PlayerInfoManager.Instance().PopBuyProp(3);
	}

	private void SelectShieldProp()
	{
		PlayerInfoManager.Instance().PopBuyProp(4);
	}

	private void SelectMoneyProp()
	{
		WalletManager.Instance().PurchaseMoney();
	}

	private void HideAllSelectButton()
	{
		// Clears the normal texture of each prop and money button that exists, and runs before
		// every button release is dispatched.
		if (mAccPropBtn != null)
		{
			mAccPropBtn.SetTextureNormal((Texture2D)null);
		}
		if (mAttackPropBtn != null)
		{
			mAttackPropBtn.SetTextureNormal((Texture2D)null);
		}
		if (mShadowPropBtn != null)
		{
			mShadowPropBtn.SetTextureNormal((Texture2D)null);
		}
		if (mShieldPropBtn != null)
		{
			mShieldPropBtn.SetTextureNormal((Texture2D)null);
		}
		if (mMoneyBtn != null)
		{
			mMoneyBtn.SetTextureNormal((Texture2D)null);
		}
	}

	/// <summary>
	/// Clicks are ignored; every action runs on release through OnButtonUp.
	/// </summary>
	public override void OnButtonClick(UiButton button, int type)
	{
	}

	public override void OnButtonUp(UiButton button, int type)
	{
		UipShop uipShop = this;
		if (type == 0)
		{
			uipShop.HideAllSelectButton();
			uipShop.DoButtonAction(button);
		}
	}

	public void OnChangeWallet(int curValue)
	{
		// A wallet change can end first-purchase availability, so the logos are evaluated again.
		ReFlashLogo();
	}

	public void UpdateRanker(G2C_TopList lisr)
	{
	}

	public void GetIMSI(string str)
	{
		// As on the result page, a held code opens the chest page.
		if (PlayerRankerManager.Instance().IsGetCode())
		{
			ChestManager.Instance().ShowChestPage();
		}
	}

	public void UpdateRankerText(G2C_RequestRankInfo info)
	{
	}

	public override void Main()
	{
	}
}
