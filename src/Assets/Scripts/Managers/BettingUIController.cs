/*
 * Drives the poker betting interface on screen, using the BettingController's current player, bet
 * size and pot to decide which buttons appear and what range the bet slider offers. Awake records
 * each panel's starting position as its off-screen spot, and DOTween slides panels between those
 * spots and on-screen anchor transforms. A slider bet is held in betAmt until the OK button passes
 * it to bc.SliderBet. Update fills the acting player's countdown ring until the local player's
 * ring is full, then folds for them. The class also shows the blinds warning, the time-out message
 * and the staged winner and loser screens.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class BettingUIController : MonoBehaviour
{

    public BettingController bc;
    public GameController gc;
    public DealingUIController duic;
    public OptionsController oc;

    public Slider slider;
    public GameObject sliderWindow;
    public GameObject bettingWindow;
    public Transform generalInfoOnScreenPos;
    public Transform generalInfoWindow;
    public Text generalInfoText;


    /// <summary>
    /// Filled in Awake from the info window's starting position, so that window must begin
    /// off-screen in the scene.
    /// </summary>
    public Vector3 generalInfoOffScreenPos;


    public Button checkButton;
    public Button raiseButton;
    public Button callButton;
    public Button foldButton;
    public Text raiseButtonText;


    public Button allInButton;
    public Button potButton;
    public Button thirdButton;
    public Button minButton;
    
    /// <summary>
    /// Whole-chip bet taken from the slider, truncated from its float value, and sent to
    /// bc.SliderBet when OK is pressed.
    /// </summary>
    int betAmt;
    public Text amount;
    public Text minBet;
    public Text maxBet;

    public Transform betSliderOnscreenPos;
    public Transform raiseButtonOnscreenPos;
    public Transform callButtonOnscreenPos;
    public Transform foldButtonOnscreenPos;
    /// <summary>
    /// These four are overwritten in Awake with the scene start positions, so values set in the
    /// Inspector are not kept.
    /// </summary>
    public Vector3 raiseButtonOffscreenPos;
    public Vector3 callButtonOffscreenPos;
    public Vector3 foldButtonOffscreenPos;
    public Vector3 betSliderOffscreenPos;
    public Ease ease;

    public Image youTimer;
    public Image opp1Timer;
    public Image opp2Timer;
    public Image opp3Timer;
    public Image opp4Timer;
    public Image opp5Timer;
    /// <summary>
    /// Built by SetUpTimerDict; Update and ResetTimer look players up here and throw if a player
    /// has no entry.
    /// </summary>
    public Dictionary<Player, Image> timerDict;
    /// <summary>
    /// Seconds the ring takes to fill from empty, because Update adds deltaTime / countdownAmt each
    /// frame.
    /// </summary>
    public float countdownAmt;
    public bool countdownTimerOn;

    public bool useCountdownTimer = true;

    public Text mainPotDetails;
    public Text sidePot1Details;
    public Text sidePot2Details;
    public Text sidePot3Details;
    public Text sidePot4Details;
    public Text moneyBackDetails;
    public List<Text> sidePotDetailsList;
    public Image winnerFace;
    public Text winnerText;


    public GameObject winnerScreen;
    public Transform winnerScreenTitle;
    public Transform winnerScreenTitlePos;
    public Transform winnerNameBox;
    public Transform winnerNameBoxPos;
    public Transform faceBox;
    public Transform winnerScreenNewGameButton;
    public Transform winnerScreenNewGameButtonPos;

    public Text gameOverText;

    public Image loserFace;
    public GameObject loserScreen;
    public Transform loserScreenTitle;
    public Transform loserScreenTitlePos;
    public Transform loserNameBox;
    public Transform loserNameBoxPos;
    public Transform loserfaceBox;
    public Transform loserScreenNewGameButton;
    public Transform loserScreenNewGameButtonPos;


    /// <summary>
    /// Runs before Start, so the off-screen positions are captured before anything has been moved
    /// on-screen.
    /// </summary>
    public void Awake()
    {
        // Pot text slots in a fixed order: main pot, side pots 1 to 4, then money returned.
        sidePotDetailsList = new List<Text>();
        sidePotDetailsList.Add(mainPotDetails);
        sidePotDetailsList.Add(sidePot1Details);
        sidePotDetailsList.Add(sidePot2Details);
        sidePotDetailsList.Add(sidePot3Details);
        sidePotDetailsList.Add(sidePot4Details);
        sidePotDetailsList.Add(moneyBackDetails);

        raiseButtonOffscreenPos = raiseButton.transform.parent.position;
        callButtonOffscreenPos = callButton.transform.parent.position;
        foldButtonOffscreenPos = foldButton.transform.parent.position;
        betSliderOffscreenPos = sliderWindow.transform.position;
        generalInfoOffScreenPos = generalInfoWindow.transform.position;

    }

    void Start()
    {

    }

    /// <summary>
    /// Needs currentPlayers to have at least six entries. Dictionary.Add throws if gc.you is the
    /// same player as one of indexes 1 to 5.
    /// </summary>
    public void SetUpTimerDict()
    {
        timerDict = new Dictionary<Player, Image>();
        timerDict.Add(gc.you, youTimer);
        timerDict.Add(gc.currentPlayers[1], opp1Timer);
        timerDict.Add(gc.currentPlayers[2], opp2Timer);
        timerDict.Add(gc.currentPlayers[3], opp3Timer);
        timerDict.Add(gc.currentPlayers[4], opp4Timer);
        timerDict.Add(gc.currentPlayers[5], opp5Timer);
    }



    public void TurnSliderOn()
    {
        if (oc.vibrationOn == true)
        {
            Vibration.Vibrate(80);
        }
        
        // Pauses the turn countdown while the player chooses a size. BetSliderBackButton resumes
        // it.
        countdownTimerOn = false;

        sliderWindow.SetActive(true);
        sliderWindow.transform.DOMove(betSliderOnscreenPos.position, 0.5f).SetEase(Ease.OutQuad);

        SetupSlider();


    }

    public void SetupSlider()
    {
        slider.interactable = true;
        minButton.transform.gameObject.SetActive(true);

        // Clearing old listeners first stops handlers from piling up each time the slider is
        // reopened.
        slider.onValueChanged.RemoveAllListeners();
        slider.onValueChanged.AddListener((float a) =>
        {
            ValueChangeCheck();
        });

        slider.maxValue = bc.currentPlayer.money;
        // The minimum is the amount needed to call plus one minimum raise. Example: current bet
        // 200, minimum bet 100, already put in 50 gives 200 + 100 - 50 = 250.
        slider.minValue = bc.currentBetSize + bc.minimunBet - bc.betAmtDict[bc.currentPlayer];
        slider.value = slider.minValue;

        // The player cannot cover the minimum, so the slider is locked at all-in. minValue is set
        // one below max so the slider still has a range.
        if (bc.currentPlayer.money <= slider.minValue)
        {
            slider.minValue = slider.maxValue - 1f;
            amount.text = "all in \n" + bc.currentPlayer.money.ToString("n0");
            slider.value = slider.maxValue;
            slider.interactable = false;
            minButton.transform.gameObject.SetActive(false);

        }

        minBet.text = "min\nbet\n" + (slider.minValue).ToString();
        maxBet.text = "all in\n" + bc.currentPlayer.money.ToString("n0");
        betAmt = (int)slider.value;

        //for pot and 1/3 pot buttons
        if (bc.pot > 0)
        {
            thirdButton.transform.gameObject.SetActive(true);
            potButton.transform.gameObject.SetActive(true);
        }

        //for 1/3rd button
        if (bc.minimunBet > Mathf.RoundToInt(bc.pot / 3))
        {
            thirdButton.transform.gameObject.SetActive(false);
        }

        //for pot + 1/3 buttons
        if (bc.pot == 0 || bc.minimunBet > bc.pot)
        {
            thirdButton.transform.gameObject.SetActive(false);
            potButton.transform.gameObject.SetActive(false);
        }

    }

    public void ValueChangeCheck()
    {
        amount.text = (slider.value).ToString();
        betAmt = (int)slider.value;

        if (slider.value == slider.maxValue)
        {
            amount.text = "all in \n" + bc.currentPlayer.money.ToString();
        }

        // Keeps an all-in-only player's slider at max if any button or drag moves it.
        if (bc.currentPlayer.money <= slider.minValue)
        {
            slider.value = slider.maxValue;
            amount.text = "all in \n" + bc.currentPlayer.money.ToString();
        }


    }

    public void BetSliderOKButton()
    {
        if (oc.vibrationOn == true)
        {
            Vibration.Vibrate(80);
        }
        

        // The slide-off runs as a coroutine while the bet is sent at once.
        StartCoroutine(MoveOffBetSlider());

        bc.SliderBet(betAmt);
    }

    IEnumerator MoveOffBetSlider()
    {
        sliderWindow.transform.DOMove(betSliderOffscreenPos, 0.5f).SetEase(ease);
        // Waits slightly longer than the 0.5 s tween so the window is hidden only after it leaves
        // the screen.
        yield return new WaitForSeconds(0.6f);
        sliderWindow.SetActive(false);
    }

    public void BetSliderBackButton()
    {
        if (oc.vibrationOn == true)
        {
            Vibration.Vibrate(80);
        }
        
        countdownTimerOn = true;

        StartCoroutine(MoveOffBetSlider());
    }

    public void TurnOnBettingWindow()
    {

        callButton.interactable = true;
        foldButton.interactable = true;
        raiseButton.interactable = true;
        checkButton.interactable = true;

        MoveBetButtonsOn();

        // With no bet yet the player may check or bet. Once a bet exists, call and raise take
        // their place.
        if (bc.currentBetSize == 0)
        {
            checkButton.transform.gameObject.SetActive(true);
            raiseButtonText.text = "bet";
            callButton.transform.gameObject.SetActive(false);
        }

        if (bc.currentBetSize != 0)
        {
            checkButton.transform.gameObject.SetActive(false);
            raiseButtonText.text = "raise";
            callButton.transform.gameObject.SetActive(true);
        }

        // A big blind who has already matched the current bet gets check again in place of call.
        // Example: blind 100, no raise, betAmtDict holds 100 for them.
        if (bc.currentBetSize == bc.betAmtDict[bc.currentPlayer] && bc.currentPlayer == bc.bigBlindPlayer)
        {
            checkButton.transform.gameObject.SetActive(true);
            callButton.transform.gameObject.SetActive(false);
        }
    }

    private void MoveBetButtonsOn()
    {
        callButton.transform.parent.DOMove(callButtonOnscreenPos.position, 0.5f).SetEase(ease);
        foldButton.transform.parent.DOMove(foldButtonOnscreenPos.position, 0.5f).SetEase(ease);
        raiseButton.transform.parent.DOMove(raiseButtonOnscreenPos.position, 0.5f).SetEase(ease);
    }

    private void MoveBetButtonsOff()
    {
        callButton.transform.parent.DOMove(callButtonOffscreenPos, 0.5f).SetEase(ease);
        foldButton.transform.parent.DOMove(foldButtonOffscreenPos, 0.5f).SetEase(ease);
        raiseButton.transform.parent.DOMove(raiseButtonOffscreenPos, 0.5f).SetEase(ease);
    }

    /// <summary>
    /// Buttons are made non-interactable at once, so they cannot be pressed while they slide away.
    /// </summary>
    public void TurnOffBettingWindow()
    {
        callButton.interactable = false;
        foldButton.interactable = false;
        raiseButton.interactable = false;
        checkButton.interactable = false;
        MoveBetButtonsOff();


    }
    public void BetSliderAllInButton()
    {
        if (oc.vibrationOn == true)
        {
            Vibration.Vibrate(80);
        }
        
        slider.value = slider.maxValue;
        ValueChangeCheck();
    }

    public void BetSliderThirdPotButton()
    {
        if (oc.vibrationOn == true)
        {
            Vibration.Vibrate(80);
        }
        
        // The value is clamped to the slider's min and max, so a third of the pot below the
        // minimum lands on the minimum.
        slider.value = Mathf.RoundToInt(bc.pot / 3);
        ValueChangeCheck();
    }

    public void BetSliderPotButton()
    {
        if (oc.vibrationOn == true)
        {
            Vibration.Vibrate(80);
        }
        
        slider.value = bc.pot;
        ValueChangeCheck();
    }

    public void BetSliderMinBetButton()
    {
        if (oc.vibrationOn == true)
        {
            Vibration.Vibrate(80);
        }
        
        slider.value = slider.minValue;
        ValueChangeCheck();
    }




    public void StartCountdownTimer()
    {
        countdownTimerOn = true;
    }


    public void Update()
    {
        if (countdownTimerOn == true && bc.bettingFinished == false && useCountdownTimer==true)
        {
            // Only the acting player's ring fills. Image clamps fillAmount to 1, so the check
            // below can reach exactly 1.
            timerDict[bc.currentPlayer].fillAmount += 1 / countdownAmt * Time.deltaTime;

            // Only the local player's ring leads to a forced fold here. The ring is cleared before
            // the fold is sent.
            if (timerDict[gc.you].fillAmount == 1f)
            {
                countdownTimerOn = false;
                StartCoroutine(TimesUpYouFold());
                ResetTimer();
                bc.FoldButton();
            }
        }

    }



    /// <summary>
    /// Clearing every player's ring also stops the countdown, so StartCountdownTimer must be called
    /// again for the next turn.
    /// </summary>
    public void ResetTimer()
    {
        countdownTimerOn = false;
        for(int i = 0; i < gc.currentPlayers.Count; i++)
        {
            timerDict[gc.currentPlayers[i]].fillAmount = 0f;
        }
    }



    public IEnumerator TimesUpYouFold()
    {
        if(oc.vibrationOn == true)
        {
        Vibration.Vibrate(80);

        }
        generalInfoText.text = "time's up!\nyou fold";
        generalInfoWindow.transform.DOMove(generalInfoOnScreenPos.position, 1f).SetEase(ease);
        // The panel takes 1 s to arrive, so it stays fully on screen for about 0.5 s before
        // sliding back.
        yield return new WaitForSeconds(1.5f);
        generalInfoWindow.transform.DOMove(generalInfoOffScreenPos, 1f).SetEase(ease);
    }


    public IEnumerator BlindsUpWarning()
    {
        generalInfoText.text = "blinds up\nnext hand";
        generalInfoWindow.transform.DOMove(generalInfoOnScreenPos.position, 1f).SetEase(ease);
        yield return new WaitForSeconds(1.5f);
        generalInfoWindow.transform.DOMove(generalInfoOffScreenPos, 1f).SetEase(ease);
    }


    public void ShowWinningScreen() 
    {
        winnerScreen.SetActive(true);

        gameOverText.text = "game over";
        // currentPlayers[0] is taken as the winner. The heading changes only when that winner is
        // the local player.
        if(gc.currentPlayers[0] == gc.you)
        {
            gameOverText.text = "well done";
        }
        winnerText.text= gc.currentPlayers[0].playerName + " is the winner!";
        winnerFace.sprite = gc.currentPlayers[0].face;

        StartCoroutine(BringOnWinningScreenAssets());
        
        
    }

    public void ShowLosingScreen()
    {
        loserScreen.SetActive(true);

        loserFace.sprite = gc.you.face;

        StartCoroutine(BringOnLosingScreenAssets());
    }

    /// <summary>
    /// Staged entrance: the title moves for 2 s and the name box starts after 1 s. The face pops to
    /// 1.05 scale and back a second later, and the new-game button arrives about 3.25 s after the
    /// start.
    /// </summary>
    IEnumerator BringOnWinningScreenAssets()
    {
        winnerScreenTitle.transform.DOMove(winnerScreenTitlePos.position, 2f).SetEase(ease);
        yield return new WaitForSeconds(1f);
        winnerNameBox.transform.DOMove(winnerNameBoxPos.position, 1f).SetEase(ease);
        yield return new WaitForSeconds(1f);
        faceBox.gameObject.SetActive(true);
        faceBox.DOScale(1.05f, 0.25f);
        yield return new WaitForSeconds(0.25f);
        faceBox.DOScale(1f, 0.25f);
        yield return new WaitForSeconds(1f);
        winnerScreenNewGameButton.transform.DOMove(winnerScreenNewGameButtonPos.position, 1f).SetEase(ease);
    }

    /// <summary>
    /// Same timing as the winning screen, applied to the loser panel's parts.
    /// </summary>
    IEnumerator BringOnLosingScreenAssets()
    {
        loserScreenTitle.transform.DOMove(loserScreenTitlePos.position, 2f).SetEase(ease);
        yield return new WaitForSeconds(1f);
        loserNameBox.transform.DOMove(loserNameBoxPos.position, 1f).SetEase(ease);
        yield return new WaitForSeconds(1f);
        loserfaceBox.gameObject.SetActive(true);
        loserfaceBox.DOScale(1.05f, 0.25f);
        yield return new WaitForSeconds(0.25f);
        loserfaceBox.DOScale(1f, 0.25f);
        yield return new WaitForSeconds(1f);
        loserScreenNewGameButton.transform.DOMove(loserScreenNewGameButtonPos.position, 1f).SetEase(ease);
    }


}
