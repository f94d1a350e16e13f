/*
 * Two sources keep clicks and game calls apart, so a chip click never cuts off an effect and an
 * effect never cuts off a click. Callers choose a sound by enum value or roulette number, and the
 * switch maps it to a serialized clip. Every sound ends in Play, which swaps the clip on the
 * chosen source, so a new sound on that source stops the one before it. Mute silences both sources
 * together.
 */
using UnityEngine;

// Plays the lobby's sounds: button/chip clicks on the music source, game calls on the effects source.
public class AudioManager : MonoBehaviour
{
    public enum Music
    {
        BUTTON,
        CHIPS,
        UNDO,
        BET_FD,
        TAB,
    }

    public enum Effects
    {
        COIN_ANIMATION,
        FINAL_CHANCE,
        FINAL_NUMBER_LC,
        NO_MORE_BET,
        NO_MORE_BET_2,
        NO_WIN_R,
        PLACE_BET,
        PLAY_PLEASE,
        SEC30,
        WHEEL2,
        WIN,
        WIN_JJ,
        WIN_R,
    }

    /// <summary>
    /// Set in Awake, so it is null before any AudioManager wakes, and the one that wakes last
    /// replaces it.
    /// </summary>
    public static AudioManager Instance;

    public AudioSource musicSource;
    public AudioSource effectsSource;

    // Music clips
    public AudioClip buttonClip;
    public AudioClip chipsClip;
    public AudioClip undoClip;
    public AudioClip betFdClip;
    public AudioClip tabClip;

    // Effects clips
    public AudioClip coinAnimationClip;
    public AudioClip finalChanceClip;
    public AudioClip finalNumberLCClip;
    public AudioClip noMoreBetClip;
    public AudioClip noMoreBet2Clip;
    public AudioClip noWinRClip;
    public AudioClip placeBetClip;
    public AudioClip playPleaseClip;
    public AudioClip sec30Clip;
    public AudioClip wheel2Clip;
    public AudioClip winClip;
    public AudioClip winJJClip;
    public AudioClip winRClip;

    // Spoken roulette numbers, index = number (37 is "00")
    public AudioClip[] numberClips;

    // Wheel spin clips that UIManager gives to GameController.wheelSpinSound
    public AudioClip wheelSpinClipTC;
    public AudioClip wheelR;
    public AudioClip spinLC12;

    void Awake()
    {
        Instance = this;
    }

    public void PlayMusic(Music music)
    {
        // An enum value with no case here plays nothing.
        switch (music)
        {
            case Music.BUTTON: Play(musicSource, buttonClip); break;
            case Music.CHIPS: Play(musicSource, chipsClip); break;
            case Music.UNDO: Play(musicSource, undoClip); break;
            case Music.BET_FD: Play(musicSource, betFdClip); break;
            case Music.TAB: Play(musicSource, tabClip); break;
        }
    }

    public void PlayEffects(Effects effect)
    {
        switch (effect)
        {
            case Effects.COIN_ANIMATION: Play(effectsSource, coinAnimationClip); break;
            case Effects.FINAL_CHANCE: Play(effectsSource, finalChanceClip); break;
            case Effects.FINAL_NUMBER_LC: Play(effectsSource, finalNumberLCClip); break;
            case Effects.NO_MORE_BET: Play(effectsSource, noMoreBetClip); break;
            case Effects.NO_MORE_BET_2: Play(effectsSource, noMoreBet2Clip); break;
            case Effects.NO_WIN_R: Play(effectsSource, noWinRClip); break;
            case Effects.PLACE_BET: Play(effectsSource, placeBetClip); break;
            case Effects.PLAY_PLEASE: Play(effectsSource, playPleaseClip); break;
            case Effects.SEC30: Play(effectsSource, sec30Clip); break;
            case Effects.WHEEL2: Play(effectsSource, wheel2Clip); break;
            case Effects.WIN: Play(effectsSource, winClip); break;
            case Effects.WIN_JJ: Play(effectsSource, winJJClip); break;
            case Effects.WIN_R: Play(effectsSource, winRClip); break;
        }
    }

    // Calls out the roulette result (0..36, 37 for "00")
    public void PlayNumberSounds(int number)
    {
        // Out-of-range input is ignored: for example -1 plays nothing, and 37 plays
        // numberClips[37] only if the array has at least 38 clips.
        if (number >= 0 && number < numberClips.Length)
        {
            Play(effectsSource, numberClips[number]);
        }
    }

    public void Mute(bool mute)
    {
        // Muting keeps the sources playing silently, so a sound started while muted can be heard
        // if unmuted before it ends.
        musicSource.mute = mute;
        effectsSource.mute = mute;
    }

    void Play(AudioSource source, AudioClip clip)
    {
        // Assigning a new clip and calling Play restarts the source from the start of that clip.
        source.clip = clip;
        source.Play();
    }
}
