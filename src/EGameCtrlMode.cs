/// <summary>
/// Game controller modes. Quick match's NormalRace, SurvivalRace and EliminateRace are the same
/// modes as NormalSpeed, Survival and Eliminate (GameCtrlManager.BeginNewMatch starts those), so they
/// share their values. Speed is the menu's initial choice, with no controller of its own.
/// </summary>
public enum EGameCtrlMode {
	None,
	NotPlaying,
	Speed,
	NormalSpeed,
	Survival,
	Eliminate,
	Tutorial,
	Rank,
	NormalRace = NormalSpeed,
	SurvivalRace = Survival,
	EliminateRace = Eliminate,
}
