/*
 * Declares NetClient, which extends TcpClientBase with empty overrides, an empty MonoBehaviour,
 * and SocketLock, which guards code with Monitor on a private object.
 */
using UnityEngine;

[System.Serializable]
public class NetClient : TcpClientBase
{
	public NetClient(int receiveBuffSize, int processBuffSize): base(receiveBuffSize, processBuffSize)
	{}
	
	public virtual void FixedUpdate(float deltaTime) {}
	protected override void OnReceiveData(NetMessage message) {}
	protected override void OnConnectStateChanged(EConnectState state) {}
	protected override void OnDisconnected(EDisconnectReason reason) {}
	public override void Main() {}
}

[System.Serializable]
public class SocketDefine : MonoBehaviour
{
	public void Main() {}
}

[System.Serializable]
public class SocketLock
{
	object mMutexSocket;
	
	public SocketLock()
	{
		mMutexSocket = new object();
	}
	
	/// <summary>
	/// Each Lock must be matched by an Unlock on the same thread, because Monitor.Exit throws when
	/// the calling thread does not hold the lock.
	/// </summary>
	public virtual void Lock()
	{
		System.Threading.Monitor.Enter(this.mMutexSocket);
	}
	
	public virtual void Unlock()
	{
		System.Threading.Monitor.Exit(this.mMutexSocket);
	}

	public virtual void Main() {}
}
