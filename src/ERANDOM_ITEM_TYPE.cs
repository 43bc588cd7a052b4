/// <summary>
/// Kinds of items RandomSceneItemManager lays on the track; RaceHander resets kind 1 (Money) each lap.
/// </summary>
public enum ERANDOM_ITEM_TYPE {
	Acc,
	Money,
	Hinder,
}
