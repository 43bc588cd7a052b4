using UnityEngine;

/// <summary>
/// Holds data only. Nothing here checks the values, so codes follow the inline comments.
/// </summary>
public class PropTemplate
{
	public int mID; //道具模版ID
	public string mName; //道具名称
	public string mIcon; //道具文件名
	public int mMutexType; //互斥类型(0.攻击道具 1.防御道具 2.增益道具)
	public int mMutexPriority; //互斥优先级
	public int mForbidTriggerCondition; //禁止触发条件
	public int mForceStopCondition; //强制停止条件
	public int mPipelineType; //道具管线类型
	public int mAimEffectTemplateID; //目标指示特效模版编号
	public float mAbleRange; //道具有效range
	public float mAIMissChance; //AI脱靶率
	public int mProcessEffectTemplateID; //道具作用过程特效ID
	public int mEffectParamInt0;
	public float mEffectParamFloat0;
	public float mTriggerFrequence;   // 触发频率
	public int mTriggerSubPropID; //道具子触发ID
	public int mTargetType; //道具类型(0.自身 1.其他玩家 2.炸弹)
}
