using System.Collections.Generic;
using UnityEngine;

// On "Canvas": registry of the bet buttons of the open game; clears them, blanks their "Play" captions, toggles mute.
public class GameManager : MonoBehaviour
{
    /// <summary>
    /// Set in Awake. A later GameManager overwrites it, so only the most recent one is reachable
    /// here.
    /// </summary>
    public static GameManager instatnce;

    /// <summary>
    /// These lists are static, so entries outlive this component. Nothing here removes an entry, so
    /// every registered seat stays in the loops below.
    /// </summary>
    public static List<UISetup> clearbtn = new List<UISetup>();
    public static List<BetButton> clearBtn = new List<BetButton>();
    public static List<ButtonConnecter> clearBtnC = new List<ButtonConnecter>();
    public static List<ButtonJJ> clearbtnJJ = new List<ButtonJJ>();
    public static List<GroupButtonJJ> clearbtnCJJ = new List<GroupButtonJJ>();
    public static List<GroupBtnLC> clearbtnGLC = new List<GroupBtnLC>();

    void Awake()
    {
        instatnce = this;
    }

    // Mute button of the games: flips the sound and the buttons' sprite
    public void Mute()
    {
        UIManager.Instance.muteB = !UIManager.Instance.muteB;
        AudioManager.Instance.Mute(UIManager.Instance.muteB);
        UIManager.Instance.Mute(UIManager.Instance.muteB);
    }

    // Betting time over: the empty seats' "Play" captions go blank
    public void DisablePlay(bool disable)
    {
        // Only the ButtonJJ, GroupButtonJJ and GroupBtnLC lists are visited. UISetup, BetButton
        // and ButtonConnecter entries are left as they are.
        foreach (ButtonJJ b in clearbtnJJ)
        {
            b.clearPlay(disable);
        }
        foreach (GroupButtonJJ b in clearbtnCJJ)
        {
            b.clearPlay(disable);
        }
        foreach (GroupBtnLC b in clearbtnGLC)
        {
            b.clearPlay(disable);
        }
    }

    // New round: every registered seat loses its chips (and gets its "Play" caption back unless timeOver)
    public void clrAction(bool timeOver)
    {
        foreach (UISetup b in clearbtn)
        {
            b.clear();
        }
        foreach (BetButton b in clearBtn)
        {
            b.clear();
        }
        foreach (ButtonConnecter b in clearBtnC)
        {
            b.clear();
        }
        foreach (ButtonJJ b in clearbtnJJ)
        {
            b.clear();
        }
        foreach (GroupButtonJJ b in clearbtnCJJ)
        {
            b.clear();
        }
        foreach (GroupBtnLC b in clearbtnGLC)
        {
            // GroupBtnLC is the only kind whose clear takes timeOver.
            b.clear(timeOver);
        }
    }
}
