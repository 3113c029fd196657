/*
 * Most tests load the scene only to reach the game's controllers, then call their rule methods
 * directly on cards built by hand, without playing. A card is a number from 1 to 13, where 1 is
 * the ace, and one of the four suits named below. Holding makes a new Player and lets GetBestHand
 * fill in its hand and cardsinBestHand; AndTheWinnerIsBetter then reports through
 * BettingController's winner, or through splitPot and splitPotwinners. The last test starts a real
 * game instead, overwrites the stacks, cards and pot, and runs the all-in finish to check how the
 * pot is split.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

// The rules the game rests on: ranking hands, choosing the winner, preflop odds, outs and pots.
public class RuleTests
{
    /// <summary>
    /// Suit numbers as CardData.suit holds them in these tests.
    /// </summary>
    const int Spades = 0, Hearts = 1, Diamonds = 2, Clubs = 3;

    static Player Holding(CardController cc, List<CardData> cards)
    {
        // A new GameObject joins the scene's object list until the next load, and AddComponent
        // calls no Awake, so the Player holds only what GetBestHand sets.
        Player p = new GameObject("player").AddComponent<Player>();
        cc.GetBestHand(cards, p);
        return p;
    }

    [Fact]
    public void BestHandOfFiveSixAndSevenCardsIsRanked()
    {
        Play.Load(1);
        CardController cc = Play.Cc;

        Assert.Equal(Hand.Straight, Holding(cc, Play.Cards((5, Spades), (6, Hearts), (7, Clubs), (8, Spades), (9, Diamonds))).hand);
        // The ace plays low here: A-2-3-4-5 is a straight, while A-2-3-4-9 is only a high card.
        Assert.Equal(Hand.Straight, Holding(cc, Play.Cards((1, Spades), (2, Hearts), (3, Clubs), (4, Spades), (5, Diamonds))).hand);
        Assert.Equal(Hand.HighCard, Holding(cc, Play.Cards((1, Spades), (2, Hearts), (3, Clubs), (4, Spades), (9, Diamonds))).hand);

        // Five hearts and a king of spades: the flush has to leave out the king, so every card
        // kept is a heart.
        Player flush = Holding(cc, Play.Cards((2, Hearts), (13, Spades), (7, Hearts), (9, Hearts), (11, Hearts), (4, Hearts)));
        Assert.Equal(Hand.Flush, flush.hand);
        Assert.All(flush.cardsinBestHand, c => Assert.Equal(Hearts, c.suit));

        // Three kings, two 2s, a 9 and a 5 make kings full of twos; the best five are K-K-K-2-2,
        // dropping the 9 and the 5.
        Player fullHouse = Holding(cc, Play.Cards((13, Spades), (13, Hearts), (9, Clubs), (13, Diamonds), (2, Spades), (2, Hearts), (5, Clubs)));
        Assert.Equal(Hand.FullHouse, fullHouse.hand);
        Assert.Equal(new[] { 2, 2, 13, 13, 13 }, fullHouse.cardsinBestHand.Select(c => c.number).OrderBy(n => n));

        Player royal = Holding(cc, Play.Cards((1, Clubs), (13, Clubs), (2, Hearts), (12, Clubs), (11, Clubs), (10, Clubs), (3, Spades)));
        Assert.Equal(Hand.RoyalFlush, royal.hand);

        // Three pairs, Q, J and 3, plus a king: the two highest pairs are kept with the king as
        // kicker, so both 3s drop out.
        Player twoPair = Holding(cc, Play.Cards((12, Spades), (12, Hearts), (11, Clubs), (11, Diamonds), (3, Spades), (3, Hearts), (13, Clubs)));
        Assert.Equal(Hand.TwoPair, twoPair.hand);
        Assert.Equal(new[] { 11, 11, 12, 12, 13 }, twoPair.cardsinBestHand.Select(c => c.number).OrderBy(n => n));

        Player aceHigh = Holding(cc, Play.Cards((1, Hearts), (10, Hearts), (11, Clubs), (12, Spades), (13, Diamonds), (9, Spades), (2, Clubs)));
        // The ace also plays high: with 10-J-Q-K it completes a straight, so the 9 and the 2 are
        // left out.
        Assert.Equal(new[] { 1, 10, 11, 12, 13 }, aceHigh.cardsinBestHand.Select(c => c.number).OrderBy(n => n));
    }

    [Fact]
    public void WinnerIsTheBestHandAndATieSplitsThePot()
    {
        Play.Load(1);
        CardController cc = Play.Cc;
        BettingController bc = Play.Bc;
        List<CardData> board = Play.Cards((2, Clubs), (7, Diamonds), (9, Spades), (11, Hearts), (4, Clubs));

        // Same board for both; the kings are listed first so the win cannot come from being first
        // in the list.
        Player aces = Holding(cc, Play.Cards((1, Spades), (1, Diamonds)).Concat(board).ToList());
        Player kings = Holding(cc, Play.Cards((13, Spades), (13, Diamonds)).Concat(board).ToList());
        // A separate all-clubs board gives this player five clubs: 2, 5, 7, 8 and J.
        Player flush = Holding(cc, Play.Cards((5, Clubs), (8, Clubs)).Concat(Play.Cards((2, Clubs), (7, Clubs), (9, Spades), (11, Clubs), (4, Hearts))).ToList());
        cc.AndTheWinnerIsBetter(new List<Player> { kings, aces });
        Assert.False(cc.splitPot);
        Assert.Same(aces, bc.winner);

        Assert.Equal(Hand.Flush, flush.hand);
        cc.AndTheWinnerIsBetter(new List<Player> { flush, kings });
        Assert.Same(flush, bc.winner);

        List<CardData> straightBoard = Play.Cards((5, Clubs), (6, Diamonds), (7, Spades), (8, Hearts), (9, Clubs));
        // Both hands play the board's 5-to-9 straight, since neither 2 nor 3 improves it, so the
        // pot is split.
        Player first = Holding(cc, Play.Cards((2, Spades), (3, Diamonds)).Concat(straightBoard).ToList());
        Player second = Holding(cc, Play.Cards((2, Hearts), (3, Clubs)).Concat(straightBoard).ToList());
        cc.AndTheWinnerIsBetter(new List<Player> { first, second });
        Assert.True(cc.splitPot);
        Assert.Equal(new[] { first, second }, bc.splitPotwinners);

        List<CardData> broadway = Play.Cards((10, Clubs), (11, Diamonds), (12, Spades), (13, Hearts), (2, Clubs));
        Player aceHigh = Holding(cc, Play.Cards((1, Spades), (3, Diamonds)).Concat(broadway).ToList());
        Player kingHigh = Holding(cc, Play.Cards((9, Spades), (4, Diamonds)).Concat(broadway).ToList());
        // On 10-J-Q-K the ace makes an ace-high straight and the 9 a king-high one, so the ace
        // wins outright.
        cc.AndTheWinnerIsBetter(new List<Player> { aceHigh, kingHigh });
        Assert.False(cc.splitPot);
        Assert.Same(aceHigh, bc.winner);

        Player otherAce = Holding(cc, Play.Cards((1, Hearts), (4, Spades)).Concat(broadway).ToList());
        // The list still holds first and second from the split above, so it is emptied before the
        // next split is checked.
        bc.splitPotwinners.Clear();
        cc.AndTheWinnerIsBetter(new List<Player> { aceHigh, kingHigh, otherAce });
        Assert.True(cc.splitPot);
        // The two ace-high straights tie and kingHigh is left out; the winners come in the order
        // they were passed.
        Assert.Equal(new[] { aceHigh, otherAce }, bc.splitPotwinners);
    }

    [Fact]
    public void PreflopOddsForPairsSuitedAndOffsuitHands()
    {
        Play.Load(1);
        OddsDict od = Scene.Get<OddsDict>();

        // Whole percentages: pocket aces, ace-king suited, ace-king offsuit given king first, and
        // seven-two offsuit.
        Assert.Equal(85, od.PreflopOdds(Play.Cards((1, Spades), (1, Hearts))));
        Assert.Equal(68, od.PreflopOdds(Play.Cards((1, Hearts), (13, Hearts))));
        Assert.Equal(66, od.PreflopOdds(Play.Cards((13, Spades), (1, Clubs))));
        Assert.Equal(37, od.PreflopOdds(Play.Cards((2, Spades), (7, Clubs))));
    }

    [Fact]
    public void OutsForAFlushDrawAndAnOpenEndedStraightDraw()
    {
        Play.Load(1);
        OutCalculator oc = Scene.Get<OutCalculator>();
        CardController cc = Play.Cc;
        Player p = new GameObject("player").AddComponent<Player>();
        // CalculateOuts takes no arguments, so the player and the board are set on the controllers
        // before each call.
        Play.Bc.currentPlayer = p;

        p.cards = Play.Cards((1, Hearts), (7, Hearts));
        Play.Gc.flop = Play.Cards((13, Hearts), (2, Hearts), (9, Spades));
        cc.GetBestHand(p.cards.Concat(Play.Gc.flop).ToList(), p);
        // Four hearts are seen after the flop, leaving 13 - 4 = 9 hearts to complete the flush.
        Assert.Equal(9, oc.CalculateOuts());
        Assert.Equal(Outs.flushDraw, p.currentOuts);

        p.cards = Play.Cards((8, Spades), (9, Diamonds));
        Play.Gc.flop = Play.Cards((10, Hearts), (11, Clubs), (2, Spades));
        cc.GetBestHand(p.cards.Concat(Play.Gc.flop).ToList(), p);
        // 8-9-10-J is open at both ends: any 7 or queen makes the straight, 4 + 4 = 8 outs.
        Assert.Equal(8, oc.CalculateOuts());
        Assert.Equal(Outs.openEndedStraightDraw, p.currentOuts);

        p.cards = Play.Cards((5, Spades), (13, Diamonds));
        Play.Gc.flop = Play.Cards((6, Hearts), (8, Clubs), (2, Spades));
        Play.Gc.turn = Play.Cards((9, Diamonds));
        cc.GetBestHand(p.cards.Concat(Play.Gc.flop).Concat(Play.Gc.turn).ToList(), p);
        // 5-6-8-9 needs a 7 in the gap, and there are 4 of them.
        Assert.Equal(4, oc.CalculateOuts());
        Assert.Equal(Outs.insideStraightDraw, p.currentOuts);
    }

    [Fact]
    public void AllInPaysTheMainPotAndASidePot()
    {
        Play.NewGame(1);
        // Waits until your turn in a real hand, so the players and controllers are in play before
        // their values are overwritten.
        Assert.True(Play.Until(Play.YourTurn, 60));
        GameController gc = Play.Gc;
        BettingController bc = Play.Bc;
        // Stacks at the start of the hand and what each has left: the first two are all in for 300
        // and 600, and the third put in 600 of its 1000.
        Player shortStack = gc.currentPlayers[0], middle = gc.currentPlayers[1], big = gc.currentPlayers[2];
        (Player p, int start, int left)[] stacks = { (shortStack, 300, 0), (middle, 600, 0), (big, 1000, 400) };
        foreach (var s in stacks)
        {
            s.p.moneyAtStartOfHand = s.start;
            s.p.money = s.left;
            s.p.allIn = true;
        }
        foreach (Player p in gc.currentPlayers.Skip(3))
        {
            p.allIn = false;
            p.moneyAtStartOfHand = p.money;
        }
        // The fourth player is made to have put in 400, so the contributions are 300 + 600 + 600 +
        // 400 = 1900, the pot set below.
        gc.currentPlayers[3].moneyAtStartOfHand += 400;
        gc.flop = Play.Cards((2, Clubs), (7, Diamonds), (9, Spades));
        gc.turn = Play.Cards((11, Hearts));
        gc.river = Play.Cards((4, Clubs));
        List<List<CardData>> holes = new List<List<CardData>> { Play.Cards((1, Spades), (1, Diamonds)), Play.Cards((13, Spades), (13, Diamonds)),
            Play.Cards((12, Spades), (3, Diamonds)), Play.Cards((5, Hearts), (6, Hearts)), Play.Cards((8, Clubs), (10, Diamonds)), Play.Cards((3, Hearts), (6, Spades)) };
        for (int i = 0; i < 6; i++)
        {
            gc.currentPlayers[i].cards = holes[i];
        }
        foreach (Player p in gc.currentPlayers)
        {
            bc.betAmtDict[p] = 0;
        }
        bc.playersInRound.Clear();
        bc.pot = 1900;
        bc.bettingRound = 4;

        bc.StartCoroutine(bc.AllInFinishRoundBetter());
        // The main pot takes 300 from each of the four who put money in: 4 × 300 = 1200; side pot
        // 1 takes up to 300 more from each of the other three, 300 + 300 + 100 = 700. The short
        // stack's aces win the main pot and the kings win the side pot, which leaves the big stack
        // its 400.
        Engine.Run(10);

        Assert.Equal(1200, shortStack.money);
        Assert.Equal(700, middle.money);
        Assert.Equal(400, big.money);
        // Both pot texts are checked exactly as the game writes them, with the comma in "$1,200"
        // and the space in "$ 700".
        Assert.StartsWith("Main pot is $1,200", Play.Buic.mainPotDetails.text);
        Assert.StartsWith("Side pot 1 of $ 700", Play.Buic.sidePot1Details.text);
    }
}
