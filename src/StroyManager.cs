/*
 * Loads fleet rows from a CSV file into a list when the lazily created shared instance is first
 * requested, then looks rows up by ID. Each row is read in the order ID, name, description, award
 * text, reward number. If the file can't be read, the list stays empty and every lookup returns
 * null. When IDs repeat, the first row wins.
 */
using System;
using System.Collections.Generic;
[Serializable]
public class FleetDataParam {
	public int mFleetID;
	public string mFleetName;
	public string mFleetDesc;
	public string mPassAward;
	public int mPassReward;

	public FleetDataParam() {
		mFleetName = string.Empty;
		mFleetDesc = string.Empty;
		mPassAward = string.Empty;
	}
}

[Serializable]
public class StroyManager {
	private const string CONFIG_FILE_PATH = "config/Stroy/fleet.csv";//存储舰队名称Datatable的路径
	private static StroyManager mInstance;
	private List<FleetDataParam> mDataList;
	
	public StroyManager() {
		mDataList = new List<FleetDataParam>();
		LoadData();
	}
	
	public static StroyManager Instance() {
		if (mInstance == null)
			mInstance = new StroyManager();
		return mInstance;
	}

	public virtual FleetDataParam GetFleetDataParam (int id)
	{
		for (int i = 0; i < mDataList.Count; ++i) {
			if (id == mDataList[i].mFleetID) {
				return mDataList[i];
			}
		}
		return null;
	}

	private bool LoadData() {
		
		Csv data = new Csv(CONFIG_FILE_PATH);//传入一个路径 创建一个Csv文件 路径在资源下
		if (!data.CanRead())//具体读取规则可以看看 Csv这个类 的写法
			return false;

		while (data.CanRead()) {
			FleetDataParam instance = new FleetDataParam();
			instance.mFleetID = data.ReadInt();
			instance.mFleetName = data.ReadString();
			instance.mFleetDesc = data.ReadString();
			instance.mPassAward = data.ReadString();
			instance.mPassReward = data.ReadInt();

			mDataList.Add(instance);
			// Moves to the next row before the loop checks CanRead again.
			data.NextLine();
		}
		data.Close();
		data = null;
		return true;
	}
	
	public virtual void Main()
	{
	}

}
