/*
 * Holds plain data for one prop use; executor and target types start at 0.
 */
using UnityEngine;

public class PropDesc
{
	public PropDesc()
	{
		mExecutorType = 0;
		mTargetType = 0;
	}
	public int mTemplateID; //道具描述ID
	public int mInitialPipelineState;
	public int mExecutorType;
	public int mExecutorID;
	public int mTargetType;
	public int mTargetID;
}
