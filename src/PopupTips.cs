/// <summary>
/// 弹出提示类
/// </summary>
public class PopupTips
{
	/// <summary>
	/// Takes the effect template id; the instance id stays 0 until it is set.
	/// </summary>
	public PopupTips(int id) { mEffectTempId = id; }
	
	public void SetTempId(int id) { mEffectTempId = id; }
	public int GetTempId() { return mEffectTempId; }
	
	public void SetInstId(int id) { mEffectInstId = id; }
	public int GetInstId() { return mEffectInstId; }
	
	private int mEffectTempId;
	/// <summary>
	/// Id of the created effect, set by PopupTipsManager when the tip is shown.
	/// </summary>
	private int mEffectInstId;
}
