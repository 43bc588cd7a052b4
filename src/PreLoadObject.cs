using System;

/// <summary>
/// 游戏开始前预加载需要加载用到的一些物件
/// </summary>
[Serializable]
public class PreLoadObject {}
