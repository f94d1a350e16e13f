using UnityEngine;
using UnityEngine.UI;
using Aptitude;

// S2W2 screen: GameSpinPrint's table plus auto claim, the double/repeat switch, the LOWER ("L") and
// HIGHER ("H") group bets and a timer bar fed a fraction. Its wheel object carries Wheel (not WheelSTW);
// GameSpinPrint.Init finds the wheel's child "innerWheel" (SpinWheelnew) as for S2W.
public class GameSpin2 : GameSpinPrint
{
	public Toggle autoClaimCheckBox;
	public Button lowerBtn;
	public Button higherBtn;

	public InstructionPanel InstructionPanel { get { return instructionPanel; } }

	/// <summary>
	/// "new" hides GameSpinPrint.Init, so a call made through a GameSpinPrint reference skips the
	/// seat labels, the L/H listeners and auto claim.
	/// </summary>
	public new void Init()
	{
		base.Init();

		// S2W2 seats show their number in child 0 and their chips in child 1/0 (see UISetup)
		foreach (Transform seat in singleBetContainer.transform)
		{
			// base.Init has named the seats "1" to "9" and then "0".
			seat.GetChild(0).GetComponent<Text>().text = seat.name;
			seat.GetChild(1).GetChild(0).GetComponent<Text>().text = "";
		}

		lowerBtn.onClick.AddListener(delegate
		{
			GroupBetPressed("L");
		});

		higherBtn.onClick.AddListener(delegate
		{
			GroupBetPressed("H");
		});

		autoClaimCheckBox.onValueChanged.AddListener(AutoClaimChanged);
	}

	void GroupBetPressed(string group)
	{
		// This is the same request odds and evens send: section 1, row true, tab 1, with the
		// letter as the group.
		GameController.Instance.SendBetArrayRequest(1, true, 1, group, OnError);
		EnablePlayButton(UIManager.ButtonType.REPEAT, false);
	}

	void AutoClaimChanged(bool isOn)
	{
		// GameController sets isOn to the server's value: nothing to ask then
		if (isOn == UIManager.Instance.AutoClaim)
			return;

		// the "auto_claim" answer sets UIManager.AutoClaim and makes the box interactable again
		autoClaimCheckBox.interactable = false;
		Sfs2X.Entities.Data.SFSObject obj = new Sfs2X.Entities.Data.SFSObject();
		obj.PutBool("auto_claim", isOn);
		obj.PutUtfString("cmd", "auto_claim");
		SFSConnect.Instance.SendExtensionRequest("PRINTER_AUTO_CLAIM", obj);
	}

	public void SwitchDoubleBtn(bool switchs)
	{
		doubleUpBtn.gameObject.SetActive(switchs);
		rebetBtn.gameObject.SetActive(!switchs);
	}

	/// <summary>
	/// This is also hidden, not overridden, so base code calling EnablePlayButton never reaches the
	/// LOWER/HIGHER cases.
	/// </summary>
	public new void EnablePlayButton(UIManager.ButtonType bttonType, bool enable)
	{
		switch (bttonType)
		{
			case UIManager.ButtonType.LOWER:
				lowerBtn.interactable = enable;
				break;

			case UIManager.ButtonType.HIGHER:
				higherBtn.interactable = enable;
				break;

			default:
				base.EnablePlayButton(bttonType, enable);
				break;
		}
	}

	// fraction: the part of the countdown still left (GameUI passes sec / 103f); the bar fills as the
	// time runs out, as GameSpinPrint's does
	public new void UpdateTimerBar(float fraction)
	{
		// For example, a fraction of 0.25 gives a fill of 0.75.
		loadingBar.fillAmount = 1 - fraction;
	}
}
