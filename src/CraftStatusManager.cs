/*
 * Holds one flag, true at construction, read by EnableReset() and set by EnableReset(bool).
 */
using System;

[Serializable]
public class CraftStatusManager
{
    private bool mEnableReset;

    public CraftStatusManager()
    {
        this.mEnableReset = true;
    }

    public virtual bool EnableReset()
    {
        return this.mEnableReset;
    }

    public virtual void EnableReset(bool enable)
    {
        this.mEnableReset = enable;
    }

    public virtual void Main() {}
}
