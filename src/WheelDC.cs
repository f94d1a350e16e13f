using UnityEngine;

// Double Chance wheel: the Wheel (centre animation, coins, power-spin badge) under the signatures the DC
// callers use; stopping the centre plays the clip asked for ("SpinSparkle", "Idle", "2xAnim").
public class WheelDC : Wheel
{
    /// <summary>
    /// Plays whichever clip it is given on the centre Animator, with no per-game-type branch.
    /// </summary>
    public override void StopCenterWheelRotation(string clip)
    {
        centerWheel.transform.GetComponent<Animator>().Play(clip);
    }

    /// <summary>
    /// These overloads do not override the base methods. They ignore gameType and forward to the
    /// base.
    /// </summary>
    public void ShowPowerModeBeforeSpin(int powerSpinValue, bool powerSpinMode, UIManager.GameType gameType)
    {
        base.ShowPowerModeBeforeSpin(powerSpinValue, powerSpinMode);
    }

    public void ShowPowerModeAfterSpin(int powerSpinValue, bool powerSpinMode, UIManager.GameType gameType)
    {
        base.ShowPowerModeAfterSpin(powerSpinValue, powerSpinMode);
    }

    public void ShowPowerModeOnReset(int powerSpinValue, bool powerSpinMode, UIManager.GameType gameType)
    {
        base.ShowPowerModeOnReset(powerSpinValue, powerSpinMode);
    }

    public void ShowPowerModeOnSpin(int powerSpinValue, bool powerSpinMode, UIManager.GameType gameType)
    {
        base.ShowPowerModeOnSpin(powerSpinValue, powerSpinMode);
    }

    // keeps this spin's power mode for the badge and for ShowPowerModeOnReset, as WheelJJ does
    public void ScalePowerModeOnSpin(UIManager.GameType gameType, int powerSpinValue, bool powerSpinMode)
    {
        prevSpinMode = powerSpinMode;
        prevSpinValue = powerSpinValue;
        base.ScalePowerModeOnSpin(powerSpinValue, powerSpinMode);
    }
}
