using UnityEngine;
using System;
using System.Collections.Generic;

/// <summary>
/// Tips shown while a race loads (config/Tips/LoadingTips.csv: int matchType, str text; match type
/// 0 for the modes without one) and after a lost race (config/Tips/LoseTips.csv: str text).
/// </summary>
[Serializable]
public class HelpTipsManager
{
	private readonly string LOADING_TIPS_PATH = "config/Tips/LoadingTips.csv";
	private readonly string LOSE_TIPS_PATH = "config/Tips/LoseTips.csv";
	private static HelpTipsManager mInstance;
	private List<int> mLoadingTipsType = new List<int>();
	private List<string> mLoadingTips = new List<string>();
	private List<string> mLoseTips = new List<string>();

	public HelpTipsManager()
	{
		Csv csv = new Csv(LOADING_TIPS_PATH);
		while(csv.CanRead())
		{
			mLoadingTipsType.Add(csv.ReadInt());
			mLoadingTips.Add(csv.ReadString());
			csv.NextLine();
		}
		csv.Close();

		csv = new Csv(LOSE_TIPS_PATH);
		while(csv.CanRead())
		{
			mLoseTips.Add(csv.ReadString());
			csv.NextLine();
		}
		csv.Close();
	}

	public static HelpTipsManager Instance()
	{
		if(mInstance == null)
			mInstance = new HelpTipsManager();
		return mInstance;
	}

	/// <summary>
	/// A random tip of the match type (1 speed, 2 survival, 3 eliminate, 0 other); empty if none.
	/// </summary>
	public virtual string GetLoadingTips(int matchType)
	{
		List<string> tips = new List<string>();
		for(int i = 0; i < mLoadingTips.Count; ++i)
		{
			if(mLoadingTipsType[i] == matchType)
				tips.Add(mLoadingTips[i]);
		}
		return RandomTip(tips);
	}

	public virtual string GetLoseTips()
	{
		return RandomTip(mLoseTips);
	}

	private string RandomTip(List<string> tips)
	{
		return tips.Count == 0 ? string.Empty : tips[UnityEngine.Random.Range(0, tips.Count)];
	}
}
