/*
 * Drives the centre wheel's Animator, a coin particle effect and a power-spin badge image. Awake
 * instantiates the coin effect under centerWheel and starts the "idle" state; ThrowCoins later
 * plays the effect and ShowPowerModeOnReset hides it again. ShowPowerModeOnSpin and
 * ScalePowerModeOnSpin share one mapping from a power value to a sprite, then tween the badge with
 * LeanTween: the first grows it to full size at local y 65, the second shrinks it to 0.4 at the
 * centre and moves GameJoker's Result. CancelTweens stops any badge tween and puts the badge back
 * at that full-size pose, hidden.
 */
using UnityEngine;
using UnityEngine.UI;
using static UIManager;

public class WheelJJ : MonoBehaviour
{
    public ParticleSystem centreWheelHit { get; set; }
    public Sprite[] powerValSprite;
    bool firstRun;
    public GameObject centerWheel;
    public GameObject coinPSPrefab;
    public Image powerSpinImg;
    Animator animator;
    public ParticleSystem coinPS {get; set;}
    /// <summary>
    /// Runs before any Start, so coinPS exists before other scripts call ThrowCoins or
    /// ShowPowerModeOnReset; the effect is made a child of centerWheel, centred on it at 0.66
    /// scale, and left inactive.
    /// </summary>
    private void Awake()
    {
        animator = centerWheel.GetComponent<Animator>();
        firstRun = true;
        coinPS = Instantiate(coinPSPrefab).GetComponent<ParticleSystem>();
        coinPS.gameObject.SetActive(false);
        coinPS.transform.SetParent(centerWheel.transform);
        coinPS.transform.localPosition = new Vector3(0, 0, 0);
        coinPS.transform.localScale = new Vector3(0.66f, 0.66f, 0.66f);
        animator.Play("idle");
    }
    public void StartCenterWheelRotation(string clip)
    {
        // A cross-fade of zero length switches to the named state at once, while
        // StopCenterWheelRotation uses Play to jump to its state directly.
        animator.CrossFade(clip, 0);
    }

    public void StopCenterWheelRotation(string clip)
    {
        animator.Play(clip);
    }

    public void CancelTweens()
    {
        // Stops every tween on the badge, then resets it to local position (-15, 65, 0) at scale
        // 1, the pose ShowPowerModeOnSpin tweens toward, leaving it inactive.
        LeanTween.cancel(powerSpinImg.gameObject);
        powerSpinImg.gameObject.SetActive(false);
        powerSpinImg.transform.localPosition = new Vector3(-15, 65, 0);
        powerSpinImg.transform.localScale = new Vector3(1, 1, 1);
    }

    public void ThrowCoins()
    {
        // The effect stays active after playing until ShowPowerModeOnReset deactivates it.
        coinPS.gameObject.SetActive(true);
        coinPS.Play();
        AudioManager.Instance.PlayEffects(AudioManager.Effects.COIN_ANIMATION);
    }

    public void ShowPowerModeBeforeSpin(int powerSpinValue, bool powerSpinMode, GameType gameType)
    {
    }

    public void ShowPowerModeAfterSpin(int powerSpinValue, bool powerSpinMode, GameType gameType)
    {
    }

    public void ShowPowerModeOnReset(int powerSpinValue, bool powerSpinMode, GameType gameType)
    {
        UIManager.Instance.OpenPanel(false);
        coinPS.gameObject.SetActive(false);
    }

    /// <summary>
    /// Power values 2 to 5 map to TWOX through FIVE_X and then to powerValSprite 0 to 3, so 3 shows
    /// powerValSprite[1]; any other value in power mode leaves NONE, which hits the default branch
    /// and keeps the current sprite. Outside power mode the badge takes powerValSprite[4]. It then
    /// tweens to scale 1, local y 65 and full alpha over 0.1 s and is activated.
    /// </summary>
    public void ShowPowerModeOnSpin(bool powerSpinMode, int powerSpinValue)
    {
        PowerSpinType currval = PowerSpinType.NONE;
        LeanTween.cancel(powerSpinImg.rectTransform);

        if (powerSpinMode)
        {
            switch (powerSpinValue)
            {
                case 2:
                    currval = PowerSpinType.TWOX;
                    break;
                case 3:
                    currval = PowerSpinType.THREE_X;
                    break;
                case 4:
                    currval = PowerSpinType.FOUR_X;
                    break;
                case 5:
                    currval = PowerSpinType.FIVE_X;
                    break;
            }
            switch (currval) // power spin value switch
            {
                case PowerSpinType.N:
                    {
                        powerSpinImg.sprite = powerValSprite[4];
                        break;
                    }
                case PowerSpinType.TWOX:
                    {
                        powerSpinImg.sprite = powerValSprite[0];
                        break;
                    }
                case PowerSpinType.THREE_X:
                    {
                        powerSpinImg.sprite = powerValSprite[1];
                        break;
                    }
                case PowerSpinType.FOUR_X:
                    {
                        powerSpinImg.sprite = powerValSprite[2];
                        break;
                    }
                case PowerSpinType.FIVE_X:
                    {
                        powerSpinImg.sprite = powerValSprite[3];
                        break;
                    }
                default:
                    break;

            }
        }
        else
        {
            currval = PowerSpinType.N;
            powerSpinImg.sprite = powerValSprite[4];
        }
        LeanTween.scale(powerSpinImg.rectTransform, new Vector3(1,1,1), 0.1f);
        LeanTween.moveLocalY(powerSpinImg.gameObject, 65, 0.1f);
        LeanTween.alpha(powerSpinImg.gameObject, 1, 0.1f);
        powerSpinImg.gameObject.SetActive(true);
    }

    /// <summary>
    /// Arguments of the latest ScalePowerModeOnSpin call.
    /// </summary>
    bool prevSpinMode;
    int prevSpinValue;

    /// <summary>
    /// Uses the same value-to-sprite mapping as ShowPowerModeOnSpin without a default branch, so an
    /// unmapped power value also keeps the current sprite. In both modes GameJoker's Result moves
    /// to (-15, 75); the badge is shown, then shrunk to 0.4 and moved to (-15, 0, 0) over 0.3 s.
    /// </summary>
    public void ScalePowerModeOnSpin(int powerSpinValue, bool powerSpinMode, GameType gameType)
    {
        prevSpinMode = powerSpinMode;
        prevSpinValue = powerSpinValue;
        PowerSpinType currval = PowerSpinType.NONE;
        LeanTween.cancel(powerSpinImg.rectTransform);

        if (powerSpinMode)
        {
            switch (powerSpinValue)
            {
                case 2:
                    currval = PowerSpinType.TWOX;
                    break;
                case 3:
                    currval = PowerSpinType.THREE_X;
                    break;
                case 4:
                    currval = PowerSpinType.FOUR_X;
                    break;
                case 5:
                    currval = PowerSpinType.FIVE_X;
                    break;
            }
            switch (currval) // power spin value switch
            {
                case PowerSpinType.N:
                    {
                        powerSpinImg.sprite = powerValSprite[4];
                        break;
                    }
                case PowerSpinType.TWOX:
                    {
                        powerSpinImg.sprite = powerValSprite[0];
                        break;
                    }
                case PowerSpinType.THREE_X:
                    {
                        powerSpinImg.sprite = powerValSprite[1];
                        break;
                    }
                case PowerSpinType.FOUR_X:
                    {
                        powerSpinImg.sprite = powerValSprite[2];
                        break;
                    }
                case PowerSpinType.FIVE_X:
                    {
                        powerSpinImg.sprite = powerValSprite[3];
                        break;
                    }
            }
            UIManager.Instance.game.GetComponent<GameJoker>().Result.localPosition = new Vector2(-15, 75);
        }
        else
        {
            powerSpinImg.sprite = powerValSprite[4];
            UIManager.Instance.game.GetComponent<GameJoker>().Result.localPosition = new Vector2(-15, 75);

        }
        powerSpinImg.gameObject.SetActive(true);
        LeanTween.cancel(powerSpinImg.rectTransform);
        powerSpinImg.color = new Color(255, 255, 255, 255);
        LeanTween.scale(powerSpinImg.GetComponent<RectTransform>(), new Vector3(0.4f, 0.4f, 0.4f), 0.3f);
        LeanTween.moveLocal(powerSpinImg.gameObject, new Vector3(-15, 0, 0), 0.3f);
    }

    /// <summary>
    /// coinPS is parented under centerWheel rather than this object, so it is destroyed here
    /// explicitly.
    /// </summary>
    private void OnDestroy()
    {
        if (coinPS != null)
        {
            Destroy(coinPS.gameObject);
        }
    }
}
