/*
 * Drives the centre wheel's spin animation, a coin particle burst and the power-spin badge image
 * for the current UIManager game type. Awake builds the coin particle system under the wheel and
 * sets the idle state, and StartCenterWheelRotation and StopCenterWheelRotation move the wheel's
 * Animator into and out of a spin clip. The power-mode methods move, scale and fade powerSpinImg
 * with LeanTween. ShowPowerModeOnSpin stores the spin's mode and value, which ShowPowerModeOnReset
 * and ScalePowerModeOnSpin read later. GameS2W2 animates the wheel's second child instead of its
 * root, and it shows or hides the badge without tweening it.
 */
using UnityEngine;
using UnityEngine.UI;

public class Wheel : MonoBehaviour
{
    public GameObject centerWheel;
    /// <summary>
    /// A separate instance created in Awake, which is why OnDestroy destroys it explicitly.
    /// </summary>
    public ParticleSystem coinPS { get; set; }
    public Sprite[] powerValSprite;
    public Image powerSpinImg;
    public GameObject coinPSPrefab;

    /// <summary>
    /// Written only by ShowPowerModeOnSpin outside GameS2W2, then read by ShowPowerModeOnReset and
    /// ScalePowerModeOnSpin.
    /// </summary>
    protected bool prevSpinMode = false;
    protected int prevSpinValue = 0;

    /// <summary>
    /// The particle system starts inactive, centred on the wheel at two-thirds scale, until
    /// ThrowCoins turns it on.
    /// </summary>
    private void Awake()
    {
        UIManager.Instance.firstRun = true;
        coinPS = Instantiate(coinPSPrefab).GetComponent<ParticleSystem>();
        coinPS.gameObject.SetActive(false);
        coinPS.transform.SetParent(centerWheel.transform);
        coinPS.transform.localPosition = new Vector3(0, 0, 0);
        coinPS.transform.localScale = new Vector3(.66f, .66f, .66f);
        switch (UIManager.Instance.gameType) {
            default:
                centerWheel.GetComponent<Animator>().Play("WheelIdle");
                break;
            case UIManager.GameType.GameS2W2:
                // The GameS2W2 spin child stays disabled and hidden until StartCenterWheelRotation
                // turns it on.
                centerWheel.transform.GetChild(1).GetComponent<Animator>().enabled = false;
                centerWheel.transform.GetChild(1).gameObject.SetActive(false);
                break;
        }
    }
	
	public void StartCenterWheelRotation(string clip)
	{
        switch (UIManager.Instance.gameType) {
            default:
                {
                    centerWheel.transform.GetChild(0).gameObject.SetActive(false);
                    Animator anim = centerWheel.transform.GetComponent<Animator>();
                    anim.enabled = true;
                    // A zero-length cross-fade jumps to the spin clip at once.
                    anim.CrossFade(clip, 0f);
                    // Cancelling these tweens stops the endless ping-pong loops started by
                    // ShowPowerModeOnReset.
                    LeanTween.cancel(powerSpinImg.GetComponent<RectTransform>());
                    LeanTween.cancel(UIManager.Instance.GetResultTxt().gameObject);
                }
                break;
            case UIManager.GameType.GameS2W2:
                {
                    centerWheel.transform.GetChild(0).gameObject.SetActive(false);
                    centerWheel.transform.GetChild(1).gameObject.SetActive(true);
                    Animator anim = centerWheel.transform.GetChild(1).GetComponent<Animator>();
                    anim.enabled = true;
                    anim.CrossFade(clip, 0f);
                }
                break;
        }
	}

	public virtual void StopCenterWheelRotation(string clip)
	{
        switch (UIManager.Instance.gameType) {
            default:
                {
                    // Other types return to the idle clip; GameS2W2 switches its spin child off
                    // instead.
                    centerWheel.transform.GetComponent<Animator>().Play("WheelIdle");
                }
                break;
            case UIManager.GameType.GameS2W2:
                {
                    centerWheel.transform.GetChild(1).GetComponent<Animator>().enabled = false;
                    centerWheel.transform.GetChild(1).gameObject.SetActive(false);
                }
                break;
        }
	}

	public void CancelTweens()
	{
		powerSpinImg.gameObject.SetActive(false);
		LeanTween.cancel (powerSpinImg.gameObject);
	}

	public void ThrowCoins()
	{
		// Activation is needed because Awake left the particle object inactive.
		coinPS.gameObject.SetActive (true);
		coinPS.Play ();
		AudioManager.Instance.PlayEffects (AudioManager.Effects.COIN_ANIMATION);
	}


	public void ShowPowerModeBeforeSpin(int powerSpinValue, bool powerSpinMode)
	{
	}


	public void ShowPowerModeAfterSpin(int powerSpinValue ,bool powerSpinMode)
	{
        switch (UIManager.Instance.gameType) {
            default:
                {
                    LeanTween.cancel(powerSpinImg.GetComponent<RectTransform>());
                    LeanTween.cancel(UIManager.Instance.GetResultTxt().gameObject);
                    UIManager.Instance.GetResultTxt().gameObject.SetActive(true);
                    UIManager.Instance.GetResultTxt().transform.localScale = new Vector3(1, 1, 1);
                    powerSpinImg.gameObject.SetActive(true);
                    UIManager.Instance.GetResultTxt().transform.localPosition = new Vector3(0, 30, 0);
                }
                break;
            case UIManager.GameType.GameS2W2:
                {
                    centerWheel.transform.GetChild(1).gameObject.SetActive(false);
                    powerSpinImg.gameObject.SetActive(false);
                }
                break;
        }
	}


	public void ShowPowerModeOnReset(int powerSpinValue,bool powerSpinMode)
	{
		// Only acts when the previous spin was in power mode. The int.MaxValue ping-pong loops
		// pulse the result text and the badge alpha until StartCenterWheelRotation or
		// ShowPowerModeAfterSpin cancels them.
		if (UIManager.Instance.gameType != UIManager.GameType.GameS2W2) {
			if (prevSpinMode) {
				powerSpinImg.transform.localPosition = new Vector3 (0, 0, 0);
				UIManager.Instance.GetResultTxt ().transform.localPosition = new Vector3 (0, 0, 0);
				powerSpinImg.color = new Color (255, 255, 255, 0);
				powerSpinImg.transform.localScale = new Vector3 (1, 1, 1);
				LeanTween.cancel (powerSpinImg.GetComponent<RectTransform> ());
				LeanTween.cancel (UIManager.Instance.GetResultTxt ().gameObject);
				LeanTween.scale (UIManager.Instance.GetResultTxt ().gameObject, new Vector3 (0, 0, 0), 1f).setLoopPingPong (int.MaxValue);
				LeanTween.alpha (powerSpinImg.GetComponent<RectTransform> (), 1f, 1f).setLoopPingPong (int.MaxValue);
			}
        }
	}


	public void ShowPowerModeOnSpin(int powerSpinValue,bool powerSpinMode)
	{
        Debug.Log("showOnspin");
		if (UIManager.Instance.gameType != UIManager.GameType.GameS2W2)
        {
            // Stored for use after the spin ends.
            prevSpinMode = powerSpinMode;
            prevSpinValue = powerSpinValue;
            LeanTween.cancel(powerSpinImg.rectTransform);
            powerSpinImg.gameObject.SetActive(false);
            if (powerSpinMode) {
				// Power values start at 1: a value of 3 selects element 2, and a non-power spin
				// uses element 0. The value must be between 1 and the array length.
				powerSpinImg.sprite = powerValSprite [prevSpinValue  - 1];
			} else {
				powerSpinImg.sprite = powerValSprite [0];
			}
            // Over 0.1 s the badge grows to full size, moves to y 0 and fades in.
            LeanTween.scale(powerSpinImg.rectTransform, new Vector3(1f, 1f, 1f), .1f);
            LeanTween.moveLocalY(powerSpinImg.gameObject, 0f, .1f);
            LeanTween.alpha(powerSpinImg.gameObject, 1f, .1f);
            powerSpinImg.gameObject.SetActive(true);
        } else {
            if (powerSpinMode) {
                powerSpinImg.sprite = powerValSprite[powerSpinValue - 1];
            } else {
                powerSpinImg.sprite = powerValSprite[0];
            }
            powerSpinImg.gameObject.SetActive(true);
            centerWheel.transform.GetChild(1).gameObject.SetActive(false);
        }
	}

    public void ScalePowerModeOnSpin(int powerSpinValue, bool powerSpinMode)
	{
        switch (UIManager.Instance.gameType)
        {
            default:
                {
                    LeanTween.cancel(powerSpinImg.rectTransform);
                    if (powerSpinMode)
                    {
                        // Reads the stored prevSpinValue, not the argument, so ShowPowerModeOnSpin
                        // must have run first.
                        powerSpinImg.sprite = powerValSprite[prevSpinValue - 1];
                    }
                    else
                    {
                        powerSpinImg.sprite = powerValSprite[0];
                    }
                    LeanTween.cancel(powerSpinImg.rectTransform);
                    powerSpinImg.color = new Color(255, 255, 255, 255);
                    // Over 0.3 s the badge shrinks to 0.4 scale and moves to (0, -70).
                    LeanTween.scale(powerSpinImg.GetComponent<RectTransform>(), new Vector3(.4f, .4f, .4f), .3f);
                    LeanTween.moveLocal(powerSpinImg.gameObject, new Vector3(0, -70, 0), .3f);
                }      
                break;
            case UIManager.GameType.GameS2W2:
                {
                    centerWheel.transform.GetChild(1).gameObject.SetActive(false);
                    powerSpinImg.gameObject.SetActive(false);
                }
                break;
        }
	}

    private void OnDestroy() {
        // coinPS is null if Awake did not get as far as assigning it.
        if(coinPS != null)
            Destroy(coinPS.gameObject);
    }
}
