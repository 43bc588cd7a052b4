/*
 * Controls the craft that traces the host player from live input. Each motion think sets the car
 * AI step to deltaTime times the balance percent and reads the four game keys and the gravity
 * axes. CopyToCarController then hands these on. Prop thinking is turned off.
 */
using System;

[Serializable]
public class TraceHostPlayerController : TraceAIController
{
    public Single Horizontal;
    public Single Vertical;

    public TraceHostPlayerController(CraftBase craft)
        : base(craft)
    {
    }

    public override void InitTarget()
    {
    }

    protected override void ThinkAboutProp(Single deltaTime)
    {
    }

    protected override void ThinkAboutMotion(Single deltaTime)
    {
        mCraftBase.GetCarAi().DeltaTime = deltaTime * mBanlanceSpeedPercent;
        mIsUpKeyDown = InputManager.Instance().GetGameKeyDown(EGameKey.Accelerate);
        mIsDownKeyDown = InputManager.Instance().GetGameKeyDown(EGameKey.Back);
        mIsLeftKeyDown = InputManager.Instance().GetGameKeyDown(EGameKey.Left);
        mIsRightKeyDown = InputManager.Instance().GetGameKeyDown(EGameKey.Right);
        Horizontal = GravityManager.Instance().Horizontal();
        Vertical = GravityManager.Instance().Vertical();
    }


    public override CarController CopyToCarController()
    {
        CarController carController = new CarController();
        carController.IsDownKeyDown = mIsDownKeyDown;
        carController.IsUpKeyDown = mIsUpKeyDown;
        carController.IsLeftKeyDown = mIsLeftKeyDown;
        carController.IsRightKeyDown = mIsRightKeyDown;
        carController.Horizontal = Horizontal;
        carController.Vertical = Vertical;
        // With gravity control on, the axes replace the keys and exactly one key of each pair is
        // set. Example: Horizontal 0 gives left, and Vertical 0 gives up.
        if (CarController.mGravity)
        {
            carController.IsLeftKeyDown = !(carController.Horizontal > 0);
            carController.IsRightKeyDown = carController.Horizontal > 0;
            carController.IsUpKeyDown = !(carController.Vertical < 0);
            carController.IsDownKeyDown = carController.Vertical < 0;
        }
        return carController;
    }

}
