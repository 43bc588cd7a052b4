/*
 * Names the Unity layer indices the game uses, such as the small map, clipping, shadow, physics
 * and GUI layers, as int constants for layer assignment and masks.
 */
using System;

[Serializable]
public class Layer
{
    public const int SmallMap = 8;                // For SmallMap Camera
    public const int NearObjClipping = 10;
    public const int FarObjClipping = 11;
    public const int DynamicObj = 12;
    public const int SkyBox = 18;
    public const int Shadow = 19;
    public const int PhsPick = 20;                // For PhysicsPick
    public const int PhsStaCollide = 21;          // For PhysicsStaticColide
    public const int PlayerViewPort = 28;
    public const int Gui = 31;

    public Layer()
    {
    }
}
