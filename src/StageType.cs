/// <summary>
/// Tutorial steps handed to TutorialMaskManager.GoOnTutorial. MainMenu is the first main-menu step
/// (ETutorialStep.StepTalkBuyCar).
/// </summary>
public static class StageType
{
	public const int MainMenu = 1;
}
