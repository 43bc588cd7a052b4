/// <summary>
/// Character animations; each name is the clip name (CharAnimTranslate). none must stay first and
/// Total last, values running 0..Total without gaps.
/// </summary>
public enum ECharAnim {
	none,
	idle,
	drive,
	finish,
	useitem,
	Total,
}
