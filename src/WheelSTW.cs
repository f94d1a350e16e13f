/*
 * Controls the centre wheel and the power-spin image around a spin. Awake shows a random box
 * sprite and creates a hidden coin particle system under centerWheel. StartCenterWheelRotation
 * hides the image and cross-fades centerWheel's Animator into a clip, and StopCenterWheelRotation
 * freezes it by disabling that Animator. ThrowCoins plays the coins with a sound, and
 * ShowPowerModeAfterSpin shows either the power value's sprite or a random box sprite.
 */
using UnityEngine;
using UnityEngine.UI;
using Aptitude;


public class WheelSTW : MonoBehaviour
{

	public ParticleSystem coinPS { get; set;}
	public GameObject coinPSPrefab;
	public Sprite[] powerValSprite;

	public Image powerSpinImg;
	public Sprite[] boxSprites;
	public Sprite power2xImage;
	public GameObject centerWheel;

	public bool firstRun;

	private bool previousPowerSpin;
	private int previousPowerValue;

	// Use this for initialization
	void Awake()
	{

		powerSpinImg.sprite = boxSprites[Random.Range(0, boxSprites.Length)];
		powerSpinImg.gameObject.SetActive(true);
		firstRun = true;
		centerWheel.GetComponent<Animator>();

		// The coin system is a new instance placed at centerWheel's centre, scaled to two thirds,
		// and kept inactive until ThrowCoins.
		coinPS =  Instantiate(coinPSPrefab).GetComponent<ParticleSystem>();
		coinPS.gameObject.SetActive(false);

		coinPS. transform.SetParent(centerWheel.transform);
		coinPS.transform.localPosition = new Vector3(0,0,0);
		coinPS.transform.localScale = new Vector3(.66f, .66f,.66f);
	}

	public void StartCenterWheelRotation(string clip)
	{
		firstRun = false;
		// Stops any LeanTween tweens on the image before hiding it.
		LeanTween.cancel(powerSpinImg.gameObject);
		powerSpinImg.gameObject.SetActive(false);

		Animator animator = centerWheel.transform.GetComponent<Animator> ();
		animator.enabled = true;
		animator.CrossFade(clip, 1.0f);

	}

	public void StopCenterWheelRotation(string clip)
	{
		Debug.Log("Animation Stoppping");
		centerWheel.transform.GetComponent<Animator> ().enabled = false;
	}

	public void Reset()
	{
	}

	public void ShowPowerModeBeforeSpin(int powerSpinValue, bool powerSpinMode, UIManager.GameType gameType)
	{
	}

	public void CancelTweens()
	{
	}

	public void ThrowCoins()
	{
		coinPS.gameObject.SetActive(true);
		coinPS.Play();
		AudioManager.Instance.PlayEffects(AudioManager.Effects.COIN_ANIMATION);
	}

	public void ShowPowerModeAfterSpin(int powerSpinValue, bool powerSpinMode)
	{
		powerSpinImg.gameObject.SetActive(true);
		// powerSpinValue counts from 1, so a value of 2 selects powerValSprite[1]; it must lie
		// between 1 and the array length.
		if (powerSpinMode)
		    powerSpinImg.sprite = powerValSprite[powerSpinValue - 1];
		else
		{
            powerSpinImg.sprite = boxSprites[Random.Range(0, boxSprites.Length)];
        }

    }
	public void ShowPowerModeOnReset(int powerSpinValue, bool powerSpinMode, UIManager.GameType gameType){
	}

	public void ShowPowerModeOnSpin(int powerSpinValue, bool powerSpinMode, UIManager.GameType gameType){
	}

	public void ScalePowerModeOnSpin(UIManager.GameType gameType, int powerSpinValue, bool powerSpinMode){
		
	}

	private void OnDestroy(){
	}





}
