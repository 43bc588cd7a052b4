/*
 * Tracks one held game key and how long it has been held, advanced by Update with each frame's
 * time.
 */
using UnityEngine;

public class DeadInputKey {
    
    private EGameKey mKey = EGameKey.None;
    private float mDeadTime = 0;
    
    public void Begin(EGameKey key)
    {
        mKey = key;
        mDeadTime = 0;
    }

    public void End(EGameKey key)
    {
        // Releasing any key other than the last one passed to Begin leaves that timer running.
        if(mKey == key) {
            mKey = EGameKey.None;
            mDeadTime = 0;
        }
    }

    public void End()
    {
        mKey = EGameKey.None;
        mDeadTime = 0;
    }

    public void Update(float deltaTime)
    {
        if(mKey != EGameKey.None)
            mDeadTime += deltaTime;
    }

    public EGameKey GetKey() {
        return mKey;
    }

    public float GetDeadTime() {
        return mDeadTime;
    }
}
