/*
 * Gives every test the same start: Load puts timeScale back to 1, reseeds Random and rebuilds the
 * scene, so a run depends only on its seed. The Gc to Cc properties look the controllers up again
 * on each read, because every load replaces all objects. Until and PlayUntil poll a condition
 * between short runs of engine time, and PlayUntil also plays your turns and starts the next hand.
 * The engine's state is static, so the assembly attribute makes the tests run one at a time.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// Loads the game's scene as the host does and plays it as a player would.
static class Play
{
    public static GameController Gc => Scene.Get<GameController>();
    public static BettingController Bc => Scene.Get<BettingController>();
    public static BettingUIController Buic => Scene.Get<BettingUIController>();
    public static DealingUIController Duic => Scene.Get<DealingUIController>();
    public static CardController Cc => Scene.Get<CardController>();

    public static void Load(int seed)
    {
        Time.timeScale = 1;
        UnityEngine.Random.InitState(seed);
        Scene.Load();
        // 0.1 s is five 0.02 s frames; the first of them runs every active behaviour's Start.
        Engine.Run(0.1f);
    }

    public static void NewGame(int seed)
    {
        Load(seed);
        Scene.Press("NewGameButton");
        Engine.Run(2.5f);
        // The 0 is passed as the handler's number, as the typed command "ChoosePlayerButton 0"
        // would pass it.
        Scene.Press("ChoosePlayerButton", 0);
        Engine.Run(1.1f);
    }

    public static bool Until(Func<bool> condition, float seconds)
    {
        for (float t = 0; t < seconds; t += 0.1f)
        {
            if (condition())
            {
                return true;
            }
            Engine.Run(0.1f);
        }
        // Checked once more after the last step so a condition met in the final 0.1 s still
        // counts; with seconds at 0 it is a single check.
        return condition();
    }

    public static bool YourTurn()
    {
        return Bc.currentPlayer == Gc.you && Buic.foldButton.interactable;
    }

    public static bool HandOver()
    {
        // The hand is over when either the winner panel is shown on-screen or the all-in winner
        // panel has reached that same on-screen position.
        return WinnerPanelOn() || Duic.allInWinningInfoPanel.position.Equals(Duic.winningInfoPanelOnscreenPos.position);
    }

    public static bool WinnerPanelOn()
    {
        return Duic.WinningInfoPanel.activeSelf && Duic.WinningInfoPanel.transform.position.Equals(Duic.winningInfoPanelOnscreenPos.position);
    }

    // Checks or calls at each of your turns, and deals the next hand when one is over, until the condition holds.
    public static bool PlayUntil(Func<bool> condition, float seconds)
    {
        for (float t = 0; t < seconds; t += 0.1f)
        {
            if (condition())
            {
                return true;
            }
            if (YourTurn())
            {
                // Calls when the call button is shown and checks otherwise, so you never fold or
                // raise; t still grows by only 0.1 here, so seconds counts polling steps, and each
                // of your turns adds 1.6 s of engine time.
                Scene.Press(Buic.callButton.gameObject.activeSelf ? "CallButton" : "CheckButton");
                Engine.Run(1.5f);
            }
            else if (WinnerPanelOn())
            {
                Scene.Press("WinnerInfoPanelNewRoundButton");
            }
            else if (HandOver())
            {
                // Reached when the all-in panel, not the winner panel, marks the end of the hand.
                Scene.Press("AllInWinnerInfoPanelNewRoundButton");
            }
            Engine.Run(0.1f);
        }
        // Unlike Until, there is no last check after the final step.
        return false;
    }

    public static int TotalMoney()
    {
        // Only money held by the current players is counted; chips in the pot are not.
        return Gc.currentPlayers.Sum(p => p.money);
    }

    public static CardData Card(int number, int suit)
    {
        return new CardData { number = number, suit = suit };
    }

    public static List<CardData> Cards(params (int number, int suit)[] cards)
    {
        return cards.Select(c => Card(c.number, c.suit)).ToList();
    }
}
