/*
 * Drives whole games in the poker scene through the Play, Scene and Engine helpers. Each test
 * starts a game with Play.NewGame, advances game time with Engine.Run or waits on a condition with
 * Play.Until or Play.PlayUntil under a time limit, and presses buttons by object name. Several
 * tests overwrite cards or stacks in the middle of a hand to force a case such as two pair, a tie,
 * a short stack or a busted player, then check controller state and what the UI shows. CardAt and
 * ShowsCard are shared checks that find the card object resting on a table position and confirm it
 * is face up with the right suit sprite and rank text.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// A game at the table: dealing, betting, the board, the showdown, all in, the next hand and the end of the game.
public class TableTests
{
    /// <summary>
    /// Vector3.Equals compares positions exactly, so the card must have finished moving onto the
    /// spot. Single throws, and so fails the test, when no card or more than one card sits on that
    /// spot.
    /// </summary>
    static CardPrefabScript CardAt(Transform place)
    {
        return Object.FindObjectsOfType<CardPrefabScript>().Single(c => c.transform.position.Equals(place.position));
    }

    /// <summary>
    /// Suit index 0 to 3 picks the spades, hearts, diamonds or clubs sprite in that order. The rank
    /// is shown as A for 1, J, Q or K for 11 to 13, and as plain digits otherwise, so a 10 must
    /// read "10".
    /// </summary>
    static void ShowsCard(CardPrefabScript shown, CardData card)
    {
        DealingUIController duic = Play.Duic;
        Assert.False(shown.cardBack.activeSelf);
        Assert.Same(new[] { duic.spades, duic.hearts, duic.diamonds, duic.clubs }[card.suit], shown.suit.sprite);
        Assert.Equal(card.number == 1 ? "A" : card.number == 11 ? "J" : card.number == 12 ? "Q" : card.number == 13 ? "K" : card.number.ToString(), shown.number.text);
    }

    [Fact]
    public void NewGameSeatsSixPlayersDealsAndPostsBlinds()
    {
        Play.NewGame(2);
        GameController gc = Play.Gc;
        PlayerController pc = Scene.Get<PlayerController>();
        Assert.True(Play.Until(() => Play.Bc.blindsPosted, 10));

        Assert.Same(pc.allPlayers[0], gc.you);
        Assert.Same(gc.you, gc.currentPlayers[0]);
        Assert.Equal(6, gc.currentPlayers.Distinct().Count());
        // otherPlayers must be currentPlayers in the same order with you left out.
        Assert.Equal(gc.currentPlayers.Skip(1), gc.otherPlayers);
        Assert.Equal(gc.you.playerName, pc.youName.text);
        Assert.Same(gc.currentPlayers[3].face, pc.playerThreeImage.sprite);
        Assert.Equal(new[] { 1000, 990, 980, 1000, 1000, 1000 }, gc.currentPlayers.Select(p => p.money));
        Assert.Equal("$ 980", Play.Bc.playerTwoAmt.text);
        Assert.All(gc.currentPlayers, p => Assert.Equal(2, p.cards.Count));
        Assert.Equal(Play.Duic.youDealerChipPos.position, Play.Duic.dealerChip.position);
        ShowsCard(CardAt(Play.Duic.youFirstPos), gc.you.cards[0]);
        ShowsCard(CardAt(Play.Duic.youSecondPos), gc.you.cards[1]);
        Assert.True(CardAt(Play.Duic.oppOneFirstPos).cardBack.activeSelf);
        Assert.Same(gc.currentPlayers[3], Play.Bc.currentPlayer);
    }

    [Fact]
    public void YourTurnCallRaiseWithTheSliderAndCheckOrBet()
    {
        Play.NewGame(1);
        BettingController bc = Play.Bc;
        BettingUIController buic = Play.Buic;
        GameController gc = Play.Gc;
        // On your first turn you face the big blind, so Call is offered instead of Check and the
        // raise button reads "raise" rather than "bet".
        Assert.True(Play.Until(Play.YourTurn, 30));
        Assert.True(buic.callButton.gameObject.activeSelf);
        Assert.False(buic.checkButton.gameObject.activeSelf);
        Assert.Equal("raise", buic.raiseButtonText.text);

        Scene.Press("TurnSliderOn");
        Assert.True(buic.sliderWindow.activeSelf);
        // The slider's lowest raise is the current bet plus the minimum bet, and its top is your
        // whole stack of 1000.
        Assert.Equal(bc.currentBetSize + bc.minimunBet, buic.slider.minValue);
        Assert.Equal(1000, buic.slider.maxValue);
        Scene.Press("BetSliderAllInButton");
        Assert.Equal("all in \n1000", buic.amount.text);
        Scene.Press("BetSliderBackButton");
        // The slider window is only found hidden after 0.7 s of game time has run.
        Engine.Run(0.7f);
        Assert.False(buic.sliderWindow.activeSelf);

        Scene.Press("TurnSliderOn");
        Scene.Press("BetSliderMinBetButton");
        // MinBet moves the slider to its minimum, which is read back here as the amount OK will
        // commit.
        int raise = (int)buic.slider.minValue;
        Scene.Press("BetSliderOKButton");
        Assert.Equal(raise, bc.betAmtDict[gc.you]);
        Assert.Equal(1000 - raise, gc.you.money);
        Assert.NotSame(gc.you, bc.currentPlayer);

        // Waits for a round where nobody has bet yet. There Check replaces Call and the raise
        // button reads "bet".
        Assert.True(Play.PlayUntil(() => Play.YourTurn() && bc.currentBetSize == 0, 600));
        Assert.True(buic.checkButton.gameObject.activeSelf);
        Assert.False(buic.callButton.gameObject.activeSelf);
        Assert.Equal("bet", buic.raiseButtonText.text);
        Scene.Press("CheckButton");
        // The word shown at your bet spot is the text on the second child of the first child of
        // youBetPos.
        Assert.Equal("Check", bc.youBetPos.GetChild(0).GetChild(1).GetComponent<UnityEngine.UI.Text>().text);
        Assert.True(bc.CheckDict[gc.you]);
        Assert.False(buic.foldButton.interactable);
    }

    [Fact]
    public void RaiseAndCallCountWhatYouHaveBetThisRound()
    {
        Play.NewGame(1);
        BettingController bc = Play.Bc;
        BettingUIController buic = Play.Buic;
        Player you = Play.Gc.you;
        Assert.True(Play.PlayUntil(() => Play.YourTurn() && bc.betAmtDict[you] > 0, 600));
        // raiseTo is a total for the round, and money is your stack before this round. If you have
        // 20 in and the bet is 20 with a minimum bet of 20, then raiseTo is 40 and the stack falls
        // by only 20 more.
        int raiseTo = bc.currentBetSize + bc.minimunBet, money = you.money + bc.betAmtDict[you];
        Scene.Press("RaiseButton");
        Assert.Equal(raiseTo, bc.betAmtDict[you]);
        Assert.Equal(money - raiseTo, you.money);

        Assert.True(Play.PlayUntil(() => Play.YourTurn() && bc.betAmtDict[you] > 0 && bc.currentBetSize > bc.betAmtDict[you], 600));
        Scene.Press("TurnSliderOn");
        // The slider's minimum is reduced by what you already have in this round.
        Assert.Equal(bc.currentBetSize + bc.minimunBet - bc.betAmtDict[you], buic.slider.minValue);
        Scene.Press("BetSliderBackButton");
        // This leaves exactly enough to call, with betAmtDict[you] to spare. With a bet of 60 and
        // 20 already in, your stack becomes 60, the call costs 40 and 20 remains, so you are not
        // all in.
        you.money = bc.currentBetSize;
        int left = bc.betAmtDict[you];
        Scene.Press("CallButton");
        Assert.False(you.allIn);
        Assert.Equal(left, you.money);

        Assert.True(Play.PlayUntil(() => Play.YourTurn() && bc.betAmtDict[you] > 0, 600));
        // The stack is set one chip short of a full raise, so pressing Raise must put you all in
        // with nothing left.
        you.money = bc.currentBetSize + bc.minimunBet - bc.betAmtDict[you] - 1;
        Scene.Press("RaiseButton");
        Assert.True(you.allIn);
        Assert.Equal(0, you.money);
    }

    /// <summary>
    /// Joins the player to act, the number still in the hand and whether betting is over, so any
    /// change in the string shows that someone acted.
    /// </summary>
    static string Table(BettingController bc)
    {
        return bc.currentPlayer.playerName + bc.playersInRound.Count + bc.bettingFinished;
    }

    [Fact]
    public void OpponentsEachDecideAfterAPause()
    {
        Play.NewGame(2);
        BettingController bc = Play.Bc;
        Assert.True(Play.Until(Play.YourTurn, 30));

        Scene.Press("CallButton");
        float lastMove = Time.time;
        string table = Table(bc);
        // Each time the table changes, the change must come more than 1.4 s after the previous
        // one. The loop ends when betting finishes or when 10 s pass with no change.
        while (!bc.bettingFinished && Time.time < lastMove + 10)
        {
            Engine.Run(0.1f);
            if (Table(bc) != table)
            {
                Assert.True(Time.time - lastMove > 1.4f);
                lastMove = Time.time;
                table = Table(bc);
            }
        }

        // Once some player has a hand value for the turn, some player must also have a value
        // recorded for the flop.
        Assert.True(Play.PlayUntil(() => Play.Gc.currentPlayers.Any(p => p.handOnTurn > 0), 600));
        Assert.Contains(Play.Gc.currentPlayers, p => p.handOnFlop > 0);
    }

    [Fact]
    public void AnOpponentGoingAllInWithTwoPairOnTheFlopPassesTheTurnOnceAndKeepsItsCards()
    {
        Play.NewGame(2);
        GameController gc = Play.Gc;
        BettingController bc = Play.Bc;
        // Stops at a point where an opponent is first to act in betting round 1 and no bet has
        // been made.
        Assert.True(Play.PlayUntil(() => bc.bettingRound == 1 && !bc.bettingFinished && bc.currentPlayer != gc.you && bc.currentBetSize == 0, 600));
        Player ai = bc.currentPlayer;
        // The ace of suit 0 pairs with the ace on the board and the board adds a pair of nines,
        // which makes two pair. Setting the stack to the pot gives that opponent enough to go all
        // in.
        ai.cards = Play.Cards((1, 0), (5, 2));
        gc.flop = Play.Cards((1, 1), (9, 3), (9, 2));
        ai.money = bc.pot;
        List<Player> turns = bc.playerListForTurns.ToList();
        // The next player to act wraps around the turn order with the modulo, so the last seat
        // passes to the first.
        Player next = turns[(turns.IndexOf(ai) + 1) % turns.Count];

        Assert.True(Play.Until(() => ai.allIn, 3));
        Assert.Equal(Hand.TwoPair, ai.hand);
        Assert.Equal(1, ai.cards[0].number);
        // The ace still being the first card shows the forced hand was kept. currentPlayer equal
        // to the next player shows the turn moved on by exactly one seat.
        Assert.Same(next, bc.currentPlayer);
    }

    [Fact]
    public void TheBoardIsDealtAndShownAfterEachBettingRound()
    {
        Play.NewGame(2);
        GameController gc = Play.Gc;
        DealingUIController duic = Play.Duic;

        // When the flop is out, the turn must not yet be dealt, so the board grows one stage at a
        // time.
        Assert.True(Play.PlayUntil(() => gc.flop.Count == 3, 600));
        Assert.Empty(gc.turn);
        Assert.True(Play.PlayUntil(() => gc.river.Count == 1, 600));
        // Gives the river card 1.5 s to reach its spot before CardAt looks it up.
        Engine.Run(1.5f);

        Assert.Equal(3, gc.flop.Count);
        Assert.Single(gc.turn);
        ShowsCard(CardAt(duic.flopOnePos), gc.flop[0]);
        ShowsCard(CardAt(duic.flopTwoPos), gc.flop[1]);
        ShowsCard(CardAt(duic.flopThreePos), gc.flop[2]);
        ShowsCard(CardAt(duic.turnPos), gc.turn[0]);
        ShowsCard(CardAt(duic.riverPos), gc.river[0]);
        // Exactly three face-down cards must rest on the discard target once the whole board is
        // out.
        Assert.Equal(3, Object.FindObjectsOfType<CardPrefabScript>().Count(c => c.transform.position.Equals(duic.discardTarget.position) && c.cardBack.activeSelf));
    }

    [Fact]
    public void ShowdownShowsTheWinningHandAndPaysThePot()
    {
        Play.NewGame(2);
        BettingController bc = Play.Bc;
        // A winner panel with more than one player left in the hand means a showdown, not a win by
        // folds.
        Assert.True(Play.PlayUntil(() => Play.WinnerPanelOn() && bc.playersInRound.Count > 1, 600));
        DealingUIController duic = Play.Duic;

        Assert.True(Play.WinnerPanelOn());
        Assert.True(bc.playersInRound.Count > 1);
        Assert.Equal(bc.winner.playerName + " is the winner", duic.winnerIsText.text);
        Assert.Equal(duic.handDict[bc.winner.hand], duic.winningHandText.text);
        // The panel's first and fifth cards must match the winner's best five cards.
        ShowsCard(duic.card1, bc.winner.cardsinBestHand[0]);
        ShowsCard(duic.card5, bc.winner.cardsinBestHand[4]);
        Engine.Run(5);
        // 6000 is six starting stacks of 1000, so after the pot is paid no chips are lost or made.
        Assert.Equal(6000, Play.TotalMoney());
    }

    [Fact]
    public void ATieAtShowdownSplitsThePot()
    {
        Play.NewGame(2);
        GameController gc = Play.Gc;
        BettingController bc = Play.Bc;
        Assert.True(Play.PlayUntil(() => gc.river.Count == 1 && bc.playersInRound.Count > 1, 600));
        // The board 5 to 9 is a straight on its own, with at most two cards of any one suit.
        gc.flop = Play.Cards((5, 3), (6, 2), (7, 0));
        gc.turn = Play.Cards((8, 1));
        gc.river = Play.Cards((9, 3));
        for (int i = 0; i < gc.currentPlayers.Count; i++)
        {
            // Every player gets a 2 and a 3. With the suits offset by i % 4 and (i + 1) % 4, no
            // player can reach five of one suit, and without a 4 no one can make a higher
            // straight. Every best hand is therefore the board straight, and the hand must tie.
            gc.currentPlayers[i].cards = Play.Cards((2, i % 4), (3, (i + 1) % 4));
        }
        List<Player> inHand = new List<Player>(bc.playersInRound);
        Dictionary<Player, int> before = inHand.ToDictionary(p => p, p => p.money);

        Assert.True(Play.PlayUntil(Play.HandOver, 120));
        Engine.Run(1);

        Assert.StartsWith("Split pot between", Play.Duic.winnerIsText.text);
        Assert.Equal("straight", Play.Duic.winningHandText.text);
        Assert.Equal(inHand, bc.splitPotwinners);
        // Every player in the hand must have gained the same amount from the split.
        Assert.Single(inHand.Select(p => p.money - before[p]).Distinct());
    }

    [Fact]
    public void WhenEveryoneElseFoldsTheLastPlayerWinsThePot()
    {
        Play.NewGame(2);
        BettingController bc = Play.Bc;
        // Folds your hand in up to ten hands, stopping at the first hand won with only one player
        // left.
        for (int hand = 0; hand < 10 && !(Play.WinnerPanelOn() && bc.playersInRound.Count == 1); hand++)
        {
            Scene.Press("WinnerInfoPanelNewRoundButton");
            Assert.True(Play.Until(() => Play.YourTurn() || Play.HandOver(), 60));
            Scene.Press("FoldButton");
            Assert.True(Play.Until(Play.HandOver, 60));
            Engine.Run(1);
        }

        Assert.Single(bc.playersInRound);
        Assert.Same(bc.playersInRound[0], bc.winner);
        Assert.Equal(bc.winner.playerName + " is the winner", Play.Duic.winnerIsText.text);
        // A hand won by folds shows no winning-hand name.
        Assert.Equal("", Play.Duic.winningHandText.text);
        Assert.Equal(6000, Play.TotalMoney());
    }

    [Fact]
    public void AllInDealsTheBoardAndPaysEachPot()
    {
        Play.NewGame(2);
        Assert.True(Play.Until(Play.YourTurn, 30));
        Scene.Press("TurnSliderOn");
        Scene.Press("BetSliderAllInButton");
        Scene.Press("BetSliderOKButton");
        Assert.True(Play.Gc.you.allIn);

        Assert.True(Play.Until(Play.HandOver, 60));
        Engine.Run(3);
        // Going all in still makes the game deal all five board cards before the pot is paid.
        Assert.Equal(5, Play.Gc.flop.Count + Play.Gc.turn.Count + Play.Gc.river.Count);
        Assert.StartsWith("Main pot is $", Play.Buic.mainPotDetails.text);
        Assert.Equal(6000, Play.TotalMoney());
    }

    // Heads-up against a player with $30: you raise and they call all in for less.
    static Player HeadsUpAgainstAShortStackAllIn()
    {
        Play.NewGame(6);
        GameController gc = Play.Gc;
        Assert.True(Play.PlayUntil(Play.HandOver, 600));
        Player other = gc.otherPlayers[0];
        // Moves every opponent's chips to you and then gives 30 back to one of them, so the total
        // stays the same while only two players have money.
        foreach (Player p in gc.otherPlayers)
        {
            gc.you.money += p.money;
            p.money = 0;
        }
        other.money = 30;
        gc.you.money -= 30;
        // Presses whichever new-round button the finished hand showed.
        Scene.Press(Play.WinnerPanelOn() ? "WinnerInfoPanelNewRoundButton" : "AllInWinnerInfoPanelNewRoundButton");
        Assert.True(Play.Until(Play.YourTurn, 30));
        Scene.Press("RaiseButton");
        Assert.True(Play.Until(() => other.allIn && Play.YourTurn(), 10));
        return other;
    }

    [Fact]
    public void FoldingToAnAllInEndsYourTurn()
    {
        Player other = HeadsUpAgainstAShortStackAllIn();
        Scene.Press("FoldButton");
        // Folding must end your turn at once, and it must still be over after the opponent is
        // paid.
        Assert.False(Play.YourTurn());

        Assert.True(Play.Until(Play.WinnerPanelOn, 10));
        Assert.Same(other, Play.Bc.winner);
        Assert.False(Play.YourTurn());
    }

    [Fact]
    public void HeadsUpACallAllInForLessEndsTheBettingOnce()
    {
        Player other = HeadsUpAgainstAShortStackAllIn();
        GameController gc = Play.Gc;
        Scene.Press("CallButton");

        Assert.True(Play.Until(Play.HandOver, 30));
        Engine.Run(3);
        Assert.Equal(5, gc.flop.Count + gc.turn.Count + gc.river.Count);
        // Other is expected to end with 60, its own 30 plus a matching 30 from you. The line below
        // expects the 10 you bet beyond what other could cover to be returned to you.
        Assert.Equal(60, other.money);
        Assert.Equal(6000, gc.you.money + other.money);
        Assert.Equal("$10 left in pot. " + gc.you.playerName + " gets their money back.", Play.Buic.moneyBackDetails.text);
    }

    [Fact]
    public void NextHandMovesTheDealerAndTakesOutPlayersWithNoMoney()
    {
        Play.NewGame(2);
        GameController gc = Play.Gc;
        DealingUIController duic = Play.Duic;
        // Seat card positions and dealer chip spots are listed in the seat order from the start of
        // the game.
        Transform[][] seats = { duic.youPos, duic.oppOnePos, duic.oppTwoPos, duic.oppThreePos, duic.oppFourPos, duic.oppFivePos };
        Transform[] chips = { duic.youDealerChipPos, duic.oneDealerChipPos, duic.twoDealerChipPos, duic.threeDealerChipPos, duic.fourDealerChipPos, duic.fiveDealerChipPos };
        List<Player> seated = gc.currentPlayers.ToList();
        Assert.True(Play.PlayUntil(Play.HandOver, 600));
        // Picks an opponent who neither is you nor won, and moves its stack to the winner. Adding
        // it to splitPotwinners lets the test check that the list is emptied by the next hand.
        Player busted = gc.currentPlayers.First(p => p != gc.you && p != Play.Bc.winner);
        Play.Bc.winner.money += busted.money;
        busted.money = 0;
        Play.Bc.splitPotwinners.Add(busted);

        Scene.Press("WinnerInfoPanelNewRoundButton");
        Assert.True(Play.Until(() => Play.Bc.blindsPosted, 10));

        Assert.True(busted.outOfGame);
        Assert.DoesNotContain(busted, gc.currentPlayers);
        Assert.Equal(5, gc.otherPlayers.Count);
        Assert.Empty(busted.cards);
        Assert.Empty(Play.Bc.splitPotwinners);
        Assert.Equal(1, Scene.Get<PlayerController>().dealer);
        // The chip and every player's cards must sit at that player's original seat, found by the
        // player's index in seated, not by their new index in currentPlayers.
        Assert.Equal(chips[seated.IndexOf(gc.currentPlayers[1])].position, duic.dealerChip.position);
        Assert.All(gc.currentPlayers, p => Assert.Equal(seats[seated.IndexOf(p)].Select(t => t.position), p.cardGOs.Select(c => c.transform.position)));
        Assert.Empty(gc.flop);
        Assert.All(gc.currentPlayers, p => Assert.Equal(2, p.cards.Count));
        // With the dealer at index 1, the small and big blinds of 10 and 20 come from indexes 2
        // and 3.
        Assert.Equal(10, Play.Bc.betAmtDict[gc.currentPlayers[2]]);
        Assert.Equal(20, Play.Bc.betAmtDict[gc.currentPlayers[3]]);
        Assert.Equal(10, Object.FindObjectsOfType<CardPrefabScript>().Count(c => c.transform.parent == Play.Duic.cardParent));
        Assert.False(Play.Duic.WinningInfoPanel.activeSelf);
    }

    [Fact]
    public void WhenAPlayerBeforeTheDealerIsOutTheButtonMovesToTheNextPlayer()
    {
        Play.NewGame(1);
        GameController gc = Play.Gc;
        PlayerController pc = Scene.Get<PlayerController>();
        List<Player> seated = gc.currentPlayers.ToList();
        for (int hand = 0; hand < 3; hand++)
        {
            Assert.True(Play.PlayUntil(Play.HandOver, 600));
            if (hand == 2)
            {
                // Before the third new hand, seated[1] loses all its chips to seated[2].
                seated[2].money += seated[1].money;
                seated[1].money = 0;
            }
            Scene.Press(Play.WinnerPanelOn() ? "WinnerInfoPanelNewRoundButton" : "AllInWinnerInfoPanelNewRoundButton");
            Assert.True(Play.Until(() => Play.Bc.blindsPosted && !Play.HandOver(), 10));
            if (hand == 1)
            {
                Assert.Same(pc.images[pc.dealer], pc.imagesList[0]);
            }
        }
        Assert.DoesNotContain(seated[1], gc.currentPlayers);
        // With seated[1] gone, the dealer index must land on seated[3].
        Assert.Same(seated[3], gc.currentPlayers[pc.dealer]);
    }

    [Fact]
    public void GameOverShowsTheWinnerOrTheLoserScreen()
    {
        Play.NewGame(2);
        GameController gc = Play.Gc;
        Assert.True(Play.PlayUntil(Play.HandOver, 600));
        // All opponents are emptied into your stack, so the next new round should end the game
        // with you as the winner.
        foreach (Player p in gc.otherPlayers)
        {
            gc.you.money += p.money;
            p.money = 0;
        }
        Scene.Press("WinnerInfoPanelNewRoundButton");
        Engine.Run(5);
        Assert.True(Play.Buic.winnerScreen.activeSelf);
        Assert.Equal("well done", Play.Buic.gameOverText.text);
        Assert.Equal(gc.you.playerName + " is the winner!", Play.Buic.winnerText.text);

        Play.NewGame(2);
        gc = Play.Gc;
        Assert.True(Play.PlayUntil(Play.HandOver, 600));
        // Your stack goes to one opponent, so the next new round should end the game with the
        // loser screen.
        gc.otherPlayers[0].money += gc.you.money;
        gc.you.money = 0;
        Scene.Press("WinnerInfoPanelNewRoundButton");
        Engine.Run(5);
        Assert.True(Play.Buic.loserScreen.activeSelf);
        Assert.Same(gc.you.face, Play.Buic.loserFace.sprite);
        Assert.False(Play.Buic.winnerScreen.activeSelf);
    }

    [Fact]
    public void WhenYourTimerIsFullYouFold()
    {
        Play.NewGame(2);
        Assert.True(Play.Until(Play.YourTurn, 30));
        // After 29 s you are still in the hand, and after 30.5 s you have folded.
        Engine.Run(29);
        Assert.Contains(Play.Gc.you, Play.Bc.playersInRound);

        Engine.Run(1.5f);
        Assert.DoesNotContain(Play.Gc.you, Play.Bc.playersInRound);
        Assert.Equal("FOLD", Play.Bc.youFoldText.text);
        Assert.Equal("time's up!\nyou fold", Play.Buic.generalInfoText.text);
    }

    [Fact]
    public void BlindsRiseEveryFifteenMinutes()
    {
        Play.NewGame(2);
        // At 14 minutes the small blind is still 10. One more minute doubles it to 20 with a big
        // blind of 40.
        Engine.Run(14 * 60);
        Assert.Equal(10, Play.Bc.smallBlind);

        Engine.Run(60);
        Assert.Equal(20, Play.Bc.smallBlind);
        Assert.Equal(40, Play.Bc.bigBlind);
        Assert.Equal("blinds up\nnext hand", Play.Buic.generalInfoText.text);
    }

    [Fact]
    public void GameOptionsPauseAndExitToTheMenu()
    {
        Play.NewGame(2);
        OptionsController oc = Scene.Get<OptionsController>();
        GameController gc = Play.Gc;
        Assert.True(Play.Until(Play.YourTurn, 30));

        Scene.Press("InGameOptionsButton");
        Assert.Equal(oc.optionsPanelOnscreenPos.position, oc.optionsPanel.position);
        // 40 s with the options open is longer than the 30 s turn timer, yet you are still in the
        // hand. Closing the panel must leave Time.timeScale at 1.
        Engine.Run(40);
        Assert.Contains(gc.you, Play.Bc.playersInRound);
        Scene.Press("VibrationButton");
        Assert.Equal("vibration on", oc.vibrationText.text);
        Scene.Press("InGameOptionsBackButton");
        Assert.Equal(1, Time.timeScale);

        Scene.Press("InGameOptionsButton");
        Scene.Press("ExitToMenuButton");
        Assert.Equal(oc.areYouSurePanelOnscreenPos.position, oc.areYouSurePanel.position);
        Scene.Press("AreYouSureNoButton");
        Assert.Equal(oc.areYouSurePanelOffscreenPos, oc.areYouSurePanel.position);
        Scene.Press("ExitToMenuButton");
        Scene.Press("AreYouSureYesButton");
        // The old GameController is still in place after 2.4 s, and a new one exists by 2.6 s.
        Engine.Run(2.4f);
        Assert.Same(gc, Play.Gc);

        Engine.Run(0.2f);
        Assert.NotSame(gc, Play.Gc);
        Assert.Equal(1, Time.timeScale);
        // After a further 4.5 s the main menu's new game button must be at its onscreen position.
        Engine.Run(4.5f);
        MainMenuController mmc = Scene.Get<MainMenuController>();
        Assert.Equal(mmc.newGameButtonOnScreenPos.position, mmc.newGameButton.position);
    }
}
