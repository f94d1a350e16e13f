/*
 * Passes the controller's current power-spin value and mode, with the game type, to the WheelSTW
 * two levels up.
 */
using UnityEngine;
using Aptitude;

public class InnerWheelSTW : MonoBehaviour
{

    void OnXAnimComplete(){
		
		GameController controller = GameController.Instance;

		this.transform.parent.parent.GetComponent<WheelSTW> ().ShowPowerModeOnSpin (controller.powerSpinValue, controller.powerSpinMode, UIManager.Instance.gameType);
	}
}
