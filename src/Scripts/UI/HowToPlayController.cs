/*
 * Slides the how-to-play screen's elements in and out with DOTween, one after another, with a
 * blocking screen active during each sequence. Off-screen targets are the positions each element
 * held at Awake, and on-screen targets are anchor transforms. Button handlers vibrate when the
 * options allow it, then chain these slides: the hands panel comes in only after the menu elements
 * have left, and the back path hands control to the main menu's StartTheMenu.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;

public class HowToPlayController : MonoBehaviour
{
    public MainMenuController mmc;
    public OptionsController oc;
    public GameObject howToPlayScreen;
    public Transform howToPlayTitle, howToPlayTitleOnScreenPos, mainText, mainTextOnScreenPos, handsButton, handsbuttonOnScreenPos, backButton, backButtonOnScreenPos;
    /// <summary>
    /// Overwritten in Awake with the elements' scene positions, so inspector values are ignored and
    /// each element must start off screen.
    /// </summary>
    public Vector3 howToPlayTitleOffScreenPos, mainTextOffScreenPos, handsButtonOffScreenPos, backButtonOffScreenPos;

    public Transform handsPanel, handsPanelOnScreenPos;
    public Vector3 handsPanelOffScreenPos;
    //HandsPanel

    public GameObject blockingScreen;

    public void StartTheHTPMenu()
    {
        StartCoroutine(MoveOnButtons());
    }

    private void Awake()
    {
        howToPlayTitleOffScreenPos = howToPlayTitle.position;
        mainTextOffScreenPos = mainText.position;
        handsButtonOffScreenPos = handsButton.position;
        backButtonOffScreenPos = backButton.position;
        handsPanelOffScreenPos = handsPanel.position;
    }
    /// <summary>
    /// Each 0.75 s tween starts only after the previous one finishes, so the blocking screen stays
    /// on for 3 s in total.
    /// </summary>
    public IEnumerator MoveOnButtons()
    {
        blockingScreen.SetActive(true);

        howToPlayTitle.DOMove(howToPlayTitleOnScreenPos.position, 0.75f).SetEase(Ease.OutQuint);

        yield return new WaitForSeconds(0.75f);

        mainText.DOMove(mainTextOnScreenPos.position, 0.75f).SetEase(Ease.OutQuint);

        yield return new WaitForSeconds(0.75f);

        handsButton.DOMove(handsbuttonOnScreenPos.position, 0.75f).SetEase(Ease.OutQuint);

        yield return new WaitForSeconds(0.75f);

        backButton.DOMove(backButtonOnScreenPos.position, 0.75f).SetEase(Ease.OutQuint);

        yield return new WaitForSeconds(0.75f);

        blockingScreen.SetActive(false);
    }

    public IEnumerator MoveOffButtons(bool back)
    {
        blockingScreen.SetActive(true);

        if(back)
        {
            backButton.DOMove(backButtonOffScreenPos, 0.5f).SetEase(Ease.OutQuint);

            yield return new WaitForSeconds(0.5f);

            handsButton.DOMove(handsButtonOffScreenPos, 0.5f).SetEase(Ease.OutQuint);

            yield return new WaitForSeconds(0.5f);
        }
       
        if(!back)
        {
            handsButton.DOMove(handsButtonOffScreenPos, 0.5f).SetEase(Ease.OutQuint);

            yield return new WaitForSeconds(0.5f);

            backButton.DOMove(backButtonOffScreenPos, 0.5f).SetEase(Ease.OutQuint);

            yield return new WaitForSeconds(0.5f);
        }


        // The text tween lasts 1 s but only 0.5 s is waited, so the title starts leaving while the
        // text is still moving. Either branch then takes 2 s before the blocking screen turns off.
        mainText.DOMove(mainTextOffScreenPos, 1f).SetEase(Ease.OutQuint);

        yield return new WaitForSeconds(0.5f);

        howToPlayTitle.DOMove(howToPlayTitleOffScreenPos, 0.5f).SetEase(Ease.OutQuint);

        yield return new WaitForSeconds(0.5f);

        blockingScreen.SetActive(false);

        // Only the back path closes this screen and restarts the main menu intro. The hands path
        // keeps the screen active for the panel.
        if(back)
        {
            howToPlayScreen.SetActive(false);
            mmc.StartTheMenu();
        }
    }

    public void HandsButton()
    {
        if(oc.vibrationOn)
        {
            Vibration.Vibrate(80);
        }
        StartCoroutine(HandsButtonCoroutine());
    }
    IEnumerator HandsButtonCoroutine()
    {
        StartCoroutine(MoveOffButtons(false));

        // Matches the 2 s that MoveOffButtons(false) takes, so the panel arrives after the other
        // elements are gone.
        yield return new WaitForSeconds(2f);

        handsPanel.DOMove(handsPanelOnScreenPos.position, 1f).SetEase(Ease.OutQuint);

    }

    public void HandsBackButton()
    {
        if(oc.vibrationOn)
        {
            Vibration.Vibrate(80);
        }
        StartCoroutine(HandsBackButtonCoroutine());
    }
    public IEnumerator HandsBackButtonCoroutine()
    {
        handsPanel.DOMove(handsPanelOffScreenPos, 1f).SetEase(Ease.OutQuint);

        yield return new WaitForSeconds(1f);

        // Runs only after the panel's 1 s exit has finished, so the elements return to an empty
        // screen.
        StartCoroutine(MoveOnButtons());
    }

    public void HTPBackButton()
    {
        if (oc.vibrationOn)
        {
            Vibration.Vibrate(80);
        }
        StartCoroutine(MoveOffButtons(true));
    }

}
