/*
 * A UI control with no state whose init, draw and main hooks all do nothing.
 */
using UnityEngine;

[System.Serializable]
public class UiWarningShoot : UiControl
{
	public UiWarningShoot()
    {
    }

    public override void Init()
    {
    }

    protected override void Draw(UiRenderState renderState)
    {
    }

    public override void Main()
    {
    }
}
