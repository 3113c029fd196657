/*
 * Classifies the current player's drawing hand on the flop or turn into one draw category and
 * returns the number of outs that category is worth. CalculateOuts reads the board from gc, the
 * hole cards and made hand from bc.currentPlayer, and the outs table filled in Awake, so Awake
 * must run before any calculation. It tests a fixed sequence of draw shapes, with combined
 * straight-and-flush draws first. The first shape that matches is written to the player's
 * currentOuts and its count is returned. Rank lists count aces as 14, and each straight search
 * repeats with aces as 1 so that both ends of the rank range are covered.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using System;
/// <summary>
/// Draw categories that CalculateOuts can assign; the out count for each one is stored in
/// noOfOutsDict, not in the enum values.
/// </summary>
public enum Outs
{
    /// <summary>
    /// CalculateOuts never stores this value; the table maps it to 0 outs.
    /// </summary>
    na,
    pocketPairToSet,
    noPairToPair,
    oneOvercard,
    insideStraightDraw,
    twoOvercardsToOverpair,
    onePairToTwoPairOrSet,
    insideStraightTwoOvercards,
    flushDraw,
    twoPairToFullHouse,
    openEndedStraightDraw,
    setToFullHouseFourOfAKind,
    insideStraightAndFlushDraw,
    openStraightAndFlushDraw
}
public class OutCalculator : MonoBehaviour
{
    /// <summary>
    /// Outs per category, filled in Awake. CalculateOuts reads it with the indexer, so every
    /// category a branch assigns needs an entry here.
    /// </summary>
    public Dictionary<Outs, int> noOfOutsDict = new Dictionary<Outs, int>();
    /// <summary>
    /// Source of currentPlayer, whose cards and made hand are read and whose currentOuts is
    /// written.
    /// </summary>
    public BettingController bc;
    /// <summary>
    /// Supplies the flop and turn card lists; their counts decide which street is evaluated.
    /// </summary>
    public GameController gc;
    /// <summary>
    /// Used only by OutsCalcTest.
    /// </summary>
    public CardController cc;
    private void Awake()
    {
        noOfOutsDict.Add(Outs.openStraightAndFlushDraw, 15);
        noOfOutsDict.Add(Outs.insideStraightAndFlushDraw, 12);
        noOfOutsDict.Add(Outs.insideStraightTwoOvercards, 10);
        noOfOutsDict.Add(Outs.flushDraw, 9);
        noOfOutsDict.Add(Outs.openEndedStraightDraw, 8);
        noOfOutsDict.Add(Outs.setToFullHouseFourOfAKind, 7);
        noOfOutsDict.Add(Outs.twoOvercardsToOverpair, 6);
        noOfOutsDict.Add(Outs.noPairToPair, 6);
        noOfOutsDict.Add(Outs.onePairToTwoPairOrSet, 5);
        noOfOutsDict.Add(Outs.twoPairToFullHouse, 4);
        noOfOutsDict.Add(Outs.insideStraightDraw, 4);
        noOfOutsDict.Add(Outs.oneOvercard, 3);
        noOfOutsDict.Add(Outs.pocketPairToSet, 2);
        noOfOutsDict.Add(Outs.na, 0);

    }
    /// <summary>
    /// Precondition: the flop holds three cards, and the turn holds either none or one. On any
    /// other street the board stays empty, and the later lookups on boardNumbers and on the trimmed
    /// rank lists go out of range.
    /// </summary>
    public int CalculateOuts()
    {
        // True on the turn, where six cards are known and two must be dropped to leave four; false
        // on the flop, where five cards need only one dropped.
        bool turnNotRiver = false;
        List<CardData> playerCards = bc.currentPlayer.cards;
        Outs bestOut = Outs.na;
        List<int> boardNumbers = new List<int>( );
        List<int> playerHand = new List<int>();
        // On the flop, board becomes the gc.flop list itself rather than a copy; it is only read
        // afterwards.
        List<CardData> board = new List<CardData>();
        if (gc.flop.Count==3 && gc.turn.Count == 0)
        {
            board = gc.flop;
            turnNotRiver = false;
        }
        // The turn case builds a fresh four-card board from the three flop cards plus the turn
        // card.
        if (gc.turn.Count == 1)
        {
            board.Add(gc.flop[0]);
            board.Add(gc.flop[1]);
            board.Add(gc.flop[2]);
            board.Add(gc.turn[0]);
            turnNotRiver = true;
        }
        // Aces stored as 1 are raised to 14 so they rank highest. After sorting ascending, the
        // last element of boardNumbers is the top board rank used by every overcard test.
        foreach (var item in board)
        {
            int temp = item.number;
            if (temp==1)
            {
                temp = 14;
            }
            boardNumbers.Add(temp);
        }
        boardNumbers.Sort();
        // Board plus both hole cards, five cards on the flop or six on the turn; only the suits
        // are read from it.
        List<CardData> sevencards = new List<CardData>(board);
        sevencards.Add(bc.currentPlayer.cards[0]);
        sevencards.Add(bc.currentPlayer.cards[1]);
        playerHand.Add(playerCards[0].number);
        playerHand.Add(playerCards[1].number);
        // Hole ranks get the same ace-high mapping so they compare directly with boardNumbers.
        for (int j = 0; j < playerHand.Count; j++)
        {
            if (playerHand[j] == 1)
            {
                playerHand[j] = 14;
            }
        }
        // Combined ranks, sorted; for example, board 5,6,7 with hole 8 and K gives 5,6,7,8,13.
        List<int> numbers = new List<int>(boardNumbers);
        numbers.Add(playerHand[0]);
        numbers.Add(playerHand[1]);
        numbers.Sort();
        bool completeStraight = false;
        // Pass 0 treats aces as 14. Pass 1 rewrites them as 1 in place and re-sorts, so A-2-3-4
        // becomes a run. The rewrite changes numbers itself, which is why it happens only after
        // pass 0 has checked the ace-high order.
        for (int k = 0; k < 2; k++)
        {
            if (k == 1)
            {
                for (int j = 0; j < numbers.Count; j++)
                {
                    if (numbers[j]==14)
                    {
                        numbers[j] = 1;
                    }
                }
                numbers.Sort();
            }
            // Flop: drop each card in turn and test whether the four that remain are consecutive.
            // With 5,6,7,8,13, dropping 13 leaves 5,6,7,8, so a run is found. Only one card can be
            // dropped, so a pair plus an unrelated card hides the run.
            if (!turnNotRiver)
            {
                for (int i = 0; i < numbers.Count; i++)
                {
                    List<int> newnumbers = new List<int>(numbers);
                    newnumbers.RemoveAt(i);
                    if (newnumbers[0] + 1 == newnumbers[1] && newnumbers[1] + 1 == newnumbers[2] && newnumbers[2] + 1 == newnumbers[3])
                    {
                        completeStraight = true;
                    }
                }
            }
            // Turn: drop every pair of positions and test the four ranks left, so a run is still
            // found alongside a pair or alongside two unrelated cards.
            if (turnNotRiver)
            {
                for (int i = 0; i < numbers.Count; i++)
                {
                    List<int> newnumbers = new List<int>(numbers);
                    newnumbers.RemoveAt(i);
                    for (int j = 0; j < newnumbers.Count; j++)
                    {
                        List<int> newnewnumbers = new List<int>(newnumbers);
                        newnewnumbers.RemoveAt(j);
                        if (newnewnumbers[0] + 1 == newnewnumbers[1] && newnewnumbers[1] + 1 == newnewnumbers[2] && newnewnumbers[2] + 1 == newnewnumbers[3])
                        {
                            completeStraight = true;
                        }
                    }
                }
            }
        }
        // A four-rank run counts here only if exactly four of the known cards share one suit, with
        // suits compared as the integers 0 to 3; five of one suit does not meet the equality test.
        if (completeStraight)
        {
            int suitCount = 0;
            for (int i = 0; i < 4; i++)
            {
                suitCount = 0;
                foreach (CardData j in sevencards)
                {
                    if (j.suit == i)
                    {
                        suitCount++;
                    }
                }
                if (suitCount == 4)
                {
                    bestOut = Outs.openStraightAndFlushDraw;
                    int outsout= noOfOutsDict[bestOut];
                    bc.currentPlayer.currentOuts = bestOut;
                    return outsout;
                }
            }
        }
        // The same search using gapped shapes: four ranks spanning five values with one missing,
        // as gaps 1-1-2, 2-1-1 or 1-2-1, or the one-ended runs A-2-3-4 and J-Q-K-A.
        bool completeInsideStraight = false;
        List<int> insidenumbers = new List<int>(boardNumbers);
        insidenumbers.Add(playerHand[0]);
        insidenumbers.Add(playerHand[1]);
        insidenumbers.Sort();
        for (int k = 0; k < 2; k++)
        {
            if (k==1)
            {
                for (int i = 0; i < insidenumbers.Count; i++)
                {
                    if (insidenumbers[i] == 14)
                    {
                        insidenumbers[i] = 1;
                    }
                }
                insidenumbers.Sort();
            }
            if (!turnNotRiver)
            {
                for (int i = 0; i < insidenumbers.Count; i++)
                {
                    List<int> newnumbers = new List<int>(insidenumbers);
                    newnumbers.RemoveAt(i);
                    // Flop example: board 2,3,5 with hole 6 and K gives 2,3,5,6,13. Dropping 13
                    // leaves gaps 1,2,1, and both 6 and 13 exceed the board's top rank of 5, so
                    // the flag is set. The overcard test is part of this flag, so the flush check
                    // below only combines with shapes where both hole cards beat the board.
                    if (newnumbers[0] + 1 == newnumbers[1] && newnumbers[1] + 1 == newnumbers[2] && newnumbers[2] + 2 == newnumbers[3] || newnumbers[0] + 2 == newnumbers[1] && newnumbers[1] + 1 == newnumbers[2] && newnumbers[2] + 1 == newnumbers[3] || newnumbers[0] + 1 == newnumbers[1] && newnumbers[2] + 1 == newnumbers[3] && newnumbers[1] + 2 == newnumbers[2] || newnumbers[0]==1 && newnumbers[1]==2 && newnumbers[2]== 3 && newnumbers[3]==4 || newnumbers[0] == 11 && newnumbers[1] == 12 && newnumbers[2] == 13 && newnumbers[3] == 14)
                    { if (playerHand[0] > boardNumbers[boardNumbers.Count - 1] && playerHand[1] > boardNumbers[boardNumbers.Count - 1]) {  completeInsideStraight = true; } }
                }
            }
            if (turnNotRiver)
            {
                for (int i = 0; i < insidenumbers.Count; i++)
                {
                    List<int> newnumbers = new List<int>(insidenumbers);
                    newnumbers.RemoveAt(i);
                    for (int j = 0; j < newnumbers.Count; j++)
                    {
                        List<int> newnewnumbers = new List<int>(newnumbers);
                        newnewnumbers.RemoveAt(j);
                        // Turn version: two positions are dropped, as in the open-ended turn
                        // search, and both hole cards must still beat the top board rank.
                        if ((newnewnumbers[0] + 1 == newnewnumbers[1] && newnewnumbers[1] + 1 == newnewnumbers[2] && newnewnumbers[2] + 2 == newnewnumbers[3] || newnewnumbers[0] + 2 == newnewnumbers[1] && newnewnumbers[1] + 1 == newnewnumbers[2] && newnewnumbers[2] + 1 == newnewnumbers[3] || newnewnumbers[0] + 1 == newnewnumbers[1] && newnewnumbers[2] + 1 == newnewnumbers[3] && newnewnumbers[1] + 2 == newnewnumbers[2] || newnumbers[0] == 1 && newnumbers[1] == 2 && newnumbers[2] == 3 && newnumbers[3] == 4 || newnumbers[0] == 11 && newnumbers[1] == 12 && newnumbers[2] == 13 && newnumbers[3] == 14) && playerHand[0] > boardNumbers[boardNumbers.Count - 1] && playerHand[1] > boardNumbers[boardNumbers.Count - 1])
                        { completeInsideStraight = true; }
                    }
                }
            }
           
        }
        // Reports the combined inside draw only when exactly four cards share one suit; otherwise
        // control falls through to the next test.
        if (completeInsideStraight)
        {
            int suitCount = 0;
            for (int i = 0; i < 4; i++)
            {
                suitCount = 0;
                foreach (CardData j in sevencards)
                {
                    if (j.suit == i)
                    {
                        suitCount++;
                    }
                }
                if (suitCount == 4)
                {
                    bestOut = Outs.insideStraightAndFlushDraw;
                    int outsout = noOfOutsDict[bestOut];
                    bc.currentPlayer.currentOuts = bestOut;
                    return outsout;
                }
            }
        }
        // Repeats the previous test for an inside shape with two overcards. Reaching this point
        // means no suit had four cards, so a match here is reported as the draw without a flush.
        List<int> numbersInsideTwoO = new List<int>(boardNumbers);
        numbersInsideTwoO.Add(playerHand[0]);
        numbersInsideTwoO.Add(playerHand[1]);
        numbersInsideTwoO.Sort();
        for (int k = 0; k < 2; k++)
        {
            if (k == 1)
            {
                for (int j = 0; j < numbersInsideTwoO.Count; j++)
                {
                    if (numbersInsideTwoO[j] == 14)
                    {
                        numbersInsideTwoO[j] = 1;
                    }
                }
                numbersInsideTwoO.Sort();
            }
            if (!turnNotRiver)
            {
                for (int i = 0; i < numbersInsideTwoO.Count; i++)
                {
                    List<int> newnumbers = new List<int>(numbersInsideTwoO);
                    newnumbers.RemoveAt(i);
                    if (newnumbers[0] + 1 == newnumbers[1] && newnumbers[1] + 1 == newnumbers[2] && newnumbers[2] + 2 == newnumbers[3] || newnumbers[0] + 2 == newnumbers[1] && newnumbers[1] + 1 == newnumbers[2] && newnumbers[2] + 1 == newnumbers[3] || newnumbers[0] + 1 == newnumbers[1] && newnumbers[2] + 1 == newnumbers[3] && newnumbers[1] + 2 == newnumbers[2] || newnumbers[0] == 1 && newnumbers[1] == 2 && newnumbers[2] == 3 && newnumbers[3] == 4 || newnumbers[0] == 11 && newnumbers[1] == 12 && newnumbers[2] == 13 && newnumbers[3] == 14)
                    { if (playerHand[0] > boardNumbers[boardNumbers.Count - 1] && playerHand[1] > boardNumbers[boardNumbers.Count - 1]) { bestOut = Outs.insideStraightTwoOvercards; int outsout = noOfOutsDict[bestOut]; bc.currentPlayer.currentOuts = bestOut; return outsout; } }
                }
            }
            if (turnNotRiver)
            {
                for (int i = 0; i < numbersInsideTwoO.Count; i++)
                {
                    List<int> newnumbers = new List<int>(numbersInsideTwoO);
                    newnumbers.RemoveAt(i);
                    for (int j = 0; j < newnumbers.Count; j++)
                    {
                        List<int> newnewnumbers = new List<int>(newnumbers);
                        newnewnumbers.RemoveAt(j);
                        if ((newnewnumbers[0] + 1 == newnewnumbers[1] && newnewnumbers[1] + 1 == newnewnumbers[2] && newnewnumbers[2] + 2 == newnewnumbers[3] || newnewnumbers[0] + 2 == newnewnumbers[1] && newnewnumbers[1] + 1 == newnewnumbers[2] && newnewnumbers[2] + 1 == newnewnumbers[3] || newnewnumbers[0] + 1 == newnewnumbers[1] && newnewnumbers[2] + 1 == newnewnumbers[3] && newnewnumbers[1] + 2 == newnewnumbers[2] || newnumbers[0] == 1 && newnumbers[1] == 2 && newnumbers[2] == 3 && newnumbers[3] == 4 || newnumbers[0] == 11 && newnumbers[1] == 12 && newnumbers[2] == 13 && newnumbers[3] == 14) && playerHand[0] > boardNumbers[boardNumbers.Count - 1] && playerHand[1] > boardNumbers[boardNumbers.Count - 1])
                        { bestOut = Outs.insideStraightTwoOvercards;
                            int outsout = noOfOutsDict[bestOut];
                            bc.currentPlayer.currentOuts = bestOut;
                            return outsout; }
                    }
                }
            }
        }
        // Plain four-card flush. A four-flush alongside a run, or alongside an inside shape with
        // two overcards, has already returned above.
        int sameSuitCount = 0;
        for (int i = 0; i < 4; i++)
        {
            sameSuitCount = 0;
            foreach (CardData j in sevencards)
            {
                if (j.suit == i)
                {
                    sameSuitCount++;
                }
            }
            if(sameSuitCount == 4)
            {
                bestOut =Outs.flushDraw;              
                int outsout = noOfOutsDict[bestOut];
                bc.currentPlayer.currentOuts = bestOut;
                return outsout;
            }
        }
        // The same consecutive-run search as the first block, now returning the open-ended draw
        // without needing a flush.
        List<int> numbers2 = new List<int>(boardNumbers);
        numbers2.Add(playerHand[0]);
        numbers2.Add(playerHand[1]);
        numbers2.Sort();
        for (int k = 0; k < 2; k++)
        {
            if (k==1)
            {
                for (int i = 0; i < numbers2.Count; i++)
                {
                    if (numbers2[i]==14)
                    {
                        numbers2[i] = 1;
                    }
                }
                numbers2.Sort();
            }
            if (!turnNotRiver)
            {
                for (int i = 0; i < numbers2.Count; i++)
                {
                    List<int> newnumbers = new List<int>(numbers2);
                    newnumbers.RemoveAt(i);
                    if (newnumbers[0] + 1 == newnumbers[1] && newnumbers[1] + 1 == newnumbers[2] && newnumbers[2] + 1 == newnumbers[3])
                    {
                        bestOut = Outs.openEndedStraightDraw;
                        int outsout = noOfOutsDict[bestOut];
                        bc.currentPlayer.currentOuts = bestOut;
                        return outsout;
                    }
                }
            }
            if (turnNotRiver)
            {
                for (int i = 0; i < numbers2.Count; i++)
                {
                    List<int> newnumbers = new List<int>(numbers2);
                    newnumbers.RemoveAt(i);
                    for (int j = 0; j < newnumbers.Count; j++)
                    {
                        List<int> newnewnumbers = new List<int>(newnumbers);
                        newnewnumbers.RemoveAt(j);
                        if (newnewnumbers[0] + 1 == newnewnumbers[1] && newnewnumbers[1] + 1 == newnewnumbers[2] && newnewnumbers[2] + 1 == newnewnumbers[3])
                        {
                            bestOut = Outs.openEndedStraightDraw;
                            int outsout = noOfOutsDict[bestOut];
                            bc.currentPlayer.currentOuts = bestOut;
                            return outsout;
                        }
                    }
                }
            }
        }
        // hand is set outside this class; a pocket pair that is part of three of a kind counts as
        // a set.
        if (bc.currentPlayer.hand == Hand.ThreeOfAKind)
        {
            if (playerHand[1] == playerHand[0])
            {
                bestOut = Outs.setToFullHouseFourOfAKind;
                int outsout = noOfOutsDict[bestOut];
                bc.currentPlayer.currentOuts = bestOut;
                return outsout;
            }
        }
        // High card with both hole cards above every board rank.
        if (bc.currentPlayer.hand == Hand.HighCard)
        {
            if (playerHand[1] > boardNumbers[boardNumbers.Count - 1] && playerHand[0] > boardNumbers[boardNumbers.Count - 1])
            {
                bestOut = Outs.twoOvercardsToOverpair;
                int outsout = noOfOutsDict[bestOut];
                bc.currentPlayer.currentOuts = bestOut;
                return outsout;
            }
        }
        // High card with the top board rank above both hole cards. A split, with one hole card
        // above and one below, matches neither test and can still reach the inside-draw and
        // oneOvercard tests below.
        if (bc.currentPlayer.hand == Hand.HighCard)
        {
            if (boardNumbers[boardNumbers.Count - 1] > playerHand[1] && boardNumbers[boardNumbers.Count - 1] > playerHand[0])
            {
                bestOut = Outs.noPairToPair;
                int outsout = noOfOutsDict[bestOut];
                bc.currentPlayer.currentOuts = bestOut;
                return outsout;
            }
        }
        // Exactly one hole card's rank appears on the board; for example, hole K,7 on board K,9,2
        // matches.
        if (bc.currentPlayer.hand == Hand.Pair)
        {
            if (boardNumbers.Contains(playerHand[0]) && !boardNumbers.Contains(playerHand[1]) || boardNumbers.Contains(playerHand[1]) && !boardNumbers.Contains(playerHand[0]))
            {
                bestOut = Outs.onePairToTwoPairOrSet;
                int outsout = noOfOutsDict[bestOut];
                bc.currentPlayer.currentOuts = bestOut;
                return outsout;
            }
        }
        // The gapped shapes again, this time without the overcard requirement, so any four-card
        // shape with one gap qualifies.
        List<int> numbers3 = new List<int>(boardNumbers);
        numbers3.Add(playerHand[0]);
        numbers3.Add(playerHand[1]);
        numbers3.Sort();
        for (int k = 0; k < 2; k++)
        {
            if (k == 1)
            {
                for (int i = 0; i < numbers3.Count; i++)
                {
                    if (numbers3[i] == 14)
                    {
                        numbers3[i] = 1;
                    }
                }
                numbers3.Sort();
            }
            if (!turnNotRiver)
            {
                for (int i = 0; i < numbers3.Count; i++)
                {
                    List<int> newnumbers = new List<int>(numbers3);
                    newnumbers.RemoveAt(i);
                    if (newnumbers[0] + 1 == newnumbers[1] && newnumbers[1] + 1 == newnumbers[2] && newnumbers[2] + 2 == newnumbers[3] || newnumbers[0] + 2 == newnumbers[1] && newnumbers[1] + 1 == newnumbers[2] && newnumbers[2] + 1 == newnumbers[3] || newnumbers[0] + 1 == newnumbers[1] && newnumbers[2] + 1 == newnumbers[3] && newnumbers[1] + 2 == newnumbers[2] || newnumbers[0]==1 && newnumbers[1]==2 && newnumbers[2]==3 && newnumbers[3]==4 || newnumbers[0]==11 && newnumbers[1]==12 && newnumbers[2]==13 && newnumbers[3]==14)
                    {
                        bestOut = Outs.insideStraightDraw;
                        int outsout = noOfOutsDict[bestOut];
                        bc.currentPlayer.currentOuts = bestOut;
                        return outsout;
                    }
                }
            }
            if (turnNotRiver)
            {
                for (int i = 0; i < numbers3.Count; i++)
                {
                    List<int> newnumbers = new List<int>(numbers3);
                    newnumbers.RemoveAt(i);
                    for (int j = 0; j < newnumbers.Count; j++)
                    {
                        List<int> newnewnumbers = new List<int>(newnumbers);
                        newnewnumbers.RemoveAt(j);
                        if (newnewnumbers[0] + 1 == newnewnumbers[1] && newnewnumbers[1] + 1 == newnewnumbers[2] && newnewnumbers[2] + 2 == newnewnumbers[3] || newnewnumbers[0] + 2 == newnewnumbers[1] && newnewnumbers[1] + 1 == newnewnumbers[2] && newnewnumbers[2] + 1 == newnewnumbers[3] || newnewnumbers[0] + 1 == newnewnumbers[1] && newnewnumbers[2] + 1 == newnewnumbers[3] && newnewnumbers[1] + 2 == newnewnumbers[2] || newnumbers[0] == 1 && newnumbers[1] == 2 && newnumbers[2] == 3 && newnumbers[3] == 4 || newnumbers[0] == 11 && newnumbers[1] == 12 && newnumbers[2] == 13 && newnumbers[3] == 14)
                        {
                            bestOut = Outs.insideStraightDraw;
                            int outsout = noOfOutsDict[bestOut];
                            bc.currentPlayer.currentOuts = bestOut;
                            return outsout;
                        }
                    }
                }
            }
        }
        // Exactly one hole card is strictly above the top board rank and the other strictly below
        // it; a hole card equal to the top rank fails both sides.
        if (playerHand[0] > boardNumbers[boardNumbers.Count - 1] && playerHand[1] < boardNumbers[boardNumbers.Count - 1] || playerHand[1] > boardNumbers[boardNumbers.Count - 1] && playerHand[0] < boardNumbers[boardNumbers.Count - 1])
        {
            bestOut = Outs.oneOvercard;
            int outsout = noOfOutsDict[bestOut];
            bc.currentPlayer.currentOuts = bestOut;
            return outsout;
        }
        // Pocket pair whose rank is not on the board, reached only if no earlier shape matched.
        if (playerHand[0] == playerHand[1] && !boardNumbers.Contains(playerHand[0]) )
        {
            bestOut = Outs.pocketPairToSet;
            int outsout = noOfOutsDict[bestOut];
            bc.currentPlayer.currentOuts = bestOut;
            return outsout;
        }
        // Returns a literal 4, equal to the table's twoPairToFullHouse entry, instead of reading
        // the table.
        if (bc.currentPlayer.hand == Hand.TwoPair)
        {
            bestOut = Outs.twoPairToFullHouse;
            bc.currentPlayer.currentOuts = bestOut;
            return 4;
        }
        // No category matched; currentOuts keeps whatever value it held before this call.
        return 0;
    }
    /// <summary>
    /// Runs cc.Test first and then the calculation. The returned count is discarded, but
    /// currentOuts is still updated on a match.
    /// </summary>
    public void OutsCalcTest()
    {
        cc.Test();
        CalculateOuts();
    }
    }
