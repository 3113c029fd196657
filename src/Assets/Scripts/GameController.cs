/*
 * Runs the hands of the game. StartGame takes seat 0 as you and the next five seats as opponents,
 * prepares players, timers and betting, then starts the DealNewHand coroutine. That coroutine
 * clears the last hand, deals to the seated players, moves the dealer chip, waits for the dealing
 * animation, posts blinds and starts turns. CheckBettingRound reads bc.bettingRound to deal flop,
 * turn or river, or else to settle the hand. Between hands, StartNewRoundTestButton drops players
 * with no money, keeps the dealer index and seat lists aligned, and then ends the game or deals
 * again.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.SceneManagement;

public class GameController : MonoBehaviour
{
    public PlayerController pc;
    public CardController cc;
    public BettingController bc;
    public BettingUIController buic;
    public DealingUIController duic;

    public List<Player> currentPlayers = new List<Player>();
    public Player you;
    public List<Player> otherPlayers = new List<Player>();

    public List<CardData> flop = new List<CardData>();
    public List<CardData> turn = new List<CardData>();
    public List<CardData> river = new List<CardData>();

    public void StartGame()
    {
        you = currentPlayers[0];
        // GetRange(1, 5) needs at least six entries; PlayerSelectController always fills exactly
        // six.
        otherPlayers = currentPlayers.GetRange(1, 5);

        pc.SetUpPlayers();
        buic.SetUpTimerDict();
        bc.InitializeBetting();

        StartCoroutine(DealNewHand());
    }

    IEnumerator DealNewHand()
    {
        flop.Clear();
        turn.Clear();
        river.Clear();
        bc.bettingRound = 0;
        bc.bettingShouldStop = false;
        bc.splitPotwinners.Clear();

        // All players are reset, not only the seated ones. The card lists are replaced rather than
        // cleared, so a list fetched earlier keeps the old hand.
        foreach (Player p in pc.allPlayers)
        {
            p.cards = new List<CardData>();
            p.cardGOs.Clear();
            p.cardsinBestHand = new List<CardData>();
            p.allIn = false;
            p.raisedPreflop = false;
        }

        cc.SetUpCards();
        foreach (Player p in currentPlayers)
        {
            cc.DealHand(p.cards);
        }

        pc.SetupDealerList();
        pc.SetupImagesList();
        duic.SetupDealerListPositions();
        duic.MoveDealerChip(pc.dealer);

        // Blinds are posted only after the dealing animation has finished.
        yield return StartCoroutine(duic.DealCardsWithPauses());

        bc.PostBlinds();
        StartCoroutine(bc.CurrentPlayerTakeTurn());
    }

    public void DealFlop()
    {
        for (int i = 0; i < 3; i++)
        {
            cc.AddCard(flop);
        }
    }

    public void DealTurn()
    {
        cc.AddCard(turn);
    }

    public void DealRiver()
    {
        cc.AddCard(river);
    }

    //Once the bets are in the pot, deal the next street or settle the hand
    public IEnumerator CheckBettingRound()
    {
        yield return new WaitForSeconds(1f);

        // A value of 1 deals the three flop cards, 2 the turn and 3 the river. Any other value
        // settles the hand and ends the coroutine without resetting betting.
        switch (bc.bettingRound)
        {
            case 1:
                DealFlop();
                duic.ShowFlop();
                break;
            case 2:
                DealTurn();
                duic.ShowTurn();
                break;
            case 3:
                DealRiver();
                duic.ShowRiver();
                break;
            default:
                bc.DecideWinnerAndEndRound();
                yield break;
        }

        yield return new WaitForSeconds(1.5f);

        bc.ResetBetting();
        // After a street is dealt, the player at index 0 acts first.
        bc.currentPlayerNo = 0;
        bc.GetCurrentPlayer();
        bc.ToggleBetWindow();
        StartCoroutine(bc.CurrentPlayerTakeTurn());
    }

    public IEnumerator EveryoneElseBet()
    {
        yield return StartCoroutine(bc.CurrentPlayerTakeTurn());
    }

    public void StartNewRoundTestButton()
    {
        duic.ClearCards();

        foreach (Player p in currentPlayers)
        {
            if (p.money == 0)
            {
                p.outOfGame = true;
            }
        }
        pc.dealer -= currentPlayers.Take(pc.dealer + 1).Count(p => p.outOfGame);
        // The seat lists are filtered by index against currentPlayers, so this must run before
        // RemoveAll changes those indexes.
        duic.allPositions = duic.allPositions.Where((seat, i) => !currentPlayers[i].outOfGame).ToList();
        duic.dealerChipPositions = duic.dealerChipPositions.Where((seat, i) => !currentPlayers[i].outOfGame).ToArray();
        currentPlayers.RemoveAll(p => p.outOfGame);

        // Your elimination is checked first, even when only one player is left.
        if (you.outOfGame)
        {
            buic.ShowLosingScreen();
        }
        else if (currentPlayers.Count == 1)
        {
            StartCoroutine(bc.CheckIfSomeoneWonGame());
        }
        else
        {
            pc.dealer = (pc.dealer + 1) % currentPlayers.Count;
            bc.SetupNewBettingRound();
            StartCoroutine(WaitAndDealNewHand());
        }
    }

    //The old cards are deleted 1.5 seconds after ClearCards
    IEnumerator WaitAndDealNewHand()
    {
        // 1.6 seconds leaves a tenth of a second after that deletion before the new deal.
        yield return new WaitForSeconds(1.6f);

        StartCoroutine(DealNewHand());
    }

    public void ResetScene()
    {
        SceneManager.LoadScene(0);
    }
}
