/*
 * Runs the options screens in game and on the main menu, the music and vibration switches, and the
 * confirm step for quitting to the menu. Panels slide on and off with tweens that ignore
 * Time.timeScale, so they still move while the in-game menu has paused the game. The musicOn and
 * vibrationOn flags are shared by both menus. The labels of each menu are refreshed only when that
 * menu opens or one of its own buttons is pressed.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class OptionsController : MonoBehaviour
{
    public GameController gc;
    public PlayerSelectController psc;
    public MainMenuController mmc;
    public AudioController ac;

    /// <summary>
    /// When this is true, ToggleMusic sets the music volume to 0.6, otherwise to 0.
    /// </summary>
    public bool musicOn = true;
    /// <summary>
    /// Checked before every buzz of 80 milliseconds on a button press.
    /// </summary>
    public bool vibrationOn = true;

    public Transform mMOptionsPanel;

    public Transform optionsPanel;
    public Transform optionsPanelOnscreenPos;
    /// <summary>
    /// Read from the panel's scene position in Awake. The main menu panel also returns to this
    /// spot.
    /// </summary>
    public Vector3 optionsPanelOffscreenPos;

    public Transform areYouSurePanel;
    public Transform areYouSurePanelOnscreenPos;
    public Vector3 areYouSurePanelOffscreenPos;

    public Text musicButtonText;
    public Text vibrationText;
    public Text mMMusicButtonText;
    public Text mMVibrationText;



    /// <summary>
    /// Records where each panel starts, which serves as its offscreen spot, so both panels must
    /// begin offscreen in the scene.
    /// </summary>
    private void Awake()
    {
        optionsPanelOffscreenPos = optionsPanel.position;
        areYouSurePanelOffscreenPos = areYouSurePanel.position;
    }

    public void InGameOptionsButton()
    {
        if (vibrationOn)
        {
            Vibration.Vibrate(80);
        }
        SetVibrationButtonText();
        SetMusicButtonText();
        MoveOnOptionsPanel();
        // Pauses the game. The panel tween still plays because it uses SetUpdate(true).
        // InGameOptionsBackButton sets the scale back to 1.
        Time.timeScale = 0;
    }

    public void MainMenuOptionsButton()
    {
        SetMMMusicButtonText();
        SetMMVibrationButtonText();
        StartCoroutine(MainMenuOptionsCoroutine());
    }
    /// <summary>
    /// WaitForSeconds uses scaled time, so this 1.5 second delay would stall if timeScale were 0.
    /// </summary>
    IEnumerator MainMenuOptionsCoroutine()
    {
        yield return new WaitForSeconds(1.5f);
        MoveOnMMOptionsPanel();
    }

    public void MoveOnOptionsPanel()
    {
        optionsPanel.DOMove(optionsPanelOnscreenPos.position, 0.5f).SetEase(Ease.OutQuint).SetUpdate(true);
    }
    public void MoveOnMMOptionsPanel()
    {
        // Shares the in-game panel's onscreen target, so both option panels land on the same spot.
        mMOptionsPanel.DOMove(optionsPanelOnscreenPos.position, 0.5f).SetEase(Ease.OutQuint).SetUpdate(true);
    }


    public void MoveOffOptionsPanel()
    {
        optionsPanel.DOMove(optionsPanelOffscreenPos, 0.25f).SetEase(Ease.OutQuint).SetUpdate(true);
    }
    public void MoveOffMMOptionsPanel()
    {
        mMOptionsPanel.DOMove(optionsPanelOffscreenPos, 0.5f).SetEase(Ease.OutQuint).SetUpdate(true);
    }

    public void InGameOptionsBackButton()
    {
        Time.timeScale = 1;
        if (vibrationOn)
        {
            Vibration.Vibrate(80);
        }
        MoveOffOptionsPanel();
    }

    public void MusicButton()
    {
        if (vibrationOn)
        {
            Vibration.Vibrate(80);
        }
        // Flips the flag before refreshing the label and volume, so both show the new state.
        musicOn = !musicOn;
        SetMusicButtonText();
        ToggleMusic();
    }

    public void VibrationButton()
    {
        // The buzz check comes before the toggle, so switching vibration off still gives one last
        // buzz and switching it on gives none.
        if (vibrationOn)
        {
            Vibration.Vibrate(80);
        }
        vibrationOn = !vibrationOn;
        SetVibrationButtonText();
    }

    public void MMMusicButton()
    {
        if (vibrationOn)
        {
            Vibration.Vibrate(80);
        }
        musicOn = !musicOn;
        SetMMMusicButtonText();
        ToggleMusic();
    }

    public void MMVibrationButton()
    {
        if (vibrationOn)
        {
            Vibration.Vibrate(80);
        }
        vibrationOn = !vibrationOn;
        SetMMVibrationButtonText();
    }

    void SetMusicButtonText()
    {
        if (musicOn)
        {
            // The label names the action the press will do next, so it reads "music off" while
            // music is on.
            musicButtonText.text = "music off";
        }
        if (!musicOn)
        {
            musicButtonText.text = "music on";
        }
    }

    void SetVibrationButtonText()
    {

        if (vibrationOn)
        {
            vibrationText.text = "vibration off";
        }
        if (!vibrationOn)
        {
            vibrationText.text = "vibration on";
        }
    }

    public void ExitToMenuButton()
    {
        if (vibrationOn)
        {
            Vibration.Vibrate(80);
        }
        MoveOnAreYouSurePanel();
    }

    public void AreYouSureYesButton()
    {
        if (vibrationOn)
        {
            Vibration.Vibrate(80);
        }
        // The coroutine below waits in real time and turns time back on. Pressing Yes again while
        // it runs starts a second coroutine.
        StartCoroutine(BackToMenuCoroutine());       
    }

    public void AreYouSureNoButton()
    {
        if (vibrationOn)
        {
            Vibration.Vibrate(80);
        }
        MoveOffAreYouSurePanel();
    }

    public void MoveOnAreYouSurePanel()
    {
        areYouSurePanel.DOMove(areYouSurePanelOnscreenPos.position, 0.5f).SetEase(Ease.OutQuint).SetUpdate(true);
    }


    public void MoveOffAreYouSurePanel()
    {
        areYouSurePanel.DOMove(areYouSurePanelOffscreenPos, 0.5f).SetEase(Ease.OutQuint).SetUpdate(true);
    }

    void QuitToMenu()
    {
        gc.ResetScene();
    }
    /// <summary>
    /// Uses WaitForSecondsRealtime and an unscaled fade because timeScale is still 0 from the
    /// in-game menu. Waiting 2.5 seconds lets the 2 second fade to full alpha finish before
    /// timeScale is reset to 1 and the scene resets.
    /// </summary>
    IEnumerator BackToMenuCoroutine()
    {
        psc.background.transform.parent.gameObject.SetActive(true);
        psc.background.DOFade(1, 2).SetUpdate(true);
        yield return new WaitForSecondsRealtime(2.5f);
        Time.timeScale = 1;
        QuitToMenu();
    }

    public void MMOptionsBackButton()
    {
        MoveOffMMOptionsPanel();
        // Slides the panel away and then passes control back to the main menu controller.
        mmc.OptionsBackButton();
    }

    void SetMMMusicButtonText()
    {
        if (musicOn)
        {
            mMMusicButtonText.text = "music off";
        }
        if (!musicOn)
        {
            mMMusicButtonText.text = "music on";
        }
    }

    void SetMMVibrationButtonText()
    {

        if (vibrationOn)
        {
            mMVibrationText.text = "vibration off";
        }
        if (!vibrationOn)
        {
            mMVibrationText.text = "vibration on";
        }
    }

    void ToggleMusic()
    {
        // A switch on a bool, where the default case covers false and sets the volume to 0.
        switch (musicOn)
        {
            case true:
                ac.music.volume = 0.6f;
                break;
            default:
                ac.music.volume = 0;
                break;
        }
    }
}
