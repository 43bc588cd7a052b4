/*
 * Leaderboard page. On show it clears the list, subscribes to PlayerRankerManager and requests the
 * top list, which arrives through the IRanker callback UpdateRanker. UpdateRanker rebuilds the
 * rows, marks and scrolls to the player's own row, and fills in the player's rank, best score and
 * name. Buttons lead either to renaming through an edit dialog or to starting a match. OnHide
 * drops the subscription, so a hidden page receives no updates.
 */
using System;
using UnityEngine;

[Serializable]
public class UipRankList : UiPageValteLin, IRanker
{
	public UiBox mBackground;

	public UiBox mB1;

	public UiBox mB2;

	public UiBox mB3;

	public UiBox mBlank;

	public UiButton mRenameBtn;

	public UiBoxButton mChallengeBtn;

	public MsgList mRankList;

	public UiBox mNoRank;

	public UiLabel mMyNicknameLabel;

	public UiNumber mMyRankLabel;

	public UiNumber mMyScore;

	public override void CreateChild()
	{
		AddControl(mBackground);
		AddControl(mB1);
		AddControl(mB2);
		AddControl(mB3);
		AddControl(mBlank);
		AddControl(mRenameBtn);
		AddControl(mChallengeBtn);
		AddControl(mRankList);
		AddControl(mMyNicknameLabel);
		AddControl(mMyRankLabel);
		AddControl(mMyScore);
		AddControl(mNoRank);
	}

	public override void Init()
	{
	}

	public override void OnShow()
	{
		// Cleared before the request so that stale rows are not shown while the top list is
		// pending.
		mRankList.Clear();
		mBlank.SetTexture(G.UiMgr.GetBlackTexture());
		PlayerRankerManager.Instance().RegisterNotify(this);
		PlayerRankerManager.Instance().GetTopList();
	}

	public override void OnHide()
	{
		PlayerRankerManager.Instance().UnRegisterNotify(this);
	}

	public override void Tick(float deltaTime)
	{
	}

	private bool DoButtonAction(UiControl button)
	{
		if (button == mRenameBtn)
		{
			ChangeName();
		}
		else if (button == mChallengeBtn)
		{
			Chanllenge();
		}
		return false;
	}

	private void Chanllenge()
	{
		// Without a purchased car selected, this page hides and the garage opens with a message
		// instead of a match starting.
		if (!GarageManager.Instance().IsSelectedCarBuy())
		{
			UipDefaultBackGround uipDefaultBackGround = (UipDefaultBackGround)(object)G.UiMgr.GetUiPage(typeof(UipDefaultBackGround));
			if ((bool)uipDefaultBackGround)
			{
				((UiPage)this).Hide();
				uipDefaultBackGround.ShowGarage(GameMessageManager.Instance().GetString(1075));
			}
		}
		else
		{
			PlayerRankerManager.Instance().BeginMatch();
		}
	}

	private void ChangeName()
	{
		CallSysDialog callSysDialog = new CallSysDialog();
		callSysDialog.mTitle = GameMessageManager.Instance().GetString(1076);
		callSysDialog.mText = mMyNicknameLabel.GetText();
		callSysDialog.mEditChangeCallBack = OnChangeNickyName;
		SystemCaller.Instance().CreateEditDialog(callSysDialog);
	}

	/// <summary>
	/// Edit-dialog callback that strips newlines and spaces, so " Ace\n" becomes "Ace"; text that
	/// is empty after stripping is ignored, and true is returned in every case.
	/// </summary>
	private bool OnChangeNickyName(string str)
	{
		str = str.Replace("\n", string.Empty);
		str = str.Replace(" ", string.Empty);
		if (!string.IsNullOrEmpty(str))
		{
			mMyNicknameLabel.SetText(str);
			PlayerRankerManager.Instance().UpdateUserName(str);
		}
		return true;
	}

	public override void OnButtonClick(UiButton button, int type)
	{
		if (type == 0)
		{
			DoButtonAction(button);
		}
	}

	public void UpdateRanker(G2C_TopList lisr)
	{
		mRankList.Clear();
		Vector2 scrollPosition = Vector2.zero;
		for (int i = 0; i < G2C_TopList.kaRanking_SIZE; i++)
		{
			RankInfo info = lisr.kaRanking[i];
			// The rank column shows the 1-based position i + 1.
			MsgItem msgItem = mRankList.AddItem(info.GetName(), (i + 1).ToString(), info.GetScore().ToString(), 0, false);
			// The player's own row, where unRank equals its 1-based position, is disabled and its
			// Y becomes the scroll target; unRank 0 matches no row and leaves the scroll at zero.
			if (lisr.unRank == i + 1)
			{
				msgItem.Enable(false);
				scrollPosition.y = msgItem.GetY();
			}
		}
		// Ranks outside 1..30, such as 0 or 31, show the no-rank box instead of a number.
		if ((int)lisr.unRank > 30 || (int)lisr.unRank <= 0)
		{
			mNoRank.Show();
			mMyRankLabel.Hide();
		}
		else
		{
			mNoRank.Hide();
			mMyRankLabel.SetCurValue((int)lisr.unRank);
			mMyRankLabel.Show();
		}
		mRankList.mScrollPosition = scrollPosition;
		// Best score and name come from the manager, not from the received list.
		mMyScore.SetCurValue((int)PlayerRankerManager.Instance().GetBestScore());
		mMyNicknameLabel.SetText(PlayerRankerManager.Instance().GetUserName());
	}

	public void GetIMSI(string str)
	{
	}

	public void UpdateRankerText(G2C_RequestRankInfo info)
	{
	}

	public override void Main()
	{
	}
}
