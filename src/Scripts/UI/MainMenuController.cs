/*
 * Plays the main menu's intro and exit animations with DOTween and opens the next screen once they
 * finish. On start, the background slides in, then the four buttons one by one. Pressing a button
 * records it as the clicked one, slides it out first and the rest after it, and then, after a
 * fixed delay, activates the how-to-play or player-select screen, calls the options menu, or
 * quits. The buttons list and buttonOffPosList are built in the same order, so index i pairs each
 * button with its own off-screen target.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class MainMenuController : MonoBehaviour
{
    public PlayerSelectController psc;
    public OptionsController oc;
    public HowToPlayController htpc;
    public Transform badBeatPokerBg;
    public Transform quitButton, newGameButton, optionsButton, howToPlayButton;
    public Transform quitButtonOnScreenPos, newGameButtonOnScreenPos, optionsButtonOnScreenPos, howToPlayButtonOnScreenPos;
    public Vector3 quitButtonOffScreenPos, newGameButtonOffScreenPos, optionsButtonOffScreenPos, howToPlayButtonOffScreenPos;

    private List<Transform> buttons = new List<Transform>();
    private List<Vector3> buttonOffPosList = new List<Vector3>();

    public Transform badBeatPokerBgPos;
    public Vector3 badBeatPokerBgOffScreenPos;

    /// <summary>
    /// Each button handler sets these just before MoveOffButtons runs. MoveOffButtons reads them to
    /// move that button first and to leave it out of its loop.
    /// </summary>
    public Transform clickedOnButton;
    public Vector3 clickedOnButtonOffPos;

    public Ease ease;

    public GameObject mainMenu, playerSelectMenu;
    public Transform blockingScreen;

    /// <summary>
    /// Starting positions become the off-screen targets, so every button and the background must be
    /// placed off screen in the scene.
    /// </summary>
    private void Awake()
    {
        quitButtonOffScreenPos = quitButton.transform.position;
        optionsButtonOffScreenPos = optionsButton.transform.position;
        newGameButtonOffScreenPos = newGameButton.transform.position;
        howToPlayButtonOffScreenPos = howToPlayButton.transform.position;

        buttons.Add(newGameButton);
        buttons.Add(optionsButton);
        buttons.Add(howToPlayButton);
        buttons.Add(quitButton);

        ResetBttnOffPosList();

        badBeatPokerBgOffScreenPos = badBeatPokerBg.transform.position;
    }

    /// <summary>
    /// Rebuilt before each exit because MoveOffButtons removes the clicked button's entry from it.
    /// </summary>
    private void ResetBttnOffPosList()
    {
        buttonOffPosList.Clear();

        buttonOffPosList.Add(newGameButtonOffScreenPos);
        buttonOffPosList.Add(optionsButtonOffScreenPos);
        buttonOffPosList.Add(howToPlayButtonOffScreenPos);
        buttonOffPosList.Add(quitButtonOffScreenPos);
    }

    private void Start()
    {
        StartTheMenu();
    }

    public void StartTheMenu()
    {
        StartCoroutine(MoveOnThings());
    }

    /// <summary>
    /// Waits 1 s, slides the background in over 1 s, and waits for that tween to end before the
    /// buttons start.
    /// </summary>
    private IEnumerator MoveOnThings()
    {
        yield return new WaitForSeconds(1f); ;

        badBeatPokerBg.transform.DOMove(badBeatPokerBgPos.position, 1f).SetEase(ease);

        yield return new WaitForSeconds(1f);

        StartCoroutine(MoveOnButtons());
    }

    public void QuitButton()
    {
        if (oc.vibrationOn)
        {
            Vibration.Vibrate(80);
        }

        clickedOnButton = quitButton;
        clickedOnButtonOffPos = quitButtonOffScreenPos;
        // Both coroutines run at once, so the quit fires at 1 s, while the last buttons are still
        // sliding and just as the background starts to leave.
        StartCoroutine(MoveOffButtons(false));
        StartCoroutine(QuitApplication());
    }

    public void HowToPlayButton()
    {
        if (oc.vibrationOn)
        {
            Vibration.Vibrate(80);
        }
        clickedOnButton = howToPlayButton;
        clickedOnButtonOffPos = howToPlayButtonOffScreenPos;
        StartCoroutine(MoveOffButtons(false));

        StartCoroutine(HowToPlaySetup());
    }
    private IEnumerator HowToPlaySetup()
    {
        // Two seconds covers the whole exit: the last button starts at 0.75 s, and the background
        // slides from 1 s to 1.5 s.
        yield return new WaitForSeconds(2f);

        htpc.howToPlayScreen.SetActive(true);
        htpc.StartTheHTPMenu();
    }

    public void OptionsButton()
    {
        if (oc.vibrationOn)
        {
            Vibration.Vibrate(80);
        }
        clickedOnButton = optionsButton;
        clickedOnButtonOffPos = optionsButtonOffScreenPos;
        // keep is true, so the background stays on screen. OptionsBackButton therefore only has to
        // bring the buttons back.
        StartCoroutine(MoveOffButtons(true));

        oc.MainMenuOptionsButton();
    }

    public void NewGameButton()
    {
        if (oc.vibrationOn)
        {
            Vibration.Vibrate(80);
        }
        clickedOnButton = newGameButton;
        clickedOnButtonOffPos = newGameButtonOffScreenPos;
        StartCoroutine(MoveOffButtons(false));

        StartCoroutine(PlayerSelectScreen());
    }

    private IEnumerator PlayerSelectScreen()
    {
        // Same 2 s wait as HowToPlaySetup, so the menu is deactivated only after its exit tweens
        // have ended.
        yield return new WaitForSeconds(2f);

        playerSelectMenu.SetActive(true);
        mainMenu.SetActive(false);
        psc.StartScreen();
    }

    private IEnumerator MoveOnButtons()
    {

        // Stays active for the 2 s that the four back-to-back 0.5 s slides take.
        blockingScreen.gameObject.SetActive(true);
        newGameButton.transform.DOMove(newGameButtonOnScreenPos.position, 0.5f).SetEase(ease);

        yield return new WaitForSeconds(0.5f);

        optionsButton.transform.DOMove(optionsButtonOnScreenPos.position, 0.5f).SetEase(ease);

        yield return new WaitForSeconds(0.5f);

        howToPlayButton.transform.DOMove(howToPlayButtonOnScreenPos.position, 0.5f).SetEase(ease);

        yield return new WaitForSeconds(0.5f);

        quitButton.transform.DOMove(quitButtonOnScreenPos.position, 0.5f).SetEase(ease);

        yield return new WaitForSeconds(0.5f);

        blockingScreen.gameObject.SetActive(false);
    }


    /// <summary>
    /// Each 0.5 s tween starts 0.25 s after the previous one, so they overlap. With three remaining
    /// buttons, they start at 0.25, 0.5 and 0.75 s, and the background, unless keep is true, starts
    /// at 1 s.
    /// </summary>
    private IEnumerator MoveOffButtons(bool keep)
    {
        List<Transform> buttonsOff = new List<Transform>(buttons);
        ResetBttnOffPosList();

        buttonsOff.Remove(clickedOnButton);
        buttonOffPosList.Remove(clickedOnButtonOffPos);

        clickedOnButton.DOMove(clickedOnButtonOffPos, 0.5f).SetEase(ease);

        yield return new WaitForSeconds(0.25f);

        for (int i = 0; i < buttonsOff.Count; i++)
        {
            buttonsOff[i].transform.DOMove(buttonOffPosList[i], 0.5f).SetEase(ease);

            yield return new WaitForSeconds(0.25f);
        }

        if (!keep)
        {
            badBeatPokerBg.transform.DOMove(badBeatPokerBgOffScreenPos, 0.5f).SetEase(ease);
        }
    }

    public void OptionsBackButton()
    {
        if (oc.vibrationOn)
        {
            Vibration.Vibrate(80);
        }
        StartCoroutine(OptionsBackButtonWPause());
    }
    public IEnumerator OptionsBackButtonWPause()
    {
        // Waits 0.75 s before bringing the buttons back. The background is still in place because
        // the options exit kept it.
        yield return new WaitForSeconds(0.75f);

        StartCoroutine(MoveOnButtons());
    }

    public IEnumerator QuitApplication()
    {
        yield return new WaitForSeconds(1f);

        Application.Quit();
    }
}
