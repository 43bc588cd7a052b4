// Stands in for the Unity engine: the engine enums the scripts use, with Unity's values.
using System;

namespace UnityEngine;

public enum AnisotropicFiltering { Disable, Enable, ForceEnable }
public enum AudioRolloffMode { Logarithmic, Linear, Custom }
public enum AudioVelocityUpdateMode { Auto, Fixed, Dynamic }
public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }
public enum CollisionDetectionMode { Discrete, Continuous, ContinuousDynamic }
public enum DepthTextureMode { None = 0, Depth = 1, DepthNormals = 2 }
/// <summary>
/// Only some of Unity's event types are defined here; drag-and-drop, command and context-click
/// events have no member.
/// </summary>
public enum EventType { MouseDown = 0, MouseUp = 1, MouseMove = 2, MouseDrag = 3, KeyDown = 4, KeyUp = 5, ScrollWheel = 6, Repaint = 7, Layout = 8, Ignore = 11, Used = 12, repaint = 7 }
public enum FontStyle { Normal, Bold, Italic, BoldAndItalic }
public enum ForceMode { Force = 0, Acceleration = 5, Impulse = 1, VelocityChange = 2 }
[Flags] public enum HideFlags { None = 0, HideInHierarchy = 1, HideInInspector = 2, DontSave = 4, NotEditable = 8, HideAndDontSave = 13 }
public enum QualityLevel { Fastest, Fast, Simple, Good, Beautiful, Fantastic }
public enum RenderTextureFormat { ARGB32 = 0, Depth = 1 }
public enum RenderingPath { UsePlayerSettings = -1, VertexLit = 0, Forward = 1, DeferredLighting = 2 }
[Flags] public enum RigidbodyConstraints { None = 0, FreezePositionX = 2, FreezePositionY = 4, FreezePositionZ = 8, FreezePosition = 14, FreezeRotationX = 16, FreezeRotationY = 32, FreezeRotationZ = 64, FreezeRotation = 112, FreezeAll = 126 }
public enum RigidbodyInterpolation { None, Interpolate, Extrapolate }
public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, OSXWebPlayer = 3, OSXDashboardPlayer = 4, WindowsWebPlayer = 5, WindowsEditor = 7, IPhonePlayer = 8, Android = 11 }
public enum ScaleMode { StretchToFill, ScaleAndCrop, ScaleToFit }
public enum Space { World = 0, Self = 1 }
public enum TextAnchor { UpperLeft, UpperCenter, UpperRight, MiddleLeft, MiddleCenter, MiddleRight, LowerLeft, LowerCenter, LowerRight }
public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGBA32 = 4, ARGB32 = 5, DXT5 = 12, PVRTC_RGBA2 = 31, PVRTC_RGBA4 = 33, ATC_RGBA8 = 36 }
public enum TextureWrapMode { Repeat, Clamp }
