/*
 * Fills the character select screen and seats the table. Awake gathers the sixteen separate face
 * and name fields into two arrays, and StartScreen fills them by index from pc.availablePlayers,
 * so there can be at most eight players. ChoosePlayerButton puts the chosen player first and adds
 * five distinct random others, which needs at least six available. It then fades the background
 * and calls gc.StartGame.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;

public class PlayerSelectController : MonoBehaviour
{
    public GameController gc;
    public PlayerController pc;
    public MainMenuController mmc;
    public OptionsController oc;

    public Image background;

    public Image characterOneFace, characterTwoFace, characterThreeFace, characterFourFace, characterFiveFace, characterSixFace, characterSevenFace, characterEightFace;
    public Text characterOneName, characterTwoName, characterThreeName, characterFourName, characterFiveName, characterSixName, characterSevenName, characterEightName;
    public Image[] faces;
    public Text[] names;

    private void Awake()
    {
        faces = new Image[] { characterOneFace, characterTwoFace, characterThreeFace, characterFourFace, characterFiveFace, characterSixFace, characterSevenFace, characterEightFace };
        names = new Text[] { characterOneName, characterTwoName, characterThreeName, characterFourName, characterFiveName, characterSixName, characterSevenName, characterEightName };
    }

    public void StartScreen()
    {
        for (int i = 0; i < pc.availablePlayers.Count; i++)
        {
            faces[i].sprite = pc.availablePlayers[i].face;
            names[i].text = pc.availablePlayers[i].playerName;
        }
    }

    public void ChoosePlayerButton(int playerNo)
    {
        if (oc.vibrationOn)
        {
            Vibration.Vibrate(80);
        }

        List<Player> opponents = new List<Player>(pc.availablePlayers);
        // playerNo is an index into availablePlayers, 0 to 7 for the eight slots.
        Player you = opponents[playerNo];
        opponents.Remove(you);

        gc.currentPlayers = new List<Player>() { you };
        for (int i = 0; i < 5; i++)
        {
            // Unity's int Random.Range excludes its upper bound. Each pick is removed from the
            // list, so no opponent is seated twice.
            Player p = opponents[Random.Range(0, opponents.Count)];
            opponents.Remove(p);
            gc.currentPlayers.Add(p);
        }

        StartCoroutine(FadeIntoGame());
    }

    IEnumerator FadeIntoGame()
    {
        // DOTween fades the background's alpha to 0 over one second, while the coroutine waits the
        // same second before hiding the menus.
        background.DOFade(0, 1);

        yield return new WaitForSeconds(1f);

        mmc.playerSelectMenu.SetActive(false);
        background.transform.parent.gameObject.SetActive(false);
        gc.StartGame();
    }
}
