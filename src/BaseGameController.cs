/*
 * Declares the callback contracts through which game systems are notified: a controller lifecycle
 * with per-frame phases, client connection and disconnection, and race, prop, countdown,
 * scene-object and tutorial events. Every member is a method signature with no body, so no state
 * is shared and any call order comes from the code that invokes them.
 */
using UnityEngine;

public interface IGameCtrl {
	void OnGameLoaded();
	void OnGameDestroy();
	/// <summary>
	/// The three update phases mirror Unity's Update, FixedUpdate and LateUpdate and receive the
	/// time step as an argument.
	/// </summary>
	void OnUpdate(float deltaTime);
	void OnFixedUpdate(float deltaTime);
	void OnLateUpdate(float deltaTime);
	void OnRestartMatch();
	void OnAbortMatch();
	void OnNotifyGameCtrl(EGameCtrlNotify type, GameCtrlNotifyData data);
}

public interface ICountDown {
	void CountEnd();
}

public interface IGameClientObserver {
	/// <summary>
	/// INotifyGameClient declares the same two signatures, so one public method on a class
	/// implementing both interfaces satisfies both.
	/// </summary>
	void OnGameClientConnectState(EConnectState state);
	void OnGameClientDisconnected(EDisconnectReason reason);
}

public interface INotifyGameClient {
	void OnGameClientConnectState(EConnectState state);
	void OnGameClientDisconnected(EDisconnectReason reason);
}

public interface IThiefClientObserver {
	void OnThiefClientDisconnected(EDisconnectReason reason);
}

public interface INotifyChat {
	void OnNewChat();
}

public interface INotifyFinishCountDown {
	void OnFinishCountDown();
	void OnFinishCountDownProcess();
}

public interface INotifyMatchBeginCountDown {
	void OnMatchBeginCountDown();
}

public interface INotifyPropActive {
	void OnPropActive(Player player, float propTemplateID);
}

public interface INotifyRaceHander {
	void OnRaceNewLap(Player player);
	void OnRaceFinish(Player player);
	void OnRaceShowReverseTip(Player player);
	void OnRaceHideReverseTip(Player player);
	void OnRaceResetCheckpoint(Player player);
}

public interface INotifyRaceState {
	void NRS_RaceStart();
	void NRS_RaceEnd();
	void NRS_UpdatePlayerList();
}

public interface INotifyRaceWaitTimer {
	void OnRaceWaitTimer(int userData);
}

public interface IPlayerGetPropNotify {
	void OnGetProp(int templateID);
}

public interface IPlayerUsePropNotify {
	void OnUseProp(int templateID, int targetID);
}

public interface ISceneObjectEvent {
	/// <summary>
	/// The @ prefix lets the C# keyword event serve as the parameter name.
	/// </summary>
	void OnEvent(SceneObject sceneObj, SOEventType @event);
}

public interface ISceneObjectTriggerNotify {
	void NotifyTrigger(SceneObject sceneObj);
}

public interface ITutorial {
	void OnTutorialAction(int step);
}
