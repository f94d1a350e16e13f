/*
 * Each method puts the Animator back into an idle state. The STW1 variant also asks the wheel's
 * WheelSTW to show power mode, using GameController's powerSpinValue and powerSpinMode.
 */
using UnityEngine;
using Aptitude;

public class PillerController : MonoBehaviour {

   public void StopSpin()
    {
        GetComponent<Animator>().Play("IDleKnob");

    }
    public void StopSpinRT3()
    {
        GetComponent<Animator>().Play("Idle");

    }

    public void StopSpinSTW1()
    {
        GetComponent<Animator>().Play("Idle");

        GameController control = GameController.Instance;

        UIManager.Instance.wheel.GetComponent<WheelSTW>().ShowPowerModeAfterSpin(control.powerSpinValue, control.powerSpinMode);
    }


}
