/// <summary>
/// Craft animations; each name is the clip name (CraftAnimTranslate). None must stay first and Max
/// last, values running 0..Max without gaps. Effect tables store these values as AnimID.
/// </summary>
public enum ECraftAnim {
	None,
	FeiTingIdle,
	FeiTingSpeedup,
	FeiTingZhaFei,
	FeiTingZhen,
	FeiTingChuiQi,
	FeiTingXuanZhuan,
	FeiTingShangYao,
	Max,
}
