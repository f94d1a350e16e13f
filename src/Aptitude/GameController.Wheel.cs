/*
 * Runs the end-of-round wheel spin and result reveal for each game variant. WaitForGameOver checks
 * once per frame until the gameTime countdown is no longer positive, then passes the reply's lucky
 * number and win amounts to StartWheelRotation. StartWheelRotation branches on UIManager's
 * gameType and turns the lucky number into per-wheel digits or a roulette number. It starts the
 * matching wheels and sound, and in several variants it saves the round's bets and records the
 * unclaimed win. It then starts Highlight, which branches on gameType again and, after a fixed
 * delay for each variant, shows the result, offers TAKE or REPEAT where the variant bets, and
 * calls ShowSpinHistory. Both methods read and write shared controller fields such as seatBetDict,
 * previousBet, unClaimedAmount, allowBetting and powerSpinValue, so the reveal depends on the
 * state the rotation step left.
 */
using Sfs2X.Entities.Data;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;


namespace Aptitude
{
    public partial class GameController : MonoBehaviour
    {
        //holds the "lucky" reply until the client's countdown has run out, then spins to its result
        IEnumerator WaitForGameOver(ISFSObject dt)
        {
            // This checks once per frame instead of waiting a fixed time, so the spin starts on
            // the first frame where gameTime is zero or below. While gameTime stays positive, the
            // reply is held and nothing spins.
            while (gameTime > 0)
            {
                yield return null;
            }
            // The reply must carry lucky_no as text and win, single_win, double_win and triple_win
            // as ints. They map in order onto luckyNo, totalWon, single, doubleW and triple.
            StartWheelRotation(dt.GetText("lucky_no"), dt.GetInt("win"), dt.GetInt("single_win"), dt.GetInt("double_win"), dt.GetInt("triple_win"));
        }

        /// <summary>
        /// Reads UIManager.Instance.gameType to pick a branch. Each branch converts luckyNo into
        /// what its wheels need, starts the spin visuals and sound, and starts Highlight with the
        /// values placed in the outer, mid or inner slot that variant reveals. The chance and spin
        /// branches read luckyNo one character per wheel, while the RT branches parse it as a whole
        /// number with "00" special-cased. A game type with no case here does nothing.
        /// </summary>
        public void StartWheelRotation(string luckyNo, int totalWon, int single, int doubleW, int triple)
        {
            print("startWheelRotation");

            UIManager uiManager = UIManager.Instance;
            switch (uiManager.gameType)
            {
                case UIManager.GameType.TRIPLE_CHANCE:
                    GameObject wheelPrintGO = uiManager.game.GetComponent<Game>().spinWheelCtrl;
                    SpinWheelnew wheelScript = uiManager.game.GetComponent<Game>().spinScriptCS;

                    GameObject wheelPrintGO2 = uiManager.game.GetComponent<Game>().spinWheelCtrl2;
                    SpinWheelnew wheelScript2 = uiManager.game.GetComponent<Game>().spinScriptCS2;

                    GameObject wheelPrintGO3 = uiManager.game.GetComponent<Game>().spinWheelCtrl3;
                    SpinWheelnew wheelScript3 = uiManager.game.GetComponent<Game>().spinScriptCS3;

                    // Cancels any running tweens on the center wheel before the new spin starts
                    // its own center animation.
                    uiManager.wheel.GetComponent<Wheel>().CancelTweens();

                    // Each character of luckyNo is one wheel's digit, so luckyNo needs at least
                    // three characters, all digits, or Substring or int.Parse throws. Example:
                    // "472" gives iOne 4, iTwo 7 and iThree 2, passed on to Highlight as outer,
                    // mid and inner.
                    string stringOne = luckyNo.Substring(0, 1);
                    int iOne = int.Parse(stringOne.ToString());

                    stringOne = luckyNo.Substring(1, 1);
                    int iTwo = int.Parse(stringOne.ToString());

                    stringOne = luckyNo.Substring(2, 1);
                    int iThree = int.Parse(stringOne.ToString());

                    wheelSpinSound.Play();

                    // Blanks the result text before the new spin begins.
                    uiManager.GetResultTxt().text = " ";
                    // Each wheel's temp is set to its digit before startRotation runs.
                    // startRotation then gets the same digit as a string plus the wheel's position
                    // 1, 2 or 3.
                    wheelScript.temp = iOne;
                    wheelScript2.temp = iTwo;
                    wheelScript3.temp = iThree;
                    showResultTxt(luckyNo, totalWon, powerSpinValue);
                    wheelScript.startRotation(iOne.ToString(), 1);
                    wheelScript2.startRotation(iTwo.ToString(), 2);
                    wheelScript3.startRotation(iThree.ToString(), 3);
                    // wheelAnimToggle flips on every spin in every branch except LC12, so it
                    // alternates each round.
                    wheelAnimToggle = !wheelAnimToggle;
                    if (uiManager.game != null)
                    {
                        uiManager.wheel.GetComponent<Wheel>().StartCenterWheelRotation("twoxthreexanim_g2");
                    }
                    StopCoroutine(Highlight(iOne.ToString(), iTwo.ToString(), iThree.ToString(), totalWon, single, doubleW, triple));
                    // Highlight gets the three digits as separate strings so it can fill each
                    // highlight slot, and it joins them again for HighlightWonNumber.
                    StartCoroutine(Highlight(iOne.ToString(), iTwo.ToString(), iThree.ToString(), totalWon, single, doubleW, triple));
                    break;

                // This two-wheel variant has no outer wheel. The first digit drives script 2 and
                // the second drives script 3, reusing variables declared in the triple-chance
                // case; they are assigned here before use. Example: "58" gives iTwo 5 and iThree
                // 8, and Highlight gets "" as outer.
                case UIManager.GameType.DOUBLE_CHANCE:
                    wheelPrintGO2 = uiManager.game.GetComponent<GameDCPrint>().spinWheelCtrl2;
                    wheelScript2 = uiManager.game.GetComponent<GameDCPrint>().spinScriptCS2;
                    wheelPrintGO3 = uiManager.game.GetComponent<GameDCPrint>().spinWheelCtrl3;
                    wheelScript3 = uiManager.game.GetComponent<GameDCPrint>().spinScriptCS3;

                    uiManager.wheel.GetComponent<WheelDC>().CancelTweens();

                    stringOne = luckyNo.Substring(0, 1);
                    iTwo = int.Parse(stringOne.ToString());

                    stringOne = luckyNo.Substring(1, 1);
                    iThree = int.Parse(stringOne.ToString());

                    wheelSpinSound.Play();

                    uiManager.GetResultTxt().text = " ";
                    wheelScript2.temp = iTwo;
                    wheelScript3.temp = iThree;
                    showResultTxt(luckyNo, totalWon, powerSpinValue);
                    wheelScript2.startRotation(iTwo.ToString(), 2);
                    wheelScript3.startRotation(iThree.ToString(), 3);
                    wheelAnimToggle = !wheelAnimToggle;

                    uiManager.wheel.GetComponent<WheelDC>().StartCenterWheelRotation("Wheel2Xanim");
                    StopCoroutine(Highlight("", iTwo.ToString(), iThree.ToString(), totalWon, single, doubleW, triple));
                    StartCoroutine(Highlight("", iTwo.ToString(), iThree.ToString(), totalWon, single, doubleW, triple));
                    break;
                // The joker variant spins two wheels at positions 1 and 2. It neither cancels
                // tweens nor blanks the result text, and Highlight gets the whole luckyNo as outer
                // and writes the result text itself. Example: "36" sets the first wheel to 3 and
                // the second to 6.
                case UIManager.GameType.GameJJ:

                    GameObject wheelPrintGO0 = uiManager.game.GetComponent<GameJoker>().spinWheelCtrl0;
                    SpinWheelnew wheelScript0 = uiManager.game.GetComponent<GameJoker>().spinScriptCS0;

                    wheelPrintGO = uiManager.game.GetComponent<GameJoker>().spinWheelCtrl1;
                    wheelScript = uiManager.game.GetComponent<GameJoker>().spinScriptCS1;

                    // luckyNo needs at least two digit characters here. Any characters beyond the
                    // second are ignored by the wheels but still reach Highlight as part of
                    // luckyNo.
                    stringOne = luckyNo.Substring(0, 1);
                    int iZero = int.Parse(stringOne.ToString());

                    stringOne = luckyNo.Substring(1, 1);
                    int iOne1 = int.Parse(stringOne.ToString());
                    int iOne2 = int.Parse(stringOne.ToString());

                    wheelSpinSound.Play();

                    wheelScript0.temp = iZero;
                    wheelScript.temp = iOne1;
                    wheelScript0.startRotation(iZero.ToString(), 1);
                    wheelScript.startRotation(iOne1.ToString(), 2);

                    wheelAnimToggle = !wheelAnimToggle;
                    if (uiManager.game != null)
                    {
                        uiManager.wheel.GetComponent<WheelJJ>().StartCenterWheelRotation("2xAnim");
                    }
                    StopCoroutine(Highlight(luckyNo, "", "", totalWon, single, doubleW, triple));
                    StartCoroutine(Highlight(luckyNo, "", "", totalWon, single, doubleW, triple));

                    break;
                // Single-wheel spin game: only luckyNo's first character is used. It is shown as
                // the result and passed to Highlight as inner.
                case UIManager.GameType.GameS2W:
                    wheelPrintGO3 = uiManager.game.GetComponent<GameSpinPrint>().spinWheelCtrl3;
                    wheelScript3 = uiManager.game.GetComponent<GameSpinPrint>().spinScriptCS3;

                    // Both snapshots are cleared but only seat bets are copied, so
                    // previousGroupBet stays empty in this variant. Group bets still count toward
                    // the REAL_GAME check below.
                    previousBet.Clear();
                    previousGroupBet.Clear();
                    foreach (KeyValuePair<string, int> item in seatBetDict) previousBet.Add(item.Key, item.Value);    //this round's bets, for REPEAT
                    // The status message depends on whether any seat or group bet was placed this
                    // round.
                    if (seatBetDict.Count > 0 || groupBetDict.Count > 0)
                    {
                        uiManager.UpdateStatusMsg(Constants.REAL_GAME);
                    }
                    else
                    {
                        uiManager.UpdateStatusMsg(Constants.FOR_AMUSE_ONLY);
                    }
                    uiManager.wheel.GetComponent<WheelSTW>().CancelTweens();
                    Debug.Log(totalWon + " tw");
                    // The server-reported win becomes the unclaimed amount. A positive win also
                    // blocks new bets and marks the win unclaimed, and Highlight then offers TAKE.
                    // A zero win leaves both flags as they were; Highlight sets allowBetting back
                    // to true after a loss.
                    unClaimedAmount = totalWon;
                    Debug.Log(unClaimedAmount + " uca");
                    if (totalWon > 0)
                    {
                        allowBetting = false;
                        betClaimed = false;
                    }

                    stringOne = luckyNo.Substring(0, 1);
                    iThree = int.Parse(stringOne.ToString());

                    wheelSpinSound.Play();

                    uiManager.GetResultTxt().text = " ";
                    wheelScript3.temp = iThree;
                    // Only the single digit, not the full luckyNo, goes to the result text.
                    showResultTxt(stringOne, totalWon, powerSpinValue);
                    wheelScript3.startRotation(iThree.ToString(), 3);
                    wheelAnimToggle = !wheelAnimToggle;
                    if (uiManager.game != null)
                    {
                        uiManager.wheel.GetComponent<WheelSTW>().StartCenterWheelRotation("FunCentre");
                    }
                    StopCoroutine(Highlight("", "", iThree.ToString(), totalWon, single, doubleW, triple));
                    StartCoroutine(Highlight("", "", iThree.ToString(), totalWon, single, doubleW, triple));
                    break;
                // Same flow as GameS2W but on GameSpin2 with the Wheel component and the "2xAnim"
                // center animation. Highlight's branch for this type also hides the highlight at
                // the end.
                case UIManager.GameType.GameS2W2:
                    wheelPrintGO3 = uiManager.game.GetComponent<GameSpin2>().spinWheelCtrl3;
                    wheelScript3 = uiManager.game.GetComponent<GameSpin2>().spinScriptCS3;

                    previousBet.Clear();
                    previousGroupBet.Clear();
                    foreach (KeyValuePair<string, int> item in seatBetDict) previousBet.Add(item.Key, item.Value);    //this round's bets, for REPEAT
                    if (seatBetDict.Count > 0 || groupBetDict.Count > 0)
                    {
                        uiManager.UpdateStatusMsg(Constants.REAL_GAME);
                    }
                    else
                    {
                        uiManager.UpdateStatusMsg(Constants.FOR_AMUSE_ONLY);
                    }
                    uiManager.wheel.GetComponent<Wheel>().CancelTweens();
                    Debug.Log(totalWon + " tw");
                    unClaimedAmount = totalWon;
                    Debug.Log(unClaimedAmount + " uca");
                    if (totalWon > 0)
                    {
                        allowBetting = false;
                        betClaimed = false;
                    }

                    stringOne = luckyNo.Substring(0, 1);
                    iThree = int.Parse(stringOne.ToString());

                    wheelSpinSound.Play();

                    uiManager.GetResultTxt().text = " ";
                    wheelScript3.temp = iThree;
                    showResultTxt(stringOne, totalWon, powerSpinValue);
                    wheelScript3.startRotation(iThree.ToString(), 3);
                    wheelAnimToggle = !wheelAnimToggle;
                    if (uiManager.game != null)
                    {
                        uiManager.wheel.GetComponent<Wheel>().StartCenterWheelRotation("2xAnim");
                    }
                    StopCoroutine(Highlight("", "", iThree.ToString(), totalWon, single, doubleW, triple));
                    StartCoroutine(Highlight("", "", iThree.ToString(), totalWon, single, doubleW, triple));

                    break;
                // Roulette variant: it opens the panel, saves both seat and group bets for REPEAT,
                // and spins WheelR1 with the raw luckyNo.
                case UIManager.GameType.RT1:

                    uiManager.OpenPanel(true);

                    string luckyNo_forNumber;
                    luckyNo_forNumber = luckyNo;
                    // int.Parse("00") would give 0, the same as "0", so "00" is mapped to 37 for
                    // parsing and for the result text. Example: "00" becomes 37, while "17" stays
                    // 17.
                    if (luckyNo == "00")
                    {
                        luckyNo_forNumber = "37";
                    }

                    previousBet.Clear();
                    previousGroupBet.Clear();
                    foreach (KeyValuePair<string, int> item in seatBetDict) previousBet.Add(item.Key, item.Value);    //this round's bets, for REPEAT after a loss
                    foreach (KeyValuePair<string, int> item in groupBetDict) previousGroupBet.Add(item.Key, item.Value);

                    int luckyNumber;
                    // int.Parse throws on anything that is not an integer, so luckyNo must be
                    // numeric or "00".
                    luckyNumber = int.Parse(luckyNo_forNumber);

                    unClaimedAmount = totalWon;
                    if (totalWon > 0)
                    {
                        allowBetting = false;
                        betClaimed = false;
                    }
                    if (seatBetDict.Count > 0 || groupBetDict.Count > 0)
                    {
                        uiManager.UpdateStatusMsg(Constants.REAL_GAME);
                    }
                    else
                    {
                        uiManager.UpdateStatusMsg(Constants.FOR_AMUSE_ONLY);
                    }


                    // WheelR1 still gets the original luckyNo, so "00" reaches it unchanged, while
                    // showResultTxt and Highlight use the mapped number.
                    uiManager.wheel.GetComponent<WheelR1>().SpinWheel(luckyNo, totalWon);
                    wheelSpinSound.Play();
                    print("wheelSpinning");

                    uiManager.GetResultTxt().text = " ";

                    showResultTxt(luckyNo_forNumber, totalWon, powerSpinValue);

                    // Plays the "Knob" state on the game's pillar animator alongside the wheel
                    // spin.
                    uiManager.game.GetComponent<GameR>().pillerAnim.Play("Knob");

                    wheelAnimToggle = !wheelAnimToggle;
                    // Highlight gets the parsed number's string form, so a leading zero is
                    // dropped: "05" arrives as "5", and "00" as "37".
                    StopCoroutine(Highlight(luckyNumber.ToString(), "", "", totalWon, single, doubleW, triple));
                    StartCoroutine(Highlight(luckyNumber.ToString(), "", "", totalWon, single, doubleW, triple));
                    break;

                // Second roulette variant: it sets no bet snapshot, unclaimed amount or status
                // message, and it does not blank the result text. Two wheels spin from the same
                // result.
                case UIManager.GameType.RT2:

                    string luckyNo_forNumber_RT2;
                    luckyNo_forNumber_RT2 = luckyNo;
                    if (luckyNo == "00")
                    {
                        luckyNo_forNumber_RT2 = "37";
                    }

                    int luckyNumberRT2;
                    luckyNumberRT2 = int.Parse(luckyNo_forNumber_RT2);
                    // secondSpinWheel takes the mapped integer, so "00" reaches it as 37, while
                    // WheelR2 below gets the raw string.
                    uiManager.game.GetComponent<GameR2>().secondSpinWheel.StartSpin(luckyNumberRT2);

                    uiManager.wheel.GetComponent<WheelR2>().SpinWheel(luckyNo, totalWon);
                    wheelSpinSound.Play();
                    print("wheelSpinning");

                    showResultTxt(luckyNo_forNumber_RT2, totalWon, powerSpinValue);

                    wheelAnimToggle = !wheelAnimToggle;
                    StopCoroutine(Highlight(luckyNumberRT2.ToString(), "", "", totalWon, single, doubleW, triple));
                    StartCoroutine(Highlight(luckyNumberRT2.ToString(), "", "", totalWon, single, doubleW, triple));
                    break;

                // Third roulette variant, like RT1 but with different status messages and the
                // "Diamond" animation. Here the number is parsed before bets are saved, so an
                // unparsable luckyNo throws before the bet and win state change.
                case UIManager.GameType.RT3:

                    uiManager.OpenPanel(true);

                    string luckyNo_forNumber_RT3;
                    luckyNo_forNumber_RT3 = luckyNo;
                    if (luckyNo == "00")
                    {
                        luckyNo_forNumber_RT3 = "37";
                    }

                    int luckyNumberRT3;
                    luckyNumberRT3 = int.Parse(luckyNo_forNumber_RT3);

                    previousBet.Clear();
                    previousGroupBet.Clear();
                    foreach (KeyValuePair<string, int> item in seatBetDict) previousBet.Add(item.Key, item.Value);    //this round's bets, for REPEAT after TAKE
                    foreach (KeyValuePair<string, int> item in groupBetDict) previousGroupBet.Add(item.Key, item.Value);

                    unClaimedAmount = totalWon;
                    if (totalWon > 0)
                    {
                        allowBetting = false;
                        betClaimed = false;
                    }
                    // Unlike RT1 and the spin games, this branch reports NOW_GAME_START or
                    // DEMO_GAME_BETOK.
                    if (seatBetDict.Count > 0 || groupBetDict.Count > 0)
                    {
                        uiManager.UpdateStatusMsg(Constants.NOW_GAME_START);
                    }
                    else
                    {
                        uiManager.UpdateStatusMsg(Constants.DEMO_GAME_BETOK);
                    }


                    uiManager.wheel.GetComponent<WheelR3>().SpinWheel(luckyNo, totalWon);
                    wheelSpinSound.Play();
                    print("wheelSpinning");

                    uiManager.GetResultTxt().text = " ";

                    showResultTxt(luckyNo_forNumber_RT3, totalWon, powerSpinValue);

                    uiManager.game.GetComponent<GameR3>().pillerAnim.Play("Diamond");

                    wheelAnimToggle = !wheelAnimToggle;
                    StopCoroutine(Highlight(luckyNumberRT3.ToString(), "", "", totalWon, single, doubleW, triple));
                    StartCoroutine(Highlight(luckyNumberRT3.ToString(), "", "", totalWon, single, doubleW, triple));
                    break;

                // Hands the whole spin, including its result display, to UIManager.StartLCSPin.
                // Unlike the other branches, it does not flip wheelAnimToggle, play wheelSpinSound
                // or call StopCoroutine before starting Highlight.
                case UIManager.GameType.LC12:
                    print("start spin ");
                    uiManager.StartLCSPin(luckyNo, totalWon, powerSpinValue);
                    StartCoroutine(Highlight(luckyNo, "", "", totalWon, single, doubleW, triple));
                    break;
            }
        }

        /// <summary>
        /// Reveal stage for StartWheelRotation. It reads gameType again when started, and its body
        /// runs at once up to the first yield, so every wait below counts from the moment the spin
        /// starts. Each branch waits a fixed time, then shows the result slots and sets up the next
        /// round's controls. A game type with no case ends at once.
        /// </summary>
        IEnumerator Highlight(string outer, string mid, string inner, int totalWon, int single, int doubleW, int triple)
        {
            // game is captured once at the start. The later null checks test this captured value,
            // while other lines read UIManager.Instance.game fresh each time.
            GameObject game = UIManager.Instance.game;
            switch (UIManager.Instance.gameType)
            {
                case UIManager.GameType.TRIPLE_CHANCE:
                    // The triple-chance timeline: the highlight turns on at 5 s, the power mode
                    // updates at 6 s and the three digits show at 8 s, each step with a WHEEL2
                    // sound.
                    yield return new WaitForSeconds(5);
                    UIManager.Instance.highlight.SetActive(true);
                    AudioManager.Instance.PlayEffects(AudioManager.Effects.WHEEL2);
                    yield return new WaitForSeconds(1);
                    AudioManager.Instance.PlayEffects(AudioManager.Effects.WHEEL2);
                    UIManager.Instance.UpdatePowerModeOnSpin(powerSpinValue, powerSpinMode);
                    yield return new WaitForSeconds(2);
                    AudioManager.Instance.PlayEffects(AudioManager.Effects.WHEEL2);
                    UIManager.Instance.highlight.GetComponent<Highlight>().HighlightG.SetActive(true);
                    // Children 0, 1 and 2 of HighlightG hold the outer, mid and inner texts, so
                    // reordering those children swaps the displayed digits.
                    UIManager.Instance.highlight.GetComponent<Highlight>().HighlightG.transform.GetChild(0).GetComponent<Text>().text = outer;
                    UIManager.Instance.highlight.GetComponent<Highlight>().HighlightG.transform.GetChild(1).GetComponent<Text>().text = mid;
                    UIManager.Instance.highlight.GetComponent<Highlight>().HighlightG.transform.GetChild(2).GetComponent<Text>().text = inner;
                    UIManager.Instance.highlight.GetComponent<Highlight>().frame.SetActive(true);
                    UIManager.Instance.highlight.GetComponent<Highlight>().HighLightBG.SetActive(true);
                    // HighlightWonNumber gets the digits joined back together, so "4", "7" and "2"
                    // become "472".
                    UIManager.Instance.HighlightWonNumber(outer + mid + inner, totalWon, single, doubleW, triple);
                    if (game != null)
                    {
                        UIManager.Instance.wheel.GetComponent<Wheel>().StopCenterWheelRotation("wheelinneranimationidle");
                        // Coins are thrown only when totalBetWinChips is 900 or more, and only if
                        // game was present when the coroutine started.
                        if (game.GetComponent<Game>().totalBetWinChips >= 900)
                        {
                            game.GetComponent<Game>().wheel.GetComponent<Wheel>().ThrowCoins();
                        }
                    }
                    UIManager.Instance.EnableWinLabel(true);
                    UIManager.Instance.game.GetComponent<Game>().frameSparkle.Play("SparkleFrame");
                    UIManager.Instance.game.GetComponent<Game>().highlightAnimator.Play("HighLightSparkleTC");
                    UIManager.Instance.UpdatePowerModeAfterSpin(powerSpinMode, powerSpinValue);
                    ShowSpinHistory();
                    break;
                case UIManager.GameType.GameS2W:
                    // At 5 s the status shows win or loss only if a bet was placed. With no bets,
                    // the earlier status stays.
                    yield return new WaitForSeconds(5);
                    if (seatBetDict.Count > 0 || groupBetDict.Count > 0)
                    {
                        if (totalWon > 0)
                        {
                            UIManager.Instance.UpdateStatusMsg(Constants.CONG_YOU_WIN);
                        }
                        else
                        {
                            UIManager.Instance.UpdateStatusMsg(Constants.GAME_OVER_PREV_BET);
                        }
                    }
                    UIManager.Instance.UpdatePowerModeOnSpin(powerSpinValue, powerSpinMode);
                    yield return new WaitForSeconds(1);
                    // REPEAT appears only after a losing round with saved seat bets.
                    // StartWheelRotation copies only seat bets in this variant, so a round with
                    // group bets only gets no REPEAT.
                    if (previousBet.Count > 0 && totalWon <= 0)
                    {
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, true);
                        UIManager.Instance.SwitchBet(false);
                    }
                    // A win offers TAKE and leaves betting blocked. A loss calls
                    // SendClearRequest(false) and sets allowBetting back to true.
                    if (totalWon > 0)
                    {
                        UIManager.Instance.UpdateStatusMsg(Constants.CONG_YOU_WIN);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.TAKE, true);
                        UIManager.Instance.UpdateStatusMsg(Constants.TAKE_WIN_AMOUNT);
                    }
                    else
                    {
                        SendClearRequest(false);
                        allowBetting = true;
                        UIManager.Instance.UpdateStatusMsg(Constants.GAME_OVER_PREV_BET);
                    }
                    UIManager.Instance.HighlightWonNumber(outer + mid + inner, totalWon, single, doubleW, triple);
                    UIManager.Instance.winTxt(totalWon.ToString());
                    if (game != null)
                    {
                        // This variant checks singleBetWinChips, not totalBetWinChips, against the
                        // 900 coin threshold.
                        if (game.GetComponent<GameSpinPrint>().singleBetWinChips >= 900)
                        {
                            game.GetComponent<GameSpinPrint>().wheel.GetComponent<WheelSTW>().ThrowCoins();
                        }
                    }
                    UIManager.Instance.EnableWinLabel(true);
                    UIManager.Instance.UpdatePowerModeAfterSpin(powerSpinMode, powerSpinValue);
                    ShowSpinHistory();
                    break;
                case UIManager.GameType.GameS2W2:
                    // Same timeline as GameS2W but without SwitchBet, plus a tail that clears the
                    // highlight 6 s after the reveal, 12 s after the spin started.
                    yield return new WaitForSeconds(5);
                    if (seatBetDict.Count > 0 || groupBetDict.Count > 0)
                    {
                        if (totalWon > 0)
                        {
                            UIManager.Instance.UpdateStatusMsg(Constants.CONG_YOU_WIN);
                        }
                        else
                        {
                            UIManager.Instance.UpdateStatusMsg(Constants.GAME_OVER_PREV_BET);
                        }
                    }
                    UIManager.Instance.UpdatePowerModeOnSpin(powerSpinValue, powerSpinMode);
                    yield return new WaitForSeconds(1);
                    if (previousBet.Count > 0 && totalWon <= 0)
                    {
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, true);
                    }
                    if (totalWon > 0)
                    {
                        UIManager.Instance.UpdateStatusMsg(Constants.CONG_YOU_WIN);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.TAKE, true);
                        UIManager.Instance.UpdateStatusMsg(Constants.TAKE_WIN_AMOUNT);
                    }
                    else
                    {
                        SendClearRequest(false);
                        allowBetting = true;
                        UIManager.Instance.UpdateStatusMsg(Constants.GAME_OVER_PREV_BET);
                    }
                    UIManager.Instance.HighlightWonNumber(outer + mid + inner, totalWon, single, doubleW, triple);
                    UIManager.Instance.winTxt(totalWon.ToString());
                    if (game != null)
                    {
                        if (game.GetComponent<GameSpin2>().singleBetWinChips >= 900)
                        {
                            game.GetComponent<GameSpin2>().wheel.GetComponent<Wheel>().ThrowCoins();
                        }
                    }
                    UIManager.Instance.EnableWinLabel(true);
                    UIManager.Instance.UpdatePowerModeAfterSpin(powerSpinMode, powerSpinValue);
                    ShowSpinHistory();
                    yield return new WaitForSeconds(6);
                    UIManager.Instance.highlight.GetComponent<Highlight>().HighLightBG.SetActive(false);
                    UIManager.Instance.highlight.GetComponent<Highlight>().StopHighlightAnim();
                    break;

                case UIManager.GameType.DOUBLE_CHANCE:
                    // The double-chance reveal is staggered: highlight at 5 s, mid digit at 6 s,
                    // then inner digit and won-number highlight at 7.6 s. outer is always empty
                    // here.
                    yield return new WaitForSeconds(5);

                    UIManager.Instance.highlight.SetActive(true);
                    yield return new WaitForSeconds(1);
                    UIManager.Instance.highlight.GetComponent<Highlight>().HighlightG.SetActive(true);
                    UIManager.Instance.highlight.GetComponent<Highlight>().midHighlight.SetActive(true);
                    // WHEEL2 plays here only if game was present at the start, whereas the
                    // triple-chance branch plays it without that check.
                    if (game != null)
                    {
                        AudioManager.Instance.PlayEffects(AudioManager.Effects.WHEEL2);
                    }
                    UIManager.Instance.highlight.GetComponent<Highlight>().midHighlight.transform.GetChild(0).GetComponent<Text>().text = mid;

                    UIManager.Instance.UpdatePowerModeOnSpin(powerSpinValue, powerSpinMode);
                    yield return new WaitForSeconds(1.6f);

                    UIManager.Instance.highlight.GetComponent<Highlight>().innerHighlight.SetActive(true);
                    if (game != null)
                    {
                        AudioManager.Instance.PlayEffects(AudioManager.Effects.WHEEL2);
                    }
                    UIManager.Instance.highlight.GetComponent<Highlight>().innerHighlight.transform.GetChild(0).GetComponent<Text>().text = inner;
                    UIManager.Instance.highlight.GetComponent<Highlight>().PlayHighlightAnim();
                    UIManager.Instance.HighlightWonNumber(outer + mid + inner, totalWon, single, doubleW, triple);
                    UIManager.Instance.wheel.GetComponent<WheelDC>().StopCenterWheelRotation("SpinSparkle");
                    if (game != null)
                    {

                        if (game.GetComponent<GameDCPrint>().totalBetWinChips >= 900)
                        {
                            game.GetComponent<GameDCPrint>().wheel.GetComponent<WheelDC>().ThrowCoins();
                        }
                    }
                    UIManager.Instance.EnableWinLabel(true);
                    UIManager.Instance.game.GetComponent<GameDCPrint>().highlightAnimator.Play("HighLightSparkle");
                    UIManager.Instance.UpdatePowerModeAfterSpin(powerSpinMode, powerSpinValue);
                    ShowSpinHistory();
                    // The center wheel stays in "SpinSparkle" for 8.5 s after the reveal and then
                    // returns to "Idle", so this branch runs about 16.1 s in total.
                    yield return new WaitForSeconds(8.5f);
                    UIManager.Instance.wheel.GetComponent<WheelDC>().StopCenterWheelRotation("Idle");
                    break;

                case UIManager.GameType.GameJJ:
                    // Joker timeline: result text at 5 s from outer plus mid, which is the whole
                    // luckyNo because mid is empty. The win label comes at 6 s, and the result
                    // object and won-number highlight at 8 s.
                    yield return new WaitForSeconds(5);
                    UIManager.Instance.highlight.SetActive(true);
                    this.showResultTxt(outer + mid, totalWon, powerSpinValue);
                    UIManager.Instance.wheel.GetComponent<WheelJJ>().StopCenterWheelRotation("idle");
                    yield return new WaitForSeconds(1);
                    UIManager.Instance.UpdatePowerModeOnSpin(powerSpinValue, powerSpinMode);
                    UIManager.Instance.EnableWinLabel(true);
                    // The win sprite and highlight background appear only for a positive win,
                    // while the frame and highlight animation show either way.
                    if (totalWon > 0)
                    {
                        UIManager.Instance.game.GetComponent<GameJoker>().SwitchSpritePlayWin(true);
                    }
                    UIManager.Instance.highlight.GetComponent<HighLightJJ>().frame.SetActive(true);
                    UIManager.Instance.highlight.GetComponent<HighLightJJ>().PlayHighlightAnim();
                    yield return new WaitForSeconds(2);
                    UIManager.Instance.game.GetComponent<GameJoker>().Result.gameObject.SetActive(true);
                    UIManager.Instance.HighlightWonNumber(outer + mid + inner, totalWon, single, doubleW, triple);
                    if (totalWon > 0)
                    {
                        UIManager.Instance.highlight.GetComponent<HighLightJJ>().HighLightBG.SetActive(true);
                    }
                    if (game != null)
                    {
                        if (game.GetComponent<GameJoker>().totalBetWinChips >= 900)
                        {
                            game.GetComponent<GameJoker>().wheel.GetComponent<WheelJJ>().ThrowCoins();
                        }
                    }
                    UIManager.Instance.UpdatePowerModeAfterSpin(powerSpinMode, powerSpinValue);
                    ShowSpinHistory();
                    break;
                case UIManager.GameType.RT1:

                    // RT1 updates power mode after 1 s and reveals at 6.5 s. REPEAT needs a loss
                    // and at least one saved seat or group bet.
                    yield return new WaitForSeconds(1f);
                    UIManager.Instance.UpdatePowerModeOnSpin(powerSpinValue, powerSpinMode);
                    yield return new WaitForSeconds(5.5f);
                    Debug.Log(totalWon + " Total win highlight");
                    if (previousBet.Count > 0 || previousGroupBet.Count > 0)
                    {
                        if (totalWon <= 0)
                        {
                            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, true);
                        }
                    }
                    if (totalWon > 0)
                    {
                        UIManager.Instance.UpdateStatusMsg(Constants.CONG_YOU_WIN);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.TAKE, true);
                        UIManager.Instance.UpdateStatusMsg(Constants.TAKE_WIN_AMOUNT);
                    }
                    else
                    {
                        SendClearRequest(false);
                        allowBetting = true;
                        UIManager.Instance.UpdateStatusMsg(Constants.GAME_OVER_PREV_BET);
                    }
                    // Only outer carries the roulette number here; mid and inner are empty.
                    UIManager.Instance.HighlightWonNumber(outer, totalWon, single, doubleW, triple);
                    UIManager.Instance.winTxt(totalWon.ToString());

                    UIManager.Instance.EnableWinLabel(true);

                    UIManager.Instance.UpdatePowerModeAfterSpin(powerSpinMode, powerSpinValue);
                    ShowSpinHistory();
                    break;

                case UIManager.GameType.RT2:

                    // RT2 reveals at 9.8 s. Unlike RT1 and RT3, it sets no status message, offers
                    // no REPEAT or TAKE button and leaves allowBetting alone.
                    yield return new WaitForSeconds(6f);
                    UIManager.Instance.UpdatePowerModeOnSpin(powerSpinValue, powerSpinMode);
                    yield return new WaitForSeconds(3.8f);

                    UIManager.Instance.HighlightWonNumber(outer, totalWon, single, doubleW, triple);
                    UIManager.Instance.winTxt(totalWon.ToString());

                    UIManager.Instance.EnableWinLabel(true);

                    UIManager.Instance.UpdatePowerModeAfterSpin(powerSpinMode, powerSpinValue);
                    ShowSpinHistory();
                    break;
                case UIManager.GameType.RT3:

                    // RT3 reveals at 6 s. Apart from timing it follows RT1, with SwitchBet(false)
                    // after enabling REPEAT.
                    yield return new WaitForSeconds(3f);
                    UIManager.Instance.UpdatePowerModeOnSpin(powerSpinValue, powerSpinMode);
                    yield return new WaitForSeconds(3);

                    if (previousBet.Count > 0 || previousGroupBet.Count > 0)
                    {
                        if (totalWon <= 0)
                        {
                            UIManager.Instance.EnablePlayButton(UIManager.ButtonType.REPEAT, true);
                            UIManager.Instance.SwitchBet(false);
                        }
                    }
                    if (totalWon > 0)
                    {
                        UIManager.Instance.UpdateStatusMsg(Constants.CONG_YOU_WIN);
                        UIManager.Instance.EnablePlayButton(UIManager.ButtonType.TAKE, true);
                        UIManager.Instance.UpdateStatusMsg(Constants.TAKE_WIN_AMOUNT);
                    }
                    else
                    {
                        SendClearRequest(false);
                        allowBetting = true;
                        UIManager.Instance.UpdateStatusMsg(Constants.GAME_OVER_PREV_BET);
                    }
                    UIManager.Instance.HighlightWonNumber(outer, totalWon, single, doubleW, triple);
                    UIManager.Instance.winTxt(totalWon.ToString());

                    UIManager.Instance.EnableWinLabel(true);

                    UIManager.Instance.UpdatePowerModeAfterSpin(powerSpinMode, powerSpinValue);
                    ShowSpinHistory();
                    break;

                case UIManager.GameType.LC12:

                    // LC12 shows outer plus mid, which is the whole luckyNo, at 5 s, and enables
                    // the win label at 8 s after two waits adding up to 3 s. This branch does not
                    // update power mode.
                    yield return new WaitForSeconds(5);                    
                    this.showResultTxt(outer + mid, totalWon, powerSpinValue);
                    yield return new WaitForSeconds(1);
                    yield return new WaitForSeconds(2);
                    UIManager.Instance.EnableWinLabel(true);

                    ShowSpinHistory();
                    break;
            }
        }
    }
}
