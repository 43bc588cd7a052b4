/*
 * Drives the garage screen: it pages through the car list from G.CraftDataMgr, shows the chosen
 * car's 3D view, price, stats, score and stat bars, and handles buying, upgrading, choosing and
 * the car bag. OnShow loads the list, finds the index of the stored car id and registers with
 * GarageManager for car-count and upgrade notifications, which OnHide undoes. Every path that
 * changes the shown car goes through CheckIndexForUI or ShowCarView. When motion is on,
 * ShowCarView only records target values, and Tick then steps the bars and the score toward them
 * each frame. Buying and upgrading open a UipBuyItems dialog whose OK callbacks buy the car or
 * place a purchase order, and during the first game the tutorial mask steps are advanced from
 * here.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Text;

/**
 * @brief   车库 UI 层.
 */
[Serializable]
public class UipGarage : UiPageValteLin, IOwnCar, IUpgradeCar, ITutorial
{
    // 车的星级框 条
    public const int		MAX_LIMIT_ZUI_GAO_SU_DU 	= 350;		                        // 车的 最高速度上限
    public const float      MAX_LIMIT_BAI_GONG_LI_JIA_SU= 10f;		                        // 车的 百公里加速上限
    public const int        MAX_LIMIT_DAN_QI            = 120;		                        // 车的 导气提升上限
    public const float      MAX_LIMIT_CAO_KONG          = 3f;			                    // 车的 操控上限
    public UiBox                mBackground;
    public UiBox                mCarBot;
    public UiViewportBox        mCarView;
    public UiBox                mB1;
    public UiBox                mB2;
    public UiBox                mB3;
    public UiButton             mBack;              // 返回
    public UiButton             mLeftBtn;           // 左翻
    public UiButton             mRightBtn;          // 右翻
    public UiToggleBox          mBuyBtn;            // 车未购买的 提取金币但不消耗金币, 表示车已选择
    public UiToggleBox          mSelectBtn;         // 车已购买的 表示车已选择
    public UiBoxButton          mUpgradeBtn;        // 车升级
    public UiToggleBox          mCarBtn;            // 车包
    public UiBox                mLock;              // 车锁
    public UiNumber             mCarPrice;          // 价格
    public UiBox                mPriceBg;           // 车的价格
    public UiBox				mCarLogo;			// 车车头的灰度图
    public UiNumber             mScore;             // 当前车的总体分数
    public UiLabel 				mCarName;			// 车的名称
    public UiLabel 				mBaigongli;      	// 百公里加速
    public UiLabel 				mDanqi; 			// 导气
    public UiLabel              mZuigaosudu;        // 最高速度
    public UiLabel 				mCaokong;         	// 车的操控UiLabel
    public UiProcessBar 		mCurrBaigongliBar;  // 百公里加速 条
    public UiProcessBar 		mCurrDanqiBar; 		// 导气 条
    public UiProcessBar 		mCurrZuigaosuduBar; // 最高速度 条
    public UiProcessBar 		mCurrCaokongBar; 	// 操控 条
    public UiProcessBar 		mNextBaigongliBar;  // 百公里加速 条
    public UiProcessBar 		mNextDanqiBar; 		// 导气 条
    public UiProcessBar 		mNextZuigaosuduBar; // 最高速度 条
    public UiProcessBar 		mNextCaokongBar; 	// 操控 条
	// 动画控制
	int 						mSelecetIndex 		= 0;	// 车的包下标
    /// <summary>
    /// Kept in step with mSelecetIndex by CheckIndexForUI and written back to GarageManager as the
    /// selected car.
    /// </summary>
    int                         mSelecetCarId       = 0;    // 车的包下车ID
	/// <summary>
	/// Filled in OnShow. Each index into it relies on mSelecetIndex staying within 0..Length-1,
	/// which the arrow bounds in DoButtonAction and CheckIndexForUI keep.
	/// </summary>
	private CraftData[]         mCraftDataList;         // 车的数据列表
	/// <summary>
	/// Blink clock for the arrows. Tick advances it at twice real time and resets it at 6.
	/// </summary>
	private float 				mFlashTime 			= 0;
    /// <summary>
    /// Amount a bar's value rises per Tick call while moving toward its target, so the rise depends
    /// on frame count, not time: going from 0 to 100 takes 25 calls.
    /// </summary>
    int                         mBarStep            = 4;
    int                         mOrigScore          = 0;    // 当前的分数（动画中）
    int                         mDestScore          = 0;    // 目标分数
    float                       mScoreFlashTime     = 0;    // 分数动画播放时间
    bool                        mMotionAble         = true; // 动画开关
    bool                        IsFromZero          = true;
    int                         mMotionRange        = 20;   // 动画距离
    float                       mMotionSpeed        = 0.5f; // 动画速度
    /// <summary>
    /// Bars still animating, mapped to their target value. SetProcessBarValue adds entries and Tick
    /// removes them once a bar snaps onto a nonzero target.
    /// </summary>
    Dictionary<UiProcessBar, uint> mBarDest;
    /// <summary>
    /// Bars that finished during this Tick. They are removed from mBarDest after the loop because a
    /// Dictionary cannot be changed while its Keys are being enumerated.
    /// </summary>
    List<UiProcessBar>             mClearBar;
    //新手教学
    UipTutorial                 mTalkTutorial=null;
    
    public UipGarage()
    {
        // Created once here, so the same dictionary and list carry over across every show and hide
        // of the page.
        mBarDest        = new Dictionary<UiProcessBar, uint>();
        mClearBar       = new List<UiProcessBar>();
    }
	
	public override void CreateChild()
	{
		AddControl( mBackground);
		AddControl( mCarBot);
		AddControl( mCarView);
		AddControl( mB1);
		AddControl( mB2);
		AddControl( mB3);
		// 按钮
		AddControl( mLeftBtn);
		AddControl( mRightBtn);
		AddControl( mCarPrice);				// 价格
		AddControl( mPriceBg);				// 车价格

		AddControl( mBuyBtn);				// 购买
		AddControl( mSelectBtn);			// 选择
        AddControl(mUpgradeBtn);			// 升级
		AddControl( mCarBtn);				// 车包
		AddControl( mLock);					// 车锁
		AddControl( mCarLogo);				// 车车头
		AddControl( mScore);				// 分数
		AddControl( mCarName);				// 车名
		AddControl( mBaigongli);			// 百公里加速
		AddControl( mDanqi);				// 导气
		AddControl( mZuigaosudu);			// 最高速度
		AddControl( mCaokong);				// 车的操控
        //条
        AddControl(mNextBaigongliBar);			// 百公里加速
		AddControl(mCurrBaigongliBar);
        AddControl(mNextDanqiBar);				// 导气
		AddControl(mCurrDanqiBar);
		AddControl(mNextZuigaosuduBar);			// 最高速度
		AddControl(mCurrZuigaosuduBar);
		AddControl(mNextCaokongBar);				// 车的操控
		AddControl(mCurrCaokongBar);
	}

	// 当窗口初始化调用 只调用一次
	public override void Init()
	{
        // Both are overwritten in OnShow from the selection stored in GarageManager.
        mSelecetIndex = 0;
        mSelecetCarId = 0;
	}

    public void ReFlashLogo()
    {
        // Shows the car bag button only while IsHighCarBag holds. OnChangeCarCount applies the
        // same rule but also hides the button once car 12003 is owned.
        if (PlayerInfoManager.Instance().IsHighCarBag())
            mCarBtn.Show();
        else
            mCarBtn.Hide();
    }
	
	// 每次进入 UI 都会调用 可作为 Init 来使用
	public override void OnShow()
	{
        // Tutorial callbacks are registered only in the first game, and OnHide unregisters them
        // under the same check.
        if (PlayerInfoManager.Instance().GetIsFirstInGame())
            TutorialMaskManager.Instance().RegisterNotify(this);
		mCraftDataList = G.CraftDataMgr.GetAllData();
		// If the list is missing or the selected id is zero, the page returns before registering
		// notifications or drawing any car.
		if (mCraftDataList == null)
		{
			Debug.LogError("Missing CarData");
            return;
		}
        mSelecetCarId = GarageManager.Instance().GetSelectedCarId();
		if (mSelecetCarId == 0)
		{
			Debug.LogError("Missing SelectedCar");
            return;
		}

        // 注册车收购通知
        GarageManager.Instance().RegisterUpCarNotify(this);
        GarageManager.Instance().RegisterNotify( this);
		// UpdateIndex finds the stored car's position, sets the arrows and already draws the car
		// through CheckIndexForUI. The ShowCarView call after it draws the same car again, with
		// bars and score restarting from zero.
		UpdateIndex();
        ShowCarView(mSelecetIndex, true, true);
		// 刷新窗口控件
		PlayerInfoManager.Instance().ShowSBInGarage();
		ReFlashLogo();
	}
	
	// 窗口隐藏时调用 可用作退出处理
	public override void OnHide()
	{
		if (PlayerInfoManager.Instance().GetIsFirstInGame())
			TutorialMaskManager.Instance().UnRegisterNotify( this);
        // Undoes the registrations made in OnShow, then releases the car view. The view is only
        // destroyed in OnPageDestroy.
        GarageManager.Instance().UnRegisterUpCarNotify(this);
		GarageManager.Instance().UnRegisterNotify( this);
		mCarView.Release();
	}
	
	// 每一帧都会调用 须重载实现
	public override void Tick(float deltaTime)
	{
		// 刷新翻页按钮 方案一
		mFlashTime+=deltaTime	* 2;
		// mFlashTime grows by 2 per second, so (int)(mFlashTime % 2) flips between 0 and 1 every
		// half second: at 0.3 s it is 0.6 and the arrows are transparent, and at 0.5 s it is 1.0
		// and they are opaque. Resetting at 6, a multiple of 2, keeps the phase.
		int res		= (int)(mFlashTime % 2);
		if( res == 1 )
		{
			mLeftBtn.SetAlpha(1);
			mRightBtn.SetAlpha(1);
		}
		else
		{
			mLeftBtn.SetAlpha(0);
			mRightBtn.SetAlpha(0);
		}
		if( mFlashTime >= 6 )
		{
			mFlashTime	= 0;
		}
        if (mMotionAble )
        {
            // A bar rises by mBarStep per call while its target is more than one step above it.
            // Within one step, or with a target below the current value, it snaps to the target
            // and is queued for removal; for example 0 toward 10 goes 4, 8, then 10. A zero
            // target, or a bar already equal to its target, matches neither branch and keeps its
            // entry.
            foreach (UiProcessBar bar in mBarDest.Keys)
            {
                if (mBarDest[bar] > bar.GetCurValue() + mBarStep)
                {
                    bar.SetCurValue(bar.GetCurValue() + (uint)mBarStep);
                    continue;
                }
                else if (bar.GetCurValue() != mBarDest[bar] && mBarDest[bar] > 0)
                {
                    bar.SetCurValue(mBarDest[bar]);
                    mClearBar.Add(bar);
                    continue;
                }
            }
            // The score is lerped from mOrigScore to mDestScore with a factor rising by 3 per
            // second. Mathf.Lerp clamps the factor at 1, so the score arrives after about a third
            // of a second; for example, 0 to 600 shows 180 at 0.1 s. The factor resets only on a
            // frame where the score already equals its target.
            if (mDestScore != mScore.GetCurValue())
            {
                mScoreFlashTime += deltaTime * 3;
                mScore.SetCurValue((int)Mathf.Lerp(mOrigScore, mDestScore, mScoreFlashTime));
            }
            else
                mScoreFlashTime = 0;               
        }
        //Remove Bar which is finish the motion.
        int res1 = mClearBar.Count;
        if (res1>0)
        {
            for (int i = 0; i < res1; ++i )
            {
                UiProcessBar bar  = mClearBar[i];
                if (null!=bar)
                    mBarDest.Remove(bar);
            }
            mClearBar.Clear();
        }
	}

    /// <summary>
    /// Called by TutorialMaskManager with the current step, and acts only in the first game. Step 1
    /// opens the talk page with message 1062 and 2 as its second argument. Steps 2 and 3 let the
    /// control named BuyCar or UseCar through the mask, point the arrow at it and show the mask.
    /// doBuyCar answers step 2 by buying without a dialog and moving on to step 3.
    /// </summary>
    public void OnTutorialAction(int step)
    {
        if (PlayerInfoManager.Instance().GetIsFirstInGame())
        {
            if (1 == step)//创建教学对话
            {
                mTalkTutorial = (UipTutorial)G.UiMgr.GetUiPage(typeof(UipTutorial));
                string str = GameMessageManager.Instance().GetString(1062);
                mTalkTutorial.SetupPage(str,2);
            }
            else if (2 == step)
            {
                TutorialMaskManager.Instance().GetUipTutorialMask().AddGuestControl(GetControl("BuyCar"));
                TutorialMaskManager.Instance().GetUipTutorialMask().SetArrowPoint(GetControl("BuyCar"));
                TutorialMaskManager.Instance().GetUipTutorialMask().RefreshMask();
                TutorialMaskManager.Instance().GetUipTutorialMask().Show();
            }
            else if (3 == step)
            {
                TutorialMaskManager.Instance().GetUipTutorialMask().AddGuestControl(GetControl("UseCar"));
                TutorialMaskManager.Instance().GetUipTutorialMask().SetArrowPoint(GetControl("UseCar"));
                TutorialMaskManager.Instance().GetUipTutorialMask().RefreshMask();
                TutorialMaskManager.Instance().GetUipTutorialMask().Show();
            }
        }
    }

    /// <summary>
    /// With playMotion, this sets the start and target that Tick lerps between: from zero it first
    /// shows 0, otherwise it starts from whatever the label shows now. Without motion, the label,
    /// start and target all take destVal, so Tick sees no difference. destVal arrives as uint and
    /// is cast back to int.
    /// </summary>
    private void SetScoreValue( UiNumber scoreUI, uint destVal, bool playMotion, bool motionFromZero)
    {
        if( scoreUI == null )
            return;
        if( playMotion )
        {
            if( motionFromZero )
            {
                scoreUI.SetCurValue(0);
                mOrigScore      = 0;
            }
            else
            {
                mOrigScore       = scoreUI.GetCurValue();
            }            
            mDestScore      = (int)destVal;
        }
        else
        {
            scoreUI.SetCurValue( (int)destVal);
            mOrigScore      = (int)destVal;
            mDestScore      = (int)destVal;
        }
    }

    /// <summary>
    /// With playMotion, this only records destVal in mBarDest for Tick to approach, after dropping
    /// the bar to 0 when motionFromZero is set. Otherwise it sets the value at once. A null bar is
    /// ignored.
    /// </summary>
    private void SetProcessBarValue( UiProcessBar bar, uint destVal, bool playMotion, bool motionFromZero)
    {
        if( bar == null )
            return;
        if( playMotion )
        {
            if( motionFromZero )
                bar.SetCurValue( 0);
            mBarDest[bar]   = destVal;
        }
        else
            bar.SetCurValue( destVal);
    }

	// 当窗口 Destroy 时会调用
	protected override void OnPageDestroy()
	{
		mCarView.Destroy();
	}

    /// <summary>
    /// 显示车
    /// </summary>
    /// <param name="index">Index.</param>
    private void ShowCarView(int index, bool playMotion, bool motionFromZero)
    {
        // index is not range-checked; callers pass mSelecetIndex, which the arrow logic keeps
        // within the list.
        if (mCraftDataList == null)
            return;

        mSelecetIndex = index;				// 当前车

        CraftData craftData = mCraftDataList[mSelecetIndex];
        if (craftData != null)
        {
            int carId = craftData.GetID();
            mCarLogo.SetTexture(craftData.GetLogo());
            mCarPrice.SetCurValue(craftData.mCarPrice);
            mCarName.SetText(craftData.mDisplayName);
            mCarView.ShowCraft(carId);

            // carLev is the player's level for this car. It picks the stat rows below and,
            // compared with maxCarLev, decides whether upgrading is still possible.
            int carLev = GarageManager.Instance().GetCurrCarLevel(carId);
            int maxCarLev = CarDataManager.Instance().GetCarMaxLevel(carId);

            // Owned cars show the choose button and enable upgrading only below max level. Unowned
            // cars show the lock and the buy button. A disabled upgrade box is dimmed to 0.4
            // alpha.
            if (GarageManager.Instance().IsBuyCar(carId))
            {
                mLock.Hide();
                mBuyBtn.Hide();
                mSelectBtn.Show();

                if (carLev < maxCarLev)
                {
                    mUpgradeBtn.Enable(true);
                    mUpgradeBtn.mBox.SetAlpha(1.0f);
                }
                else
                {
                    mUpgradeBtn.Enable(false);
                    mUpgradeBtn.mBox.SetAlpha(0.4f);
                }
            }
            else
            {
                mLock.Show();
                mBuyBtn.Show();
                mSelectBtn.Hide();
                mUpgradeBtn.Enable(false);
                mUpgradeBtn.mBox.SetAlpha(0.4f);
            }

            CarParam carParam = CarDataManager.Instance().GetCarData(carId, carLev);
            CarDisplayBarParam carDisplayData = CarDataManager.Instance().GetCarDisplayData(carId, carLev);
            if (carParam != null && carDisplayData != null)
            {
                // The shown figures come from the level's CarParam: the 0-100 time is 2.5 /
                // SPEED_UP_DELTA, boost is 63 * MAX_SPEED * MAX_SPEED_UP and top speed is 63 *
                // MAX_SPEED. For SPEED_UP_DELTA 0.5, MAX_SPEED 4 and MAX_SPEED_UP 0.2 they read
                // 5.0, 50 and 252.
                float _baiGongLiJiaSuTime = 2.5f / carParam.SPEED_UP_DELTA;
                float _danQiUp = 63 * carParam.MAX_SPEED * carParam.MAX_SPEED_UP;
                float _zuiGaoSuDu = 63 * carParam.MAX_SPEED;
                float caoKong = carDisplayData.mLeftRightShowMaxAngleDelta;
                // 普通文本处理
                mBaigongli.SetText(_baiGongLiJiaSuTime.ToString("0.0"));
                mDanqi.SetText(Mathf.RoundToInt(_danQiUp).ToString("0"));
                mZuigaosudu.SetText(Mathf.RoundToInt(_zuiGaoSuDu).ToString("0"));
                mCaokong.SetText(caoKong.ToString("0"));
                //  车分数文件处理
                mScore.SetCurValue(Mathf.RoundToInt(_zuiGaoSuDu * 2.9f - _baiGongLiJiaSuTime * 28));
                SetScoreValue(mScore, (uint)Mathf.RoundToInt(_zuiGaoSuDu * 2.9f - _baiGongLiJiaSuTime * 28), playMotion, motionFromZero);
                // The bars take the display table's values for the current level, truncated to
                // uint.
                SetProcessBarValue(mCurrBaigongliBar, (uint)carDisplayData.mSpeedUpDelta, playMotion, motionFromZero);
                SetProcessBarValue(mCurrDanqiBar, (uint)carDisplayData.mMaxSpeedUp, playMotion, motionFromZero);
                SetProcessBarValue(mCurrZuigaosuduBar, (uint)carDisplayData.mMaxSpeed, playMotion, motionFromZero);
                SetProcessBarValue(mCurrCaokongBar, (uint)carDisplayData.mLeftRightShowMaxAngleDelta, playMotion, motionFromZero);
                // The next-level bars come from the row for carLev + 1. When no such row exists,
                // they are zeroed without animation.
                CarDisplayBarParam carDisplayData_LvUp = CarDataManager.Instance().GetCarDisplayData(carId, carLev + 1);
                if (carDisplayData_LvUp != null)
                {
                    SetProcessBarValue(mNextBaigongliBar, (uint)carDisplayData_LvUp.mSpeedUpDelta, playMotion, motionFromZero);
                    SetProcessBarValue(mNextDanqiBar, (uint)carDisplayData_LvUp.mMaxSpeedUp, playMotion, motionFromZero);
                    SetProcessBarValue(mNextZuigaosuduBar, (uint)carDisplayData_LvUp.mMaxSpeed, playMotion, motionFromZero);
                    SetProcessBarValue(mNextCaokongBar, (uint)carDisplayData_LvUp.mLeftRightShowMaxAngleDelta, playMotion, motionFromZero);
                }
                else
                {
                    mNextBaigongliBar.SetCurValue(0);
                    mNextDanqiBar.SetCurValue(0);
                    mNextZuigaosuduBar.SetCurValue(0);
                    mNextCaokongBar.SetCurValue(0);
                }
            }
        }
	}
	
	// 刷新 mSelecetIndex
	private void UpdateIndex()
	{
		// Linear search for the stored car id. When no entry matches, mSelecetIndex keeps its
		// previous value.
		if( mCraftDataList == null )
				return;
		for( int i=0; i<mCraftDataList.Length; ++i )
		{
			if( mCraftDataList[i].GetID() == mSelecetCarId )
			{
				mSelecetIndex = i;
				break;
			}
		}
		
		// CheckIndexForUI also redraws the car and stores its id back into GarageManager.
		CheckIndexForUI();	// 刷新左右键状态
	}

    /// <summary>
    /// Routes a click by comparing the control with each field. The arrows move one place within
    /// the list and refuse at either end; InitMoveToLeft gets false for the left arrow and true for
    /// the right. Returns false on every path, and OnButtonClick ignores the result.
    /// </summary>
    private bool DoButtonAction(UiControl button)
    {
        if (button == mLeftBtn)
        {
            if (mSelecetIndex <= 0)
                return false;
            mSelecetIndex--;
            mCarView.InitMoveToLeft(false);
            CheckIndexForUI();
        }
        else if (button == mRightBtn)
        {
            if (mSelecetIndex + 1 >= mCraftDataList.Length)
                return false;
            mSelecetIndex++;
            mCarView.InitMoveToLeft(true);
            CheckIndexForUI();
        }
        else if (button == mBuyBtn)
        {
            doBuyCar(false);
        }

        else if (button == mCarBtn)
        {
            doCarAction();
        }
        else if (button == mSelectBtn)	// 选择
		{
			// Choosing a car opens the shop through the default background page. In the first game
			// the tutorial mask is cleared before that.
			CraftData _temp = mCraftDataList[mSelecetIndex];
			if( _temp != null )
			{
				UipDefaultBackGround _temp1 = (UipDefaultBackGround)G.UiMgr.GetUiPage(typeof(UipDefaultBackGround));
				if( _temp1 )
				{
                    if (PlayerInfoManager.Instance().GetIsFirstInGame())
                    {
                        TutorialMaskManager.Instance().GetUipTutorialMask().ClearGuestControl();
                        TutorialMaskManager.Instance().GetUipTutorialMask().Hide();
                    }
					_temp1.ShowShop();
				}
			}
		}
        else if (button == mUpgradeBtn)
        {
            doUpgradeCar();
        }

        return false;
    }

    /// <summary>
    /// Offers an upgrade of the shown car as a paid item. Nothing happens at max level, when IAP
    /// unit 28601 is missing, or when the buy page is absent or already visible. OK calls
    /// ConfirmUpgradeCar, which only places the order; the view refresh arrives later through
    /// OnUpgradeCarLevel.
    /// </summary>
    private void doUpgradeCar()
    {
        CraftData _temp = mCraftDataList[mSelecetIndex];
        if (_temp == null)
            return;
        int _id = _temp.GetID();
        int _currLevel = GarageManager.Instance().GetCurrCarLevel(_id);
        int _maxLevel = CarDataManager.Instance().GetCarMaxLevel(_id);
        if (_currLevel >= _maxLevel)
            return;
        CallSysDialog _csd = new CallSysDialog();
        _csd.mTitle         = GameMessageManager.Instance().GetString( 1063); 
        _csd.mText          = GameMessageManager.Instance().GetString( 1064);
        _csd.mOKText        = GameMessageManager.Instance().GetString( 1065);
        _csd.mCancelText    = GameMessageManager.Instance().GetString( 1066);
        _csd.mOKCallBack    = this.ConfirmUpgradeCar;
        IAPCodeUnit _unit    = PurchaseManager.Instance().GetIAPUnit( 28601);
        if (_unit == null)
            return;
        _csd.mExText        = StringEx.ComposeString( GameMessageManager.Instance().GetString( 1123), _unit.mDesc, _unit.mValue);
		_csd.mExOperatorType = EIAPAction.UpgradeCar;
        UipBuyItems _temp1 = (UipBuyItems)G.UiMgr.GetUiPage(typeof(UipBuyItems));
        // The second argument is true when another level would remain after this one: level 3 of 5
        // gives 4 < 5, which is true, and level 4 gives false.
        if( _temp1 && !_temp1.IsVisible() )
            _temp1.CreateWindow(_csd, (_currLevel + 1 < _maxLevel), 6);
    }
		
	private bool ConfirmUpgradeCar(object obj)
	{
		PurchaseManager.Instance().OrderItem( 28601);
		return false;
	} 

    /// <summary>
    /// 车发生改变
    /// </summary>
    /// <param name="curValue">Current value.</param>
	public void OnChangeCarCount(int curValue)
	{
        // Owning car 12003 hides the bag button whatever IsHighCarBag says.
        if (GarageManager.Instance().IsBuyCar(12003))
        {
            mCarBtn.Hide();
            return;
        }
		if (PlayerInfoManager.Instance().IsHighCarBag())
            mCarBtn.Show();
        else
            mCarBtn.Hide();
	}

    /// <summary>
    /// 车升级
    /// </summary>
    /// <param name="newLevel">New level.</param>
	public void OnUpgradeCarLevel(int newLevel)
	{
        // Redraws without restarting from zero, then plays the level-up effect and shows toast
        // 1067.
        ShowCarView(mSelecetIndex, true, false);
		mCarView.ShowLevelUp();
		SystemCaller.Instance().CreateToast(GameMessageManager.Instance().GetString( 1067));
	}
		
	/// <summary>
	/// IsConfirm is false when called from the buy button and true when re-entered from
	/// ConfirmBuyCar. Returns at once for an owned car. With enough coins, a confirmed call or
	/// tutorial step 2 buys directly; otherwise a confirmation dialog opens. With too few coins,
	/// the dialog instead offers an in-app purchase sized by GarageManager.GetDeltaMoney.
	/// </summary>
	private void doBuyCar(bool IsConfirm)
	{
        if (PlayerInfoManager.Instance().GetIsFirstInGame())
		{
			TutorialMaskManager.Instance().GetUipTutorialMask().ClearGuestControl();
            TutorialMaskManager.Instance().GetUipTutorialMask().Hide();
		}
		CraftData _temp = mCraftDataList[mSelecetIndex];
		if (_temp == null)
			return;
		int _id = _temp.GetID();
		UipBuyItems _temp1 = (UipBuyItems)G.UiMgr.GetUiPage(typeof(UipBuyItems));
        if (GarageManager.Instance().IsBuyCar(_id))
            return;
		if ( WalletManager.Instance().GetCurrMoney() >= _temp.mCarPrice )
		{
			if( IsConfirm || (PlayerInfoManager.Instance().GetIsFirstInGame() && TutorialMaskManager.Instance().GetCurrStep() == 2))
			{
				// The price is deducted before AddBuyCar. Only a true result redraws the car,
				// without motion, and shows toast 1068.
				WalletManager.Instance().MoneyAddition(-_temp.mCarPrice);
				if( GarageManager.Instance().AddBuyCar(_id) )
				{
					ShowCarView(mSelecetIndex, false, true);
					mCarView.ShowLevelUp();
					SystemCaller.Instance().CreateToast(GameMessageManager.Instance().GetString( 1068));
				}
                // In the first game, the tutorial continues with step 3 after this purchase
                // branch.
                if (PlayerInfoManager.Instance().GetIsFirstInGame())
                {
                    TutorialMaskManager.Instance().GetUipTutorialMask().ClearGuestControl();
                    TutorialMaskManager.Instance().GetUipTutorialMask().Hide();
                    TutorialMaskManager.Instance().GoOnTutorial(3);
                }				
			}
			else
			{
				CallSysDialog _csd = new CallSysDialog();
				_csd.mTitle			= GameMessageManager.Instance().GetString( 1069);
				_csd.mText			= StringEx.ComposeString(GameMessageManager.Instance().GetString( 1070), _temp.mDisplayName, _temp.mCarPrice, WalletManager.Instance().GetCurrMoney());
				_csd.mOKText		= GameMessageManager.Instance().GetString( 1071);
				_csd.mCancelText 	= GameMessageManager.Instance().GetString( 1066);
				_csd.mCancelCallBack=CancelBuyCar;
				_csd.mOKCallBack 	= ConfirmBuyCar;
				if( _temp1 && !_temp1.IsVisible())
					_temp1.CreateWindow(_csd, false, 4);	// 金币足够，确认购买
			}
		}
		else
		{	// 金币不足 
			// _purchase stays empty unless a first purchase is still available, in which case
			// message 1072 is added to the text.
			string _purchase        = string.Empty;
			if (WalletManager.Instance().CanFristPurchase())
				_purchase 			= GameMessageManager.Instance().GetString(1072);
			CallSysDialog _csd      = new CallSysDialog();
			// The shortfall is kept in mObject so GotoPurchase can order that amount, and it is
			// also the key for the IAP unit. Without a matching unit, no dialog appears.
			int _deltaMoney         = GarageManager.Instance().GetDeltaMoney(_temp.mCarPrice);
			_csd.mObject            = _deltaMoney;
			_csd.mTitle				= GameMessageManager.Instance().GetString( 1069);
			_csd.mText				= StringEx.ComposeString( GameMessageManager.Instance().GetString( 1073), _temp.mCarPrice, _purchase);
			
			IAPCodeUnit _unit 		= PurchaseManager.Instance().GetIAPUnit( _deltaMoney);
			if (_unit == null)
				return;
			_csd.mExText			= StringEx.ComposeString(GameMessageManager.Instance().GetString( 1120), _unit.mValue, _unit.mDesc);
			_csd.mOKText			= GameMessageManager.Instance().GetString( 1074);
			_csd.mCancelText 		= GameMessageManager.Instance().GetString( 1066);
			_csd.mOKCallBack 		= this.GotoPurchase;
			if (_temp1 && !_temp1.IsVisible())
				_temp1.CreateWindow(_csd, false, 1);	// 金币不足 转到充值界面
		}
	}
		
	/// <summary>
	/// Turns the boxed shortfall back into an int and orders that much money.
	/// </summary>
	private bool GotoPurchase(object obj)
	{
        WalletManager.Instance().PurchaseOrderMoney(Convert.ToInt32(obj));
		return false;
	}
		
	private bool CancelBuyCar(object obj)
	{
        // Cancelling during tutorial step 2 hides the mask and restarts step 2, so the buy button
        // is highlighted again.
        if (PlayerInfoManager.Instance().GetIsFirstInGame() && TutorialMaskManager.Instance().GetCurrStep() == 2)
		{
			TutorialMaskManager.Instance().GetUipTutorialMask().ClearGuestControl();
            TutorialMaskManager.Instance().GetUipTutorialMask().Hide();
			TutorialMaskManager.Instance().GoOnTutorial(2);
		}

        return true;
	}
		
	/// <summary>
	/// Re-enters doBuyCar with IsConfirm true, which skips the dialog and buys if coins still
	/// suffice.
	/// </summary>
	private bool ConfirmBuyCar(object obj)
	{
		doBuyCar(true);
        return true;
	}
	
	/// <summary>
	/// 通知左右箭头刷新
	/// </summary>
	private void CheckIndexForUI()
	{
		// With a single car, index 0 takes the first branch, so the right arrow shows but
		// DoButtonAction refuses the move.
		if( mSelecetIndex <= 0 )
		{
			mLeftBtn.Hide();
			mRightBtn.Show();
		}
		else if( mSelecetIndex+1 >= mCraftDataList.Length )
		{
			mRightBtn.Hide();
			mLeftBtn.Show();
		}
		else	// 左右箭头都显示
		{
			mLeftBtn.Show();
			mRightBtn.Show();
		}

		// For a non-null entry, this draws the car with bars from zero and saves it as
		// GarageManager's selected car, so each accepted arrow press changes the stored choice.
		CraftData _temp = mCraftDataList[mSelecetIndex];
		if( _temp != null )
		{
			ShowCarView(mSelecetIndex, true, true);
			GarageManager.Instance().SetSelectedCarId( _temp.GetID());
            mSelecetCarId = _temp.GetID();
		}
	}
	
	// 打开车包
	private void doCarAction()
	{
        // Acts only while IsHighCarBag holds. When CheatManager reports IsNoConfirm for 38612 the
        // bag is ordered straight away; otherwise the car page is shown.
        if (PlayerInfoManager.Instance().IsHighCarBag())
        {
            bool canConfirm = CheatManager.Instance().IsNoConfirm(38612);
            if(canConfirm)
                PlayerInfoManager.Instance().OrderCarBag(false);
            else{
                PlayerInfoManager.Instance().ShowCarPage();
            }
        }
	}

    public override void OnButtonClick(UiButton button, int type)
    {
        // Only type 0 clicks are handled.
        if (type == 0)
            DoButtonAction(button);
    }

    public override void Main()
    {
    }
}
