/*
 * Counts a player's money pickups, item uses and obstacle hits, and turns the first two plus the
 * selected car's stats into a score. Player increments the counters, and scores read the car
 * currently selected in the garage.
 */
using System;



[System.Serializable]	
public class PlayerActionRecorder {
    public int mUseItemCount;
    public int mHitHinderCount;
    public int mGetMoney;

    public PlayerActionRecorder()
{
        mUseItemCount = 0;
        mHitHinderCount = 0;
        mGetMoney = 0;
   
    
}

    public virtual int GetCarBaseScore()
    {
        int carID = GarageManager.Instance().GetSelectedCarId();
        int carLevel = GarageManager.Instance().GetCurrCarLevel(carID);
        CarParam carData = CarDataManager.Instance().GetCarData(carID,carLevel);

        if(carData ==null)
            return 0;
            
        // Base score is round(63 * MAX_SPEED * 2.9 - 2.5 / SPEED_UP_DELTA * 28); MAX_SPEED 10 and
        // SPEED_UP_DELTA 2.5 give 1827 - 28 = 1799.
        float temp1 = (2.5f / carData.SPEED_UP_DELTA);
        float temp2 = (63 * carData.MAX_SPEED);
        int baseScore = (int)UnityEngine.Mathf.RoundToInt(temp2 * 2.9f - temp1 * 28);
    
        return baseScore;
    }



public virtual int GetRecorderScore()
{
        int carID = GarageManager.Instance().GetSelectedCarId();
        int carLevel = GarageManager.Instance().GetCurrCarLevel(carID);
        CarParam carData = CarDataManager.Instance().GetCarData(carID,carLevel);

        if(carData ==null)
            return 0;
            
        int baseScore = GetCarBaseScore();
        // Hits are not scored: a base of 1799 with 5 pickups and 2 item uses gives 1799 + 45 + 200
        // = 2044.
        int score = baseScore + mGetMoney * 9 + mUseItemCount * 100  ;
    
        return score;
    }

    public virtual int GetMoneyCount()
{
        return mGetMoney;
}

    public virtual void UpdateMoneyCount()
{
        mGetMoney++;
    }

    public virtual int GetHitHinderCount()
{
        return mHitHinderCount;
    }

    public virtual void UpdateHitHinder()
{
        mHitHinderCount++;
    }

    public virtual int GetUseItemCount()
{
        return mUseItemCount;
    }

    public virtual void UpdateUseItem()
{
        mUseItemCount++;
    }

    public virtual void Main()
{
        
    }    
}
