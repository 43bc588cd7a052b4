/*
 * Loads per-car tuning tables on demand from CSV files under config/CarPhy and caches them by car
 * id. Each CSV row becomes one level: its first four fields are read as floats into a CarParam and
 * its next four as ints into a CarDisplayBarParam, so both arrays grow in step and level N comes
 * from row N. Lookups go through GetCarDataParamArray, which scans the cache and loads the file on
 * a miss. Levels count from 1, and an out-of-range level or a missing file gives null.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

[Serializable]
public class CarDataParamArray
{
	public int mCarId;
	public CarParam[] mCarDataList; //等级数组，等级从1开始 11
	public CarDisplayBarParam[] mCarDisplayParamList; //等级数组，等级从1开始 7
}

[Serializable]
public class CarDisplayBarParam
{
	//速度指示器
	public int mMaxSpeed; 		//最高速度，速度档
	public int mSpeedUpDelta; 	//变化梯度
	public int mMaxSpeedUp;
	//方向指示器
	public int mLeftRightShowMaxAngleDelta;
}

[Serializable]
public class CarDataManager
{
	const string CONFIG_PARENT_NODE = "config/CarPhy/";
	static CarDataManager mInstance;
	List<CarDataParamArray> mDataList;

	public CarDataManager()
	{
		mDataList = new List<CarDataParamArray>();
	} 
	
	public static CarDataManager Instance()
	{
		if (mInstance == null)
			mInstance = new CarDataManager();
		return mInstance;	
	}

	//获取坐骑余物理属性，key:等级
	public virtual CarParam GetCarData(int id, int level)
	{
		CarDataParamArray dataArray = GetCarDataParamArray(id);
		if( dataArray == null )
		{
			if( LoadCarData(id) == false )
			{
				Debug.Log("missing Data-"+id);
				return null;
			}
		}
		dataArray = GetCarDataParamArray(id);
		
		if(dataArray != null)
		{
			// Level 1 maps to index 0; with 11 rows, levels 1 to 11 are valid and level 12 returns
			// null.
			if(level >= 1 && level <= dataArray.mCarDataList.Length)
				return dataArray.mCarDataList[level - 1];
		}

		return null;
	}
	
	//获取坐骑速度指示器数据
	public virtual CarDisplayBarParam GetCarDisplayData(int id, int level)
	{
		CarDataParamArray dataArray = GetCarDataParamArray(id);
		if( dataArray == null )
		{
			if( LoadCarData(id) == false )
			{
				Debug.Log("missing Data-"+id);
				return null;
			}
		}
		dataArray = GetCarDataParamArray(id);
		
		if (dataArray != null)
		{
			if(level >= 1 && level <= dataArray.mCarDisplayParamList.Length)
				return dataArray.mCarDisplayParamList[level - 1];
		}
		
		return null;
	}
	//获取坐骑物理属性最大等级
	public virtual int GetCarMaxLevel(int carId)
	{
		// Unlike the getters above, a car whose file cannot be read gives a maximum level of 0.
		CarDataParamArray dataArray = GetCarDataParamArray(carId);

		if( dataArray == null )
			return 0;
		
		return dataArray.mCarDataList.Length;
	}
	
	/// <summary>
	/// A linear scan of the cache; on a miss it loads the file and calls itself once more, and that
	/// call then finds the entry just added.
	/// </summary>
	private CarDataParamArray GetCarDataParamArray(int id)
	{
		for(int i = 0; i < mDataList.Count; i++)
		{
			if(id == mDataList[i].mCarId)
				return mDataList[i];
		}

		if( LoadCarData(id) == false )
			return null;

		return GetCarDataParamArray(id);
	}

	private bool LoadCarData(int id)
	{
		// For id 5 this builds "config/CarPhy/5.csv".
		string configFile = CONFIG_PARENT_NODE + id + ".csv";
		Csv data = new Csv(configFile);
		// A file that cannot be read adds nothing to the cache, so a later lookup tries to load it
		// again.
		if(!data.CanRead())
			return false;
		
		CarDataParamArray arrayParams = new CarDataParamArray();
		arrayParams.mCarId = id;
		
		List<CarParam> params_ = new List<CarParam>();
		List<CarDisplayBarParam> displayParams = new List<CarDisplayBarParam>();
		
		while(data.CanRead())
		{
			//----坐骑数据
			CarParam param = new CarParam();
			param.MAX_SPEED						= data.ReadFloat();
			param.SPEED_UP_DELTA				= data.ReadFloat();
			param.MAX_SPEED_UP					= data.ReadFloat();
			param.LEFT_RIGHT_SHOW_MAX_ANGLE_DELTA = data.ReadFloat();
			params_.Add(param);
			


			//----速度指示器 右侧 数据
			CarDisplayBarParam displayParam = new CarDisplayBarParam();

			displayParam.mMaxSpeed = data.ReadInt();
			displayParam.mSpeedUpDelta = data.ReadInt();
			displayParam.mMaxSpeedUp = data.ReadInt();
			displayParam.mLeftRightShowMaxAngleDelta = data.ReadInt();


			displayParams.Add(displayParam);
			
			// Moves to the next row, so any fields after the eighth are ignored.
			data.NextLine();
		}
		arrayParams.mCarDataList = params_.ToArray();
		arrayParams.mCarDisplayParamList = displayParams.ToArray();

		mDataList.Add(arrayParams);
		
		data.Close();
		data = null;
		
		return true;
	}
}
