// Stands in for the Unity engine: AsyncOperation, done once the level load it stands for has run.
namespace UnityEngine
{
	public class AsyncOperation
	{
		public bool isDone { get; internal set; }
		public float progress { get { return isDone ? 1f : 0f; } }
	}
}
