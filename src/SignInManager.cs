/*
 * Keeps a daily sign-in streak in PlayerSettingsManager. It stores the last sign-in date as a
 * short-date string plus a streak counter, works out whole days since that date, resets the streak
 * when a day is missed, and grants money and props scaled by a multiplier.
 */
using System;

[Serializable]
public class SignInManager
{
    private static SignInManager mInstance = null;
    
    public SignInManager()
    {
        
    }
    
    public static SignInManager Instance()
    {
        if (mInstance == null)
            mInstance = new SignInManager();

        return mInstance; 
    }

    public void SetSeries(int val)
    {
        PlayerSettingsManager.Instance().SetInt(SERIES_SIGNIN, val);
    }

    public int GetSeries()
    {
        return PlayerSettingsManager.Instance().GetInt(SERIES_SIGNIN, 0);
    }

    /// <summary>
    /// Writes today's date in the current culture's short-date format and extends the streak by
    /// one. It does not call Save.
    /// </summary>
    public void SetSiginDay()
    {
        PlayerSettingsManager.Instance().SetString(LAST_SIGIN_DAY, DateTime.Now.ToString("d"));
        SetSeries(GetSeries()+1);
    }

    public string GetLastSiginDay()
    {
        return PlayerSettingsManager.Instance().GetString(LAST_SIGIN_DAY, string.Empty);
    }

    /// <summary>
    /// Returns -1 and resets the streak when no sign-in was ever stored. Today is formatted and
    /// re-parsed like the stored value, so time of day drops out: a sign-in three calendar days ago
    /// gives 3.
    /// </summary>
    public int GetSignInDayInterval()
    {
        string str = GetLastSiginDay();
        if (string.IsNullOrEmpty(str))
        {
            SetSeries(0);
            return -1;
        }
        DateTime last = DateTime.Parse(str);
        DateTime today = DateTime.Parse(DateTime.Now.ToString("d"));
        TimeSpan time = today - last;
        
        return time.Days;
    }

    public bool IsTodaySignin()
    {
        int val = GetSignInDayInterval();
        return (0 == val);
    }

    /// <summary>
    /// An interval of 0 or 1 keeps the streak. Anything else, including the never-signed-in -1,
    /// resets it to zero as a side effect.
    /// </summary>
    public bool IsSeries()
    {
        int val = GetSignInDayInterval();
        if (1 == val || 0 == val)
            return true;
        SetSeries(0);
        return false;
    }

    /// <summary>
    /// With mul 1 this gives 5000 money and 2 props. With mul 3 it gives 10000 money and 6 props,
    /// doubled to 12 when CanFristPurchase returns false. The prop type is drawn at random.
    /// </summary>
    public void Reward(int mul)
    {
        int addirion = 5000+2500*(mul-1);
        int prop = 2*mul;
        if (!WalletManager.Instance().CanFristPurchase()) prop *= 2;
        int type = PropFactory.GetPropID(UnityEngine.Random.Range(0f, 1f));

        WalletManager.Instance().MoneyAddition(addirion);
        PlayerInfoManager.Instance().PropAddition(type, prop);
        SystemCaller.Instance().CreateToast(string.Format(GameMessageManager.Instance().GetString(1051), addirion, PlayerInfoManager.Instance().GetPropName(type), prop));
    }
    
    public void Main()
    {
        
    }
    
    private readonly string SERIES_SIGNIN = "SIGIN";
    private readonly string LAST_SIGIN_DAY = "Days";
}
