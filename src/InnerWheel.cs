/*
 * When OnXAnimComplete is called, passes the controller's power spin value and mode to the wheel
 * component that matches the current game type.
 */
using UnityEngine;
public class InnerWheel : MonoBehaviour
{
    void OnXAnimComplete()
    {
        var controller = Aptitude.GameController.Instance;
        // The wheel component sits on the parent for the triple, double and JJ games, but on the
        // grandparent for the two S2W types; game types not listed here do nothing.
        switch (UIManager.Instance.gameType)
        {
            case (UIManager.GameType.TRIPLE_CHANCE):
                transform.parent.GetComponent<Wheel>().ShowPowerModeOnSpin(controller.powerSpinValue, controller.powerSpinMode);
                break;
            case (UIManager.GameType.GameS2W2):
                transform.parent.parent.GetComponent<Wheel>().ShowPowerModeOnSpin(controller.powerSpinValue, controller.powerSpinMode);
                break;
            case (UIManager.GameType.DOUBLE_CHANCE):
                transform.parent.GetComponent<WheelDC>().ShowPowerModeOnSpin(controller.powerSpinValue, controller.powerSpinMode, UIManager.Instance.gameType);
                break;
            case (UIManager.GameType.GameS2W):
                transform.parent.parent.GetComponent<WheelSTW>().ShowPowerModeOnSpin(controller.powerSpinValue, controller.powerSpinMode, UIManager.Instance.gameType);
                break;
            case (UIManager.GameType.GameJJ):
                // WheelJJ takes the mode before the value, the reverse of the other calls.
                transform.parent.GetComponent<WheelJJ>().ShowPowerModeOnSpin(controller.powerSpinMode, controller.powerSpinValue);
                break;
        }
    }
}
