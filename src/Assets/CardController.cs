/*
 * Deals and ranks poker hands for a round in which each player has two cards and the board gets
 * flop, turn and river cards, then decides who wins the pot or whether it is split. SetUpCards
 * fills and shuffles allCards, and DealHand and AddCard then take cards from its front.
 * GetBestHand is run per player by TestBetter or Test. It tries the fixed five-card index
 * combinations that Awake loads, ranks each with CheckHandAndFlop, and writes the chosen five
 * cards and their Hand onto the Player. AndTheWinnerIsBetter later reads those fields, so that
 * evaluation must come first. Ties go to CompareListOfSameHands (within one player) or to the tie
 * branches of AndTheWinnerIsBetter (between players), which set the shared splitPot flag and
 * splitPotWinners. Aces are stored as 1 and, while comparing, rewritten to 14 on the shared
 * CardData objects themselves before restore loops turn them back to 1.
 */
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
/// <summary>
/// Ranks from weakest to strongest after na. GetBestHand and AndTheWinnerIsBetter sort these as
/// ints or enum values and take the last entry as the best, so a new member must be placed in rank
/// order. na, value 0, is the value GetBestHand starts from before a hand is ranked.
/// </summary>
public enum Hand
{
    na,
    HighCard,
    Pair,
    TwoPair,
    ThreeOfAKind,
    Straight,
    Flush,
    FullHouse,
    FourOfAKind,
    StraightFlush,
    RoyalFlush
}

public class CardController : MonoBehaviour
{
    /// <summary>
    /// Collaborators as used here. gc supplies the player lists and the flop, turn and river lists.
    /// bc receives the single winner or the split winners and reports whether someone is all in.
    /// buic has its countdown flag cleared, and duic shows the winner panels.
    /// </summary>
    public GameController gc;
    public BettingController bc;
    public BettingUIController buic;
    public DealingUIController duic;

    /// <summary>
    /// The deck, with its front at index 0. AddCard takes allCards[0], so after SetUpCards shuffles
    /// it, the front card is the next one dealt.
    /// </summary>
    public List<CardData> allCards;
    /// <summary>
    /// The hand shown as the result. AndTheWinnerIsBetter resets it to a new empty list, and
    /// FindWinnerTestButton then sets it to the first hand that method returns.
    /// </summary>
    public List<CardData> winningHand = new List<CardData>();
    /// <summary>
    /// Players tied for the pot in the latest showdown. It is cleared at the start of
    /// AndTheWinnerIsBetter and filled by its tie branches, with Contains checks so each player
    /// appears once.
    /// </summary>
    public List<Player> splitPotWinners = new List<Player>();
    

    
    /// <summary>
    /// Shared tie flag. It is reset at the start of AndTheWinnerIsBetter and set true as a side
    /// effect of ReturnHandWithHighestCard, ReturnHandWithHighestCardPair and the Straight and
    /// TwoPair tie branches. Every add to splitPotWinners happens while it is true, and
    /// FindWinnerTestButton reads it to pick the panel.
    /// </summary>
    public bool splitPot;
    

    /// <summary>
    /// Loads the index tables. GetBestHand indexes into them for six- and seven-card hands, so this
    /// must run before any evaluation. Unity calls Awake once per instance, so each table gets one
    /// copy of each tuple.
    /// </summary>
    void Awake()
    {
        
        // Adds the 21 tuples (the ways to pick 5 of 7 cards) in declaration order. GetBestHand
        // pairs each combination's rank with its position in this list, so this order and the
        // field block must stay in step.
        sevenCardsCombinations.Add(scc1);
        sevenCardsCombinations.Add(scc2);
        sevenCardsCombinations.Add(scc3);
        sevenCardsCombinations.Add(scc4);
        sevenCardsCombinations.Add(scc5);
        sevenCardsCombinations.Add(scc6);
        sevenCardsCombinations.Add(scc7);
        sevenCardsCombinations.Add(scc8);
        sevenCardsCombinations.Add(scc9);
        sevenCardsCombinations.Add(scc10);
        sevenCardsCombinations.Add(scc11);
        sevenCardsCombinations.Add(scc12);
        sevenCardsCombinations.Add(scc13);
        sevenCardsCombinations.Add(scc14);
        sevenCardsCombinations.Add(scc15);
        sevenCardsCombinations.Add(scc16);
        sevenCardsCombinations.Add(scc17);
        sevenCardsCombinations.Add(scc18);
        sevenCardsCombinations.Add(scc19);
        sevenCardsCombinations.Add(scc20);
        sevenCardsCombinations.Add(scc21);

        // Six tuples, one for each card that a five-card pick leaves out of a six-card hand.
        SixCardCombinations.Add(sixcc1);
        SixCardCombinations.Add(sixcc2);
        SixCardCombinations.Add(sixcc3);
        SixCardCombinations.Add(sixcc4);
        SixCardCombinations.Add(sixcc5);
        SixCardCombinations.Add(sixcc6);
    }

    /// <summary>
    /// Rebuilds all 52 cards and shuffles them. It must run before DealHand or AddCard, which take
    /// from the front of the deck.
    /// </summary>
    public void SetUpCards()
    {
        // Clear empties the list object the field held before the new list replaces it, so any
        // other holder of that old object sees it empty.
        allCards.Clear();
        allCards = new List<CardData>();

        // Card i gets number i % 13 + 1, so numbers run 1 to 13 with 1 for the ace. Its suit comes
        // from which block of 13 i falls in. For example, i = 27 gives number 2 and suit 2, and i
        // = 51 gives number 13 and suit 3.
        for (int i = 0; i < 52; i++)
        {
            CardData cd = new CardData();
            cd.number = ((i % 13) + 1);
            if (i < 13) { cd.suit = 0; }
            if (i >= 13 && i < 26) { cd.suit = 1; }
            if (i >= 26 && i < 39) { cd.suit = 2; }
            if (i >= 39) { cd.suit = 3; }
            allCards.Add(cd);
        }
        // Shuffle returns a new list, so the field is reassigned rather than shuffled in place.
        allCards = Shuffle(allCards);
        
    }

    /// <summary>
    /// Returns a new list holding the same card objects in random order; the argument itself is
    /// copied and left unchanged. Each step draws one card uniformly from those still in the pool,
    /// so no card is picked twice and the result has the input's count.
    /// </summary>
    public List<CardData> Shuffle(List<CardData> cards)
    {
        List<CardData> oldDecks = new List<CardData>(cards);
        List<CardData> newDecks = new List<CardData>();

        for (int i = 0; i < cards.Count; i++)
        {
            // Unity's integer Random.Range excludes its upper bound, so rand is a valid index into
            // the pool. The pool still holds at least one card at every draw because it starts
            // with cards.Count entries and loses one per pass.
            int rand = Random.Range(0, oldDecks.Count);
            newDecks.Add(oldDecks[rand]);
            // Removing the drawn card shrinks the pool while the loop bound stays at the original
            // count.
            oldDecks.Remove(oldDecks[rand]);
        }
        return newDecks;
    }

    /// <summary>
    /// Gives the hand the two front cards of the deck, one at a time, through AddCard.
    /// </summary>
    public void DealHand(List<CardData> hand)
    {
        for (int i = 0; i < 2; i++)
        {
            AddCard(hand);
        }
    }

    /// <summary>
    /// Moves the front card of the deck into hand. On an empty deck the index throws
    /// ArgumentOutOfRangeException, so callers need cards left.
    /// </summary>
    public void AddCard(List<CardData> hand)
    {
        hand.Add(allCards[0]);
        allCards.Remove(allCards[0]);
    }

    
    /// <summary>
    /// Ranks one five-card hand by trying the categories from strongest to weakest and returning
    /// the first match. That lets the detectors overlap: Toak is also true for four of a kind and
    /// Pair for two pair or a full house, but those return earlier. Straight indexes positions 0 to
    /// 4, so fewer than five cards throw.
    /// </summary>
    public Hand CheckHandAndFlop(List<CardData> hand)
    {

        // The detectors read this copy, and none of them changes the list.
        List<CardData> clonedHand = new List<CardData>(hand);
        // The royal flush test comes first because a royal flush also passes Straight and Flush
        // and would otherwise come back as a straight flush.
        if (RoyalFlush(clonedHand) == true)
        {
            return Hand.RoyalFlush;
            
        }
        else if (Straight(clonedHand) == true && Flush(clonedHand) == true)
        {
            return Hand.StraightFlush;
        }
        else if (Foak(clonedHand) == true)
        {
            return Hand.FourOfAKind;
        }
        else if (FullHouse(clonedHand) == true)
        {
            return Hand.FullHouse;
        }
        else if (Flush(clonedHand) == true)
        {
            return Hand.Flush;
        }
        else if (Straight(clonedHand) == true)
        {
            return Hand.Straight;
        }
        else if (Toak(clonedHand) == true)
        {
            return Hand.ThreeOfAKind;
        }
        else if (TwoPair(clonedHand) == true)
        {
            return Hand.TwoPair;
        }
        else if (Pair(clonedHand) == true)
        {
            return Hand.Pair;
        }
        else
        {
            return Hand.HighCard;
        }
    }
    

    /// <summary>
    /// True when the cards share a suit and their sorted numbers are exactly 1, 10, 11, 12, 13. The
    /// ace is stored as 1, so it sorts to the front.
    /// </summary>
    public bool RoyalFlush(List<CardData> hand)
    {
        bool royalFlush = false;

        List<int> newList = new List<int>();
        foreach (var item in hand)
        {
            newList.Add(item.number);
        }

        // Only the first five sorted numbers are read below, and the indexes are reached only when
        // Flush has found five cards of one suit.
        newList.Sort();

        if (Flush(hand) == true)
        {
            if (newList[0] == 1 && newList[1] == 10 && newList[2] == 11 && newList[3] == 12 && newList[4] == 13)
            {
                royalFlush = true;
            }

        }

        return royalFlush;
    }

    /// <summary>
    /// Accepts five consecutive sorted numbers, or the ace-high run 1, 10, 11, 12, 13 as a second
    /// test. With the ace as 1, the low straight 1, 2, 3, 4, 5 passes the first test. A repeated
    /// number breaks the chain, so 5, 5, 6, 7, 8 fails.
    /// </summary>
    public bool Straight(List<CardData> hand)
    {
        bool straight = false;

        List<int> newList = new List<int>();
        foreach (var item in hand)
        {
            newList.Add(item.number);
        }

        newList.Sort();


        // Reads positions 0 to 4 of the sorted list only; a hand of more than five cards is judged
        // on its five lowest numbers.
        if (((newList[0] + 1) == newList[1] && (newList[1] + 1) == newList[2] && (newList[2] + 1) == newList[3]
            && (newList[3] + 1) == newList[4]) || (newList[0] == 1 && newList[1] == 10 && newList[2] == 11 && newList[3] == 12
            && newList[4] == 13))
        {
            straight = true;
        }




        return straight;
    }

    /// <summary>
    /// Counts each number from 1 to 13 across the hand and is true once any number reaches four
    /// copies.
    /// </summary>
    public bool Foak(List<CardData> hand)
    {
        List<int> newList = new List<int>();
        foreach (var item in hand)
        {
            newList.Add(item.number);
        }

        bool fourOfKind = false;

        // Numbers run 1 to 13 here, so j + 1 covers every stored value including the ace as 1.
        for (int j = 0; j < 13; j++)
        {
            int count = 0;
            for (int i = 0; i < newList.Count; i++)
            {
                if (newList[i] == j + 1)
                {
                    count++;

                    if (count > 3)
                    {
                        fourOfKind = true;
                    }
                }


            }
        }



        return fourOfKind;
    }

    /// <summary>
    /// Counts cards per suit from 0 to 3 and is true once any suit has five; on a five-card hand
    /// that means every card shares one suit.
    /// </summary>
    public bool Flush(List<CardData> hand)
    {
        List<int> newList = new List<int>();
        foreach (var item in hand)
        {
            newList.Add(item.suit);
        }

        bool flush = false;

        for (int j = 0; j < 4; j++)
        {
            int count = 0;
            for (int i = 0; i < newList.Count; i++)
            {
                if (newList[i] == j)
                {
                    count++;

                    if (count > 4)
                    {
                        flush = true;
                    }
                }


            }
        }

        return flush;
    }

    /// <summary>
    /// True once any number has three or more copies, so a four of a kind also passes;
    /// CheckHandAndFlop asks Foak first.
    /// </summary>
    public bool Toak(List<CardData> hand)
    {
        List<int> newList = new List<int>();
        foreach (var item in hand)
        {
            newList.Add(item.number);
        }

        bool threeOfKind = false;

        for (int j = 0; j < 13; j++)
        {
            int count = 0;
            for (int i = 0; i < newList.Count; i++)
            {
                if (newList[i] == j + 1)
                {
                    count++;

                    if (count > 2)
                    {
                        threeOfKind = true;
                    }
                }


            }
        }

        return threeOfKind;
    }

    /// <summary>
    /// count2 rises once for each number whose count reaches exactly two, which covers pairs and
    /// also numbers held three or four times. The result needs exactly two such numbers. For
    /// example, 5, 5, 9, 9, 13 gives count2 = 2. 5, 5, 5, 9, 9 also gives 2, but FullHouse is
    /// tested before this.
    /// </summary>
    public bool TwoPair(List<CardData> hand)
    {
        List<int> newList = new List<int>();
        foreach (var item in hand)
        {
            newList.Add(item.number);
        }

        bool twoPair = false;

        int count2 = 0;
        for (int j = 0; j < 13; j++)
        {
            int count1 = 0;
            for (int i = 0; i < newList.Count; i++)
            {
                if (newList[i] == j + 1)
                {
                    count1++;

                    // The == 2 test fires once per number, at its second copy, so a triple is not
                    // counted twice.
                    if (count1 == 2)
                    {
                        count2++;
                    }
                }


            }
        }

        if (count2 == 2) { twoPair = true; }


        return twoPair;
    }

    /// <summary>
    /// True once any number appears twice, so every stronger category built on a repeated number
    /// also passes. It runs last in CheckHandAndFlop so those stronger matches come back first.
    /// </summary>
    public bool Pair(List<CardData> hand)
    {
        List<int> newList = new List<int>();
        foreach (var item in hand)
        {
            newList.Add(item.number);
        }

        bool pair = false;


        for (int j = 0; j < 13; j++)
        {
            int count = 0;
            for (int i = 0; i < newList.Count; i++)
            {
                if (newList[i] == j + 1)
                {
                    count++;

                    if (count > 1)
                    {
                        pair = true;
                    }
                }


            }
        }

        return pair;
    }

    /// <summary>
    /// Sorted, a full house puts its three equal numbers either first or last. 4, 4, 4, 9, 9
    /// matches the first pattern and 4, 4, 9, 9, 9 the second. The != tests keep the two groups'
    /// numbers different.
    /// </summary>
    public bool FullHouse(List<CardData> hand)
    {


        bool fullHouse = false;

        List<int> newList = new List<int>();
        foreach (var item in hand)
        {
            newList.Add(item.number);
        }

        newList.Sort();



        if ((newList[0] == newList[1] && newList[1] == newList[2] && newList[3] == newList[4] && newList[2] != newList[3])
            || (newList[0] == newList[1] && newList[2] == newList[3] && newList[3] == newList[4] && newList[1] != newList[2]))
        {
            fullHouse = true;
        }

        return fullHouse;
    }

    /// <summary>
    /// For every player in gc.currentPlayers, joins that player's cards with the board cards dealt
    /// so far and lets GetBestHand store the player's best five cards and rank.
    /// AndTheWinnerIsBetter relies on this having run for every player it later compares.
    /// </summary>
    public void TestBetter()
    {

        for (int i = 0; i < gc.currentPlayers.Count; i++)
        {
            // A new list is built so adding board cards leaves the player's own cards list
            // unchanged, though the CardData objects inside are the same ones.
            List<CardData> compareHand = new List<CardData>(gc.currentPlayers[i].cards);
            compareHand.AddRange(gc.flop);

            // Turn and river are added only once they hold cards. GetBestHand changes the player
            // only when the total is five, six or seven cards.
            if (gc.turn.Count != 0)
            {
                compareHand.AddRange(gc.turn);
            }

            if (gc.river.Count != 0)
            {
                compareHand.AddRange(gc.river);
            }

            GetBestHand(compareHand, gc.currentPlayers[i]);


        }


    }



    /// <summary>
    /// Does what TestBetter does, but for gc.you and the first five entries of gc.otherPlayers
    /// written out one by one. It needs at least five other players, or the index throws.
    /// </summary>
    public void Test()
    {
         List<CardData> compareHand = new List<CardData>(gc.you.cards);
         compareHand.AddRange(gc.flop);

    if (gc.turn.Count != 0)
    {
        compareHand.AddRange(gc.turn);
    }

    if (gc.river.Count != 0)
    {
        compareHand.AddRange(gc.river);
    }
    GetBestHand(compareHand,gc.you);

        List<CardData> compareHand2 = new List<CardData>(gc.otherPlayers[0].cards);
        compareHand2.AddRange(gc.flop);

        if (gc.turn.Count != 0)
        {
            compareHand2.AddRange(gc.turn);
        }

        if (gc.river.Count != 0)
        {
            compareHand2.AddRange(gc.river);
        }

        GetBestHand(compareHand2, gc.otherPlayers[0]);

        List<CardData> compareHand3 = new List<CardData>(gc.otherPlayers[1].cards);
        compareHand3.AddRange(gc.flop);

        if (gc.turn.Count != 0)
        {
            compareHand3.AddRange(gc.turn);
        }

        if (gc.river.Count != 0)
        {
            compareHand3.AddRange(gc.river);
        }

        GetBestHand(compareHand3, gc.otherPlayers[1]);

        List<CardData> compareHand4 = new List<CardData>(gc.otherPlayers[2].cards);
        compareHand4.AddRange(gc.flop);

        if (gc.turn.Count != 0)
        {
            compareHand4.AddRange(gc.turn);
        }

        if (gc.river.Count != 0)
        {
            compareHand4.AddRange(gc.river);
        }

        GetBestHand(compareHand4, gc.otherPlayers[2]);

        List<CardData> compareHand5 = new List<CardData>(gc.otherPlayers[3].cards);
        compareHand5.AddRange(gc.flop);

        if (gc.turn.Count != 0)
        {
            compareHand5.AddRange(gc.turn);
        }

        if (gc.river.Count != 0)
        {
            compareHand5.AddRange(gc.river);
        }

        GetBestHand(compareHand5, gc.otherPlayers[3]);

        List<CardData> compareHand6 = new List<CardData>(gc.otherPlayers[4].cards);
        compareHand6.AddRange(gc.flop);

        if (gc.turn.Count != 0)
        {
            compareHand6.AddRange(gc.turn);
        }

        if (gc.river.Count != 0)
        {
            compareHand6.AddRange(gc.river);
        }

        GetBestHand(compareHand6, gc.otherPlayers[4]);

    }


    /// <summary>
    /// Finds a player's best five cards out of five, six or seven and writes them and their rank to
    /// p.cardsinBestHand and p.hand. Six or seven cards are split into every five-card combination
    /// from the index tables, and each is ranked. The combinations that share the top rank then go
    /// to CompareListOfSameHands to choose one. Any other card count leaves p unchanged.
    /// </summary>
    public void GetBestHand(List<CardData> hand, Player p)
    {
        Hand thisHand = Hand.na;
        List<Hand> listOfHands = new List<Hand>();
        List<List<CardData>> listOfHandsAddUp = new List<List<CardData>>();
        List<CardData> CurrentWinningHand = new List<CardData>();
        List<CardData> newList; 
        List<int> handPoints = new List<int>();
        List<int[]> versions = new List<int[]>();
        // The card count alone selects the path: five ranks directly, six or seven go through the
        // index tables.
        int size = hand.Count;


        // versions stays an empty list for sizes other than six or seven; the five-card path below
        // does not read it.
        switch (size)
        {
            case 6:
                versions = SixCardCombinations;
                break;
            case 7:
                versions = sevenCardsCombinations;
                break;
        }
        if (hand.Count == 5)
        {
            thisHand = CheckHandAndFlop(hand);
            // p.cardsinBestHand then refers to this same list object, not a copy, so later changes
            // to hand show through the player.
            CurrentWinningHand = hand;
            p.cardsinBestHand = CurrentWinningHand;
            p.hand = thisHand;
        }
        else if (hand.Count == 6 || hand.Count == 7)
        {
            List<Hand> points = new List<Hand>();
            List<int> sortedPoints = new List<int>();

            // Each tuple picks five positions of hand, so points[k] is the rank of versions[k] and
            // indexes here line up with the index tables.
            foreach (var item in versions)
            {
                newList = new List<CardData>();
                for (int j = 0; j < 5; j++)
                {
                    newList.Add(hand[item[j]]);

                }
                points.Add(CheckHandAndFlop(newList));
            }
            foreach (var item in points)
            {
                sortedPoints.Add((int)item);
            }

            // pointsCopy keeps the unsorted order so a rank can be traced back to its tuple.
            // Sorting sortedPoints ascending puts the best rank last.
            List<int> pointsCopy = new List<int>(sortedPoints);
            sortedPoints.Sort();

            // handPoints starts with the best rank, then gains every sorted entry equal to it,
            // including that same best entry. Its count is therefore one more than the number of
            // combinations reaching the top rank. For example, seven cards whose only match is two
            // kings, with no straight or flush, have 10 combinations holding both kings. All rank
            // Pair, so handPoints ends with 11 entries.
            handPoints.Add(sortedPoints[sortedPoints.Count - 1]);

            for (int i = 0; i < sortedPoints.Count; i++)
            {

                if (sortedPoints[i] >= handPoints[0])
                {
                    handPoints.Add(sortedPoints[i]);

                }

            }


            // The cast back to Hand works because the enum values are the same ints that were
            // sorted.
            thisHand = (Hand)handPoints[0];

            if (handPoints.Count == 1)
            {
                int intPosition = 0;
                for (int i = 0; i < sortedPoints.Count; i++)
                {
                    if (handPoints[0] == pointsCopy[i])
                    {
                        intPosition = pointsCopy.IndexOf(pointsCopy[i]);
                        
                    }
                }
                
                foreach (var item in versions[intPosition])
                {
                    CurrentWinningHand.Add(hand[item]);
                }
                p.cardsinBestHand = CurrentWinningHand;
                p.hand = thisHand;
            }
            else if (handPoints.Count > 1)
            {
                // Collects the position of every combination whose rank equals the best one. In
                // the two-kings example, these are the 10 positions whose tuples hold both kings'
                // indexes.
                List<int> computersPointsI = new List<int>();
                for (int i = 0; i < pointsCopy.Count; i++)
                {
                    if (handPoints[0] == pointsCopy[i])
                    {
                        computersPointsI.Add(i);

                    }
                }

                // Builds each such combination's five-card list from the original hand, so every
                // candidate shares CardData objects with hand and with the other candidates.
                for (int i = 0; i < computersPointsI.Count; i++)
                {
                    List<CardData> newList2 = new List<CardData>();
                    foreach (var item in versions[computersPointsI[i]])
                    {
                        newList2.Add(hand[item]);
                    }
                    listOfHandsAddUp.Add(newList2);
                }
                // CompareListOfSameHands narrows the equal-ranked candidates to one list, which
                // becomes the player's best five cards.
                CurrentWinningHand = CompareListOfSameHands(listOfHandsAddUp, thisHand);
                p.cardsinBestHand = CurrentWinningHand;
                p.hand = thisHand;
            }
        }
        
    }

    /// <summary>
    /// Picks one list from cardHands, which GetBestHand fills with one player's candidates that all
    /// share the rank winningHand. Most cases rewrite ace cards to 14 on the shared CardData
    /// objects, choose with a helper, then turn them back to 1. For na the switch matches nothing
    /// and the empty list comes back.
    /// </summary>
    public List<CardData> CompareListOfSameHands(List<List<CardData>> cardHands, Hand winningHand)
    {
        List<CardData> currentWinningHand = new List<CardData>();
        // Int snapshot of each candidate, index-aligned with cardHands and taken before any ace
        // rewrite, so aces are 1 here until a case changes the snapshot itself.
        List<List<int>> numberInHands = new List<List<int>>();

        foreach (var item in cardHands)
        {
            List<int> newList = new List<int>();
            for (int i = 0; i < item.Count; i++)
            {
                newList.Add(item[i].number);
                
            }
            numberInHands.Add(newList);
        }
        
        switch (winningHand)
        {
            // Every royal flush has the same numbers, so the first candidate is taken.
            case Hand.RoyalFlush:
                currentWinningHand = cardHands[0];
                break;

            case Hand.Flush:
                // Ace cards become 14 so HigestNoAndHand treats the ace as the highest card.
                foreach (var item in cardHands)
                {
                    for (int i = 0; i < item.Count; i++)
                    {
                        if (item[i].number == 1) { item[i].number = 14; }
                    }
                }

                // ListWithHighestNos returns the distinct numbers over all candidates, read from
                // the snapshot. After sorting, the last entry is the largest of them.
                List<int> allHighestNumbersInFlushes = ListWithHighestNos(numberInHands);

                allHighestNumbersInFlushes.Sort();

                List<List<CardData>> highestFlush = new List<List<CardData>>();
                // Keeps the candidates holding a card whose number equals that largest value.
                // Flush cards share a suit and so differ in number, so each candidate is added at
                // most once.
                foreach (var item in cardHands)
                {
                    for (int i = 0; i < item.Count; i++)
                    {
                        if (item[i].number == allHighestNumbersInFlushes[allHighestNumbersInFlushes.Count - 1])
                        {
                            highestFlush.Add(item);
                        }
                    }

                }

                // HigestNoAndHand chooses among these by highest card and largest sum. The loop
                // below then turns aces back to 1 on every candidate's cards.
                currentWinningHand = HigestNoAndHand(highestFlush);
                foreach (var item in cardHands)
                {
                    for (int i = 0; i < item.Count; i++)
                    {
                        if (item[i].number == 14) { item[i].number = 1; }

                    }
                }


                break;

            case Hand.Straight:
                // First looks for the ace-high straight 1, 10, 11, 12, 13 in the sorted snapshot;
                // the break leaves the loop at the first one found.
                for (int i = 0; i < numberInHands.Count; i++)
                {
                    numberInHands[i].Sort();
                    if (numberInHands[i][0] == 1 && numberInHands[i][1] == 10 && numberInHands[i][2] == 11 && numberInHands[i][3] == 12 && numberInHands[i][4] == 13)
                    {
                        currentWinningHand = cardHands[i];
                        break;

                    }
                }
                // ReturnNosInStraight lists the numbers of every straight found, writing the ace
                // of an ace-high straight as 14. After sorting, the last entry is the top card of
                // the highest straight. For example, candidates running 5 to 9 and 6 to 10 give a
                // last entry of 10.
                List<int> listOfHighestStraight = ReturnNosInStraight(numberInHands);
                listOfHighestStraight.Sort();

                List<List<CardData>> highestStraight = new List<List<CardData>>();
                // Any candidate holding a card with that top number replaces the earlier choice,
                // and the last one found wins. The cards keep the ace as 1 in this case, so when
                // the top entry is 14 nothing matches and the ace-high straight picked above
                // stays.
                foreach (var item in cardHands)
                {
                    for (int i = 0; i < item.Count; i++)
                    {
                        if (item[i].number == listOfHighestStraight[listOfHighestStraight.Count - 1])
                        {
                            currentWinningHand = item;
                        }
                    }

                }
                break;

            case Hand.StraightFlush:
                // Highest card number over the candidates, with the ace as 1. Ace-high runs are
                // ranked RoyalFlush by CheckHandAndFlop, so they do not reach this case.
                int highestCard = 0;
                foreach (var item in cardHands)
                {
                    if (item.Max(x => x.number) > highestCard)
                    {
                        highestCard = item.Max(x => x.number);
                    }
                }
                // Keeps the last candidate whose sorted numbers run from highestCard - 4 to
                // highestCard; with highestCard 9 that is 5, 6, 7, 8, 9.
                for (int i = 0; i < numberInHands.Count; i++)
                {
                    numberInHands[i].Sort();
                    if (numberInHands[i][0] == highestCard - 4 && numberInHands[i][1] == highestCard - 3 && numberInHands[i][2] == highestCard - 2
                        && numberInHands[i][3] == highestCard - 1 && numberInHands[i][4] == highestCard)
                    {
                        currentWinningHand = cardHands[i];
                    }

                }

                break;

            case Hand.Pair:
                // Aces become 14 on the cards here and, in the loop after, in the snapshot, so
                // both rank an ace above a king.
                foreach (var item in cardHands)
                {
                    for (int i = 0; i < item.Count; i++)
                    {
                        if (item[i].number == 1) { item[i].number = 14; }
                    }
                }

                // pairNo ends as the paired number found last while walking each descending
                // snapshot, across all candidates in order.
                int pairNo = 0;
                foreach (var item in numberInHands)
                {
                    for (int i = 0; i < item.Count; i++)
                    {
                        if (item[i] == 1) { item[i] = 14; }
                    }
                    // Sorting descending puts equal numbers next to each other, which the
                    // neighbour test below relies on.
                    item.Sort();
                    item.Reverse();
                    for (int i = 1; i < item.Count; i++)
                    {
                        if (item[i] == item[i - 1])
                        {
                            pairNo = item[i];
                        }
                    }
                }
                List<List<CardData>> newListOfCardData = new List<List<CardData>>();
                // Keeps only candidates with exactly two cards of pairNo. HigestNoAndHand then
                // picks among them by highest card and largest sum.
                foreach (var item in cardHands)
                {
                    int count = 0;
                    for (int i = 0; i < item.Count; i++)
                    {
                        if (item[i].number == pairNo) { count++; }
                    }
                    if (count == 2)
                    {
                        newListOfCardData.Add(item);
                    }
                }

                // For example, with aces as 14, [14, 13, 9, 9, 2] and [14, 13, 9, 9, 5] both hold
                // 14, and the second has the larger sum (50 against 47), so it is chosen.
                currentWinningHand = HigestNoAndHand(newListOfCardData);

                foreach (var item in cardHands)
                {
                    for (int i = 0; i < item.Count; i++)
                    {
                        if (item[i].number == 14) { item[i].number = 1; }
                    }
                }
                break;

            case Hand.TwoPair:
                foreach (var item in cardHands)
                {
                    for (int i = 0; i < item.Count; i++)
                    {
                        if (item[i].number == 1) { item[i].number = 14; }
                    }
                }

                // pairNumbers gathers every distinct number held at least twice in any candidate.
                // j runs to 13, so values up to 14 are counted after the ace rewrite.
                List<int> pairNumbers = new List<int>();
                foreach (var item in numberInHands)
                {
                    for (int i = 0; i < item.Count; i++)
                    {
                        if (item[i] == 1) { item[i] = 14; }
                    }
                    for (int j = 0; j < 14; j++)
                    {
                        int count = 0;
                        for (int i = 0; i < item.Count; i++)
                        {
                            if (item[i] == j + 1)
                            {
                                count++;
                                if (count > 1 && !pairNumbers.Contains(item[i]))
                                {
                                    pairNumbers.Add(item[i]);
                                }
                            }
                        }
                    }
                }

                List<List<CardData>> twoPairHands = new List<List<CardData>>();
                // A candidate is kept when it holds exactly two cards of any gathered number.
                // List.Contains on lists compares references, so a candidate matching both of its
                // pair numbers is kept once.
                foreach (var pairNumber in pairNumbers)
                {
                    foreach (var item in cardHands)
                    {
                        int count = 0;
                        for (int i = 0; i < item.Count; i++)
                        {
                            if (item[i].number == pairNumber) { count++; }
                        }
                        if (count == 2 && !twoPairHands.Contains(item))
                        {
                            twoPairHands.Add(item);
                        }
                    }
                }

                // HigestNoAndHand decides among the kept candidates by highest card and sum, and
                // the loop after restores aces to 1.
                currentWinningHand = HigestNoAndHand(twoPairHands);

                foreach (var item in cardHands)
                {
                    for (int i = 0; i < item.Count; i++)
                    {
                        if (item[i].number == 14) { item[i].number = 1; }
                    }
                }
                break;

            case Hand.HighCard:
                int highestHighCard = 0;
                int highCardMatches = 0;
                foreach (var item in cardHands)
                {
                    for (int i = 0; i < item.Count; i++)
                    {
                        if (item[i].number == 1) { item[i].number = 14; }
                    }
                }

                // Highest card number over all candidates, with aces already at 14.
                foreach (var item in cardHands)
                {
                    if (item.Max(x => x.number) > highestHighCard)
                    {
                        highestHighCard = item.Max(x => x.number);
                    }
                }

                // highCardMatches counts cards equal to that number across candidates, and
                // currentWinningHand ends as the last candidate holding one. In a high-card hand
                // no number repeats, so the count equals the number of candidates holding it.
                foreach (var item in cardHands)
                {
                    for (int i = 0; i < item.Count; i++)
                    {
                        if (item[i].number == highestHighCard)
                        {
                            highCardMatches++;
                            currentWinningHand = item;
                        }
                    }
                }

                // More than one such candidate goes to HandWithTopNo, which takes the first
                // candidate with the largest sum.
                if (highCardMatches > 1)
                {
                    currentWinningHand = HandWithTopNo(cardHands);
                }

                // Turns aces back to 1 on the chosen candidate's cards. The same ace object
                // appears in every candidate built from it, so those lists see the change too.
                foreach (var card in currentWinningHand)
                {
                    if (card.number == 14) { card.number = 1; }
                }
                break;

            case Hand.ThreeOfAKind:

                foreach (var item in cardHands)
                {
                    for (int i = 0; i < item.Count; i++)
                    {
                        if (item[i].number == 1) { item[i].number = 14; }
                    }
                }
                

                // threeOfAKindNo ends as the number with three or more copies in the last
                // candidate scanned; j runs to 13, so 14 is included.
                int threeOfAKindNo = 0;
                foreach (var item in numberInHands)
                {
                    for (int i = 0; i < item.Count; i++)
                    {
                        if (item[i] == 1) { item[i] = 14; }
                    }
                    for (int j = 0; j < 14; j++)
                    {
                        int count = 0;
                        for (int i = 0; i < item.Count; i++)
                        {
                            if (item[i] == j + 1)
                            {
                                count++;
                                if (count > 2)
                                {
                                    threeOfAKindNo = item[i];
                                }
                            }
                        }
                    }
                }
                // Keeps candidates with exactly three cards of that number; HigestNoAndHand then
                // chooses by highest card and sum.
                List<List<CardData>> newListOfCardData2 = new List<List<CardData>>();
                foreach (var item in cardHands)
                {
                    int count = 0;
                    for (int i = 0; i < item.Count; i++)
                    {
                        if (item[i].number == threeOfAKindNo) { count++; }
                    }
                    if (count == 3)
                    {
                        newListOfCardData2.Add(item);
                    }
                }

                currentWinningHand = HigestNoAndHand(newListOfCardData2);

                foreach (var item in cardHands)
                {
                    for (int i = 0; i < item.Count; i++)
                    {
                        if (item[i].number == 14) { item[i].number = 1; }
                    }
                }



                break;

            case Hand.FourOfAKind:

                foreach (var item in cardHands)
                {
                    for (int i = 0; i < item.Count; i++)
                    {
                        if (item[i].number == 1) { item[i].number = 14; }
                    }
                }
                   

                // The same scan as the three-of-a-kind case, with a threshold of four copies.
                int fourOfAKindNo = 0;
                foreach (var item in numberInHands)
                {
                    for (int i = 0; i < item.Count; i++)
                    {
                        if (item[i] == 1) { item[i] = 14; }
                    }
                    for (int j = 0; j < 14; j++)
                    {
                        int count = 0;
                        for (int i = 0; i < item.Count; i++)
                        {
                            if (item[i] == j + 1)
                            {
                                count++;
                                if (count > 3)
                                {
                                    fourOfAKindNo = item[i];
                                }
                            }

                        }
                    }
                }
                // Keeps candidates with exactly four cards of that number. HigestNoAndHand then
                // favours the best fifth card. For example, [9, 9, 9, 9, 13] beats [9, 9, 9, 9,
                // 5], holding the top card 13 and the larger sum (49 against 41).
                List<List<CardData>> newListOfCardData3 = new List<List<CardData>>();
                foreach (var item in cardHands)
                {
                    int count = 0;
                    for (int i = 0; i < item.Count; i++)
                    {
                        if (item[i].number == fourOfAKindNo) { count++; }
                    }
                    if (count == 4)
                    {
                        newListOfCardData3.Add(item);
                    }
                }

                currentWinningHand = HigestNoAndHand(newListOfCardData3);
               
                foreach (var item in cardHands)
                {
                    for (int i = 0; i < item.Count; i++)
                    {
                        if (item[i].number == 14) { item[i].number = 1; }
                    }
                }

                

                break;

            case Hand.FullHouse:
                foreach (var item in cardHands)
                {
                    for (int i = 0; i < item.Count; i++)
                    {
                        if (item[i].number == 1) { item[i].number = 14; }
                    }
                }
                List<int> tripleList = new List<int>();

                List<int> doubleList = new List<int>();


                foreach (var item in numberInHands)
                {
                    for (int i = 0; i < item.Count; i++)
                    {
                        if (item[i] == 1) { item[i] = 14; }
                    }
                    for (int j = 0; j < 14; j++)
                    {
                        int count = 0;
                        for (int i = 0; i < item.Count; i++)
                        {
                            if (item[i] == j + 1)
                            {
                                count++;
                                if (count > 2)
                                {
                                    if (!tripleList.Contains(item[i]))
                                    {
                                        tripleList.Add(item[i]);
                                    }
                                }
                                if (count == 2)
                                {
                                    if (!doubleList.Contains(item[i]))
                                    {
                                        doubleList.Add(item[i]);
                                    }
                                }
                            }

                        }

                    }
                }

                foreach (var triple in tripleList)
                {
                    if (doubleList.Contains(triple))
                    {
                        doubleList.Remove(triple);
                    }
                }

                // The choice is made over all candidates by HigestNoAndHand: the winner must hold
                // the highest number seen and have the largest sum.
                currentWinningHand = HigestNoAndHand(cardHands);

                foreach (var item in cardHands)
                {
                    for (int i = 0; i < item.Count; i++)
                    {
                        if (item[i].number == 14) { item[i].number = 1; }
                    }
                }


                break;
        }
        
        return currentWinningHand;


    }

    /// <summary>
    /// Flattens the lists into their distinct values in first-seen order; [[2, 5], [5, 9]] gives
    /// [2, 5, 9]. Callers sort the result themselves.
    /// </summary>
    private List<int> ListWithHighestNos(List<List<int>> noList)
    {
        List<int> listWithHighestNos = new List<int>();

        foreach (var item in noList)
        {
            foreach (var item2 in item)
            {
                if (!listWithHighestNos.Contains(item2))
                {
                    listWithHighestNos.Add(item2);
                }
            }
        }
        return listWithHighestNos;
    }

    /// <summary>
    /// Sorts each list in place, so the caller's snapshot comes back sorted, and appends the five
    /// numbers of each straight found. An ace-high straight is appended with 14 in place of the 1
    /// and ends the scan. For any other sorted straight, the lowest number plus four equals the
    /// fifth, so the first inner pass matches, adds all five and leaves the inner loop.
    /// </summary>
    private List<int> ReturnNosInStraight(List<List<int>> noList)
    {
        List<int> straights = new List<int>();
        for (int i = 0; i < noList.Count; i++)
        {
            noList[i].Sort();

            if (noList[i][0] == 1 && noList[i][1] == 10 && noList[i][2] == 11 && noList[i][3] == 12 && noList[i][4] == 13)
            {
                straights.Add(14); //the ace is high here
                straights.Add(noList[i][1]);
                straights.Add(noList[i][2]);
                straights.Add(noList[i][3]);
                straights.Add(noList[i][4]);
                // Leaving the outer loop here means later lists are not read; none of them can top
                // an ace-high straight.
                break;
            }

            for (int j = 0; j < noList[i].Count; i++)
            {
                if (noList[i][j] + 4 == noList[i][j + 4])
                {
                    straights.Add(noList[i][j]);
                    straights.Add(noList[i][j + 1]);
                    straights.Add(noList[i][j + 2]);
                    straights.Add(noList[i][j + 3]);
                    straights.Add(noList[i][j + 4]);
                    break;
                }
            }

        }

        return straights;
    }

    /// <summary>
    /// Works like ReturnHandWithHighestCardPair, but first rewrites 1 to 14 in every list passed
    /// in, and turns 14 back to 1 in the winner before returning. The caller's lists themselves are
    /// changed, not copies.
    /// </summary>
    public List<int> ReturnHandWithHighestCard (List<List<int>> cList)
    {
        foreach (var item in cList)
        {
            for (int i = 0; i < item.Count; i++)
            {
                if (item[i] == 1) { item[i] = 14; }
            }
        }
        List<int> winner = new List<int>();
        List<List<int>> listWithHighestDoubleNumber = new List<List<int>>();
        int highestDoubleNumber = 0;

        foreach (var item in cList)
        {
            for (int i = 0; i < item.Count; i++)
            {
                if (item[i] > highestDoubleNumber)
                {
                    highestDoubleNumber = item[i];
                }
            }
        }

        foreach (var item in cList)
        {
            if (item.Contains(highestDoubleNumber))
            {
                listWithHighestDoubleNumber.Add(item);
            }
        }

        winner = listWithHighestDoubleNumber[0];

        if (listWithHighestDoubleNumber.Count > 1)
        {
            List<int> numbersInDoubles = new List<int>();
            foreach (var item in cList)
            {
                foreach (var item2 in item)
                {
                    if (!numbersInDoubles.Contains(item2))
                    {
                        numbersInDoubles.Add(item2);
                        
                    }
                }
            }

            numbersInDoubles.Sort();
            numbersInDoubles.Reverse();

            List<List<int>> currentList = new List<List<int>>(cList);

            for (int i = 0; i < numbersInDoubles.Count; i++)
            {
                List<List<int>> newList = new List<List<int>>();
                int count = 0;
                for (int j = 0; j < currentList.Count; j++)
                {
                    if (currentList[j].Contains(numbersInDoubles[i]))
                    {
                        count++;
                    }
                }
                if (count != 0)
                {
                    for (int j = 0; j < currentList.Count; j++)
                    {
                        if (currentList[j].Contains(numbersInDoubles[i]))
                        {
                            newList.Add(currentList[j]);
                        }
                    }
                    currentList = newList;

                    if (newList.Count == 1)
                    {
                        winner = newList[0];
                        break;
                    }
                    else if (i == numbersInDoubles.Count - 1 || i == numbersInDoubles.Count - newList.Count)
                    {
                        winner = newList[0];
                        splitPot = true;
                    }
                }
            }
        }
        for (int i = 0; i < winner.Count; i++)
        {
            if (winner[i] == 14) { winner[i] = 1; }
        }
        return winner;
    }

    /// <summary>
    /// Chooses one of several five-number lists and expects aces already as 14. Lists holding the
    /// overall highest number are kept. If there is more than one, the distinct numbers of all
    /// lists are walked from high to low, and at each the remaining lists are narrowed to those
    /// containing it. Numbers no remaining list holds are skipped. One survivor wins. Otherwise, at
    /// the last number, or when i equals the distinct count minus the survivors, the first survivor
    /// is returned and splitPot is set.
    /// </summary>
    public List<int> ReturnHandWithHighestCardPair(List<List<int>> cList)
    {
        List<int> winner = new List<int>();
        List<List<int>> listWithHighestDoubleNumber = new List<List<int>>();
        int highestDoubleNumber = 0;

        foreach (var item in cList)
        {
            for (int i = 0; i < item.Count; i++)
            {
                if (item[i] > highestDoubleNumber)
                {
                    highestDoubleNumber = item[i];
                }
            }
        }

        foreach (var item in cList)
        {
            if (item.Contains(highestDoubleNumber))
            {
                listWithHighestDoubleNumber.Add(item);
            }
        }

        // When only one list holds the top number, this first entry is the answer and splitPot
        // keeps its value.
        winner = listWithHighestDoubleNumber[0];

        if (listWithHighestDoubleNumber.Count > 1)
        {
            List<int> numbersInDoubles = new List<int>();
            foreach (var item in cList)
            {
                foreach (var item2 in item)
                {
                    if (!numbersInDoubles.Contains(item2))
                    {
                        numbersInDoubles.Add(item2);
                        
                    }
                }
            }

            // Descending order makes the walk compare the highest numbers first, kicker by kicker.
            numbersInDoubles.Sort();
            numbersInDoubles.Reverse();

            // currentList starts as a copy of the outer list only, so narrowing it leaves cList
            // unchanged.
            List<List<int>> currentList = new List<List<int>>(cList);

            for (int i = 0; i < numbersInDoubles.Count; i++)
            {
                List<List<int>> newList = new List<List<int>>();
                int count = 0;
                for (int j = 0; j < currentList.Count; j++)
                {
                    if (currentList[j].Contains(numbersInDoubles[i]))
                    {
                        count++;
                    }
                }
                // A number that no remaining list holds is skipped without narrowing.
                if (count != 0)
                {
                    for (int j = 0; j < currentList.Count; j++)
                    {
                        if (currentList[j].Contains(numbersInDoubles[i]))
                        {
                            newList.Add(currentList[j]);
                        }
                    }
                    currentList = newList;

                    // For example, [12, 12, 9, 5, 3] and [12, 12, 9, 6, 2] both hold 12, and the
                    // walk goes 12, 9, 6, 5, 3, 2. At 6 only the second list remains, so it wins
                    // and splitPot is untouched.
                    if (newList.Count == 1)
                    {
                        winner = newList[0];
                        break;
                    }
                    else if (i == numbersInDoubles.Count - 1 || i == numbersInDoubles.Count - newList.Count)
                    {
                        winner = newList[0];
                        splitPot = true;
                    }
                }
            }
        }
        // Returns one of the lists passed in, not a copy.
        return winner;
    }

    /// <summary>
    /// Runs ReturnHandWithHighestCard on three fixed lists and drops the result, so its lasting
    /// effect is on splitPot. All three lists hold 14, and the walk goes 14, 12, 11, 10, 7, 6, 3.
    /// At 12 the third list drops out, and 11 is skipped since neither remaining list holds it. At
    /// 6 (i = 5, which equals 7 minus 2 survivors), the first list is returned and splitPot becomes
    /// true.
    /// </summary>
    public void ZalrolixTestingButton()
    {
        List<int> list1 = new List<int>();
        list1.Add(14);
        list1.Add(12);
        list1.Add(10);
        list1.Add(7);
        list1.Add(6);

        List<int> list2 = new List<int>();
        list2.Add(14);
        list2.Add(12);
        list2.Add(10);
        list2.Add(7);
        list2.Add(6);

        List<int> list3 = new List<int>();
        list3.Add(14);
        list3.Add(11);
        list3.Add(10);
        list3.Add(6);
        list3.Add(3);

        List<List<int>> noLists = new List<List<int>>();
        noLists.Add(list1);
        noLists.Add(list2);
        noLists.Add(list3);

        ReturnHandWithHighestCard(noLists);
    }

    /// <summary>
    /// Returns the candidate that both holds the highest card number over all candidates and has
    /// the largest sum of numbers. If several qualify, the one enumerated last wins; if no single
    /// candidate has both, the result is an empty list. Numbers are read as they stand, so callers
    /// set aces to 14 first when the ace should count high.
    /// </summary>
    public List<CardData> HigestNoAndHand(List<List<CardData>> cList)
    {
        List<CardData> currentWinner = new List<CardData>();

        int highestNo = 0;
        foreach (var item in cList)
        {
            if (item.Max(x => x.number) > highestNo)
            {
                highestNo = item.Max(x => x.number);
            }
        }

        // Keys are list objects compared by reference, so each candidate gets its own entry;
        // adding the same list object twice throws ArgumentException.
        Dictionary<List<CardData>, int> dictionary = new Dictionary<List<CardData>, int>();

        List<int> sumOfList2 = new List<int>();

        foreach (var item in cList)
        {
            int sumOfList = 0;
            foreach (var item2 in item)
            {
                sumOfList += item2.number;
            }

            sumOfList2.Add(sumOfList);

            dictionary.Add(item, sumOfList);

        }

        // After sorting, the last sum is the largest one, used as the bar below.
        sumOfList2.Sort();

        List<List<CardData>> currentWinners = new List<List<CardData>>();

        foreach (var item in dictionary)
        {
            foreach (var item2 in item.Key)
            {
                // Both tests must hold on one candidate: a card equal to highestNo and a sum equal
                // to the largest sum.
                if (item2.number == highestNo && item.Value == sumOfList2[sumOfList2.Count - 1])
                {
                    currentWinner = item.Key;
                }
            }
        }

        return currentWinner;

    }

    /// <summary>
    /// Rewrites aces to 14, sums each list's numbers and returns the first list with the largest
    /// sum, then turns aces back to 1 on all lists' cards. For example, sums of 50, 52 and 52
    /// select the second list.
    /// </summary>
    public List<CardData> HandWithTopNo(List<List<CardData>> listOfNos)
    {
        foreach (var item in listOfNos)
        {
            for (int i = 0; i < item.Count; i++)
            {
                if (item[i].number == 1) { item[i].number = 14; }
            }
        }

        List<CardData> currentWinner = null;

        List<int> sumOfNos = new List<int>();
        foreach (var item in listOfNos)
        {
            int sumOfList = 0;
            foreach (var item2 in item)
            {
                sumOfList += item2.number;
            }
            sumOfNos.Add(sumOfList);
        }
        List<int> sortedNosList = new List<int>(sumOfNos);
        sortedNosList.Sort();

        int position = 0;
        for (int i = 0; i < sumOfNos.Count; i++)
        {
            if (sumOfNos[i] == sortedNosList[sortedNosList.Count - 1])
            {
                // IndexOf returns the first position holding that sum, so later equal sums do not
                // move the choice.
                position = sumOfNos.IndexOf(sumOfNos[i]);
            }
        }

        currentWinner = listOfNos[position];

        foreach (var item in listOfNos)
        {
            for (int i = 0; i < item.Count; i++)
            {
                if (item[i].number == 14) { item[i].number = 1; }
            }
        }

        return currentWinner;
    }

    /// <summary>
    /// Settles the showdown among players from their stored hand and cardsinBestHand, which
    /// GetBestHand must have filled. If one player holds the top rank alone, that hand wins. If the
    /// top rank is shared, a rank-specific tie-break picks the winning numbers and adds every
    /// player whose sorted five numbers match them, marking a split when needed. The winner or
    /// split winners are written to bc, and the matching hands are returned.
    /// </summary>
    public List<List<CardData>> AndTheWinnerIsBetter(List<Player> players)
    {
        // Resets the showdown state so results of an earlier call do not carry into this one.
        splitPot = false;
        splitPotWinners.Clear();
        winningHand = new List<CardData>();
        List<List<CardData>> listOfhands = new List<List<CardData>>();
        List<Hand> handIntegers = new List<Hand>();


        for (int i = 0; i < players.Count; i++)
        {
            handIntegers.Add(players[i].hand);
        }

        // Sorting the ranks ascending puts the best at the end; the Count - 2 index below needs at
        // least two players.
        handIntegers.Sort();

        Hand currentHand;

        // When the top two ranks differ, only one player holds the best rank, so listOfhands gets
        // exactly that player's hand object.
        if (handIntegers[handIntegers.Count - 1] != handIntegers[handIntegers.Count - 2])
        {         
            foreach (var item in players)
            {
                if (item.hand == handIntegers[handIntegers.Count - 1])
                {
                    listOfhands.Add(item.cardsinBestHand);
                    
                }
            }
        }
        else if (handIntegers[handIntegers.Count - 1] == handIntegers[handIntegers.Count - 2])
        {
            //consider the winning hand
            List<List<CardData>> winningCards = new List<List<CardData>>();
            // winningCards holds the tied players' actual cardsinBestHand lists, so ace rewrites
            // on these cards change the players' stored hands until they are turned back.
            foreach (var item in players)
            {
                if (item.hand == handIntegers[handIntegers.Count - 1])
                {
                    winningCards.Add(item.cardsinBestHand);
                }
            }

            // listOfList is an int snapshot of those hands, index-aligned with winningCards.
            // Several cases sort its lists in place, which keeps list indexes matching
            // winningCards but not card order.
            List<List<int>> listOfList = new List<List<int>>();

            foreach (var item in winningCards)
            {
                List<int> newList = new List<int>();
                for (int i = 0; i < item.Count; i++)
                {
                    newList.Add(item[i].number);
                    
                }
                listOfList.Add(newList);
            }

            currentHand = (Hand)handIntegers[handIntegers.Count - 1];

            
            switch (currentHand)
            {
                case Hand.HighCard:
                    foreach (var item in listOfList)
                    {
                        for (int i = 0; i < item.Count; i++)
                        {
                            if (item[i] == 1) { item[i] = 14; }
                        }
                    }

                    // With aces at 14, the helper compares the hands card by card from the top;
                    // [14, 12, 10, 7, 6] and [14, 11, 10, 6, 3] part at 12, and the first wins.
                    List<int> newList = ReturnHandWithHighestCardPair(listOfList);
                    for (int i = 0; i < 5; i++)
                    {
                        if (newList[i] == 1) { newList[i] = 14; }
                    }

                    // Every player passed in is tested, not only the tied ones. A player whose
                    // sorted numbers, aces as 14, equal the winning numbers goes into listOfhands,
                    // and into splitPotWinners when splitPot is set.
                    foreach (var item in players)
                    {
                        List<int> cardList = new List<int>();
                        cardList.Add(item.cardsinBestHand[0].number);
                        cardList.Add(item.cardsinBestHand[1].number);
                        cardList.Add(item.cardsinBestHand[2].number);
                        cardList.Add(item.cardsinBestHand[3].number);
                        cardList.Add(item.cardsinBestHand[4].number);
                        for (int i = 0; i < 5; i++)
                        {
                            if (cardList[i] == 1) { cardList[i] = 14; }
                        }

                        for (int i = 0; i < 5; i++)
                        {
                            if (newList[i] == 1) { newList[i] = 14; }
                        }

                        // Both lists are sorted, so the match is on the set of numbers, not on
                        // card order.
                        cardList.Sort();
                        newList.Sort();

                        

                        if (newList[0] == cardList[0] && newList[1] == cardList[1] && newList[2] == cardList[2] &&
                            newList[3] == cardList[3] && newList[4] == cardList[4])
                        {
                            if (splitPot)
                            {
                                if (!splitPotWinners.Contains(item))
                                {
                                    splitPotWinners.Add(item);
                                   
                                }
                                
                            }
                            
                            for (int i = 0; i < 5; i++)
                            {
                                if (cardList[i] == 14) { cardList[i] = 1; }
                            }
                            for (int i = 0; i < 5; i++)
                            {
                                if (newList[i] == 14) { newList[i] = 1; }
                            }
                            listOfhands.Add(item.cardsinBestHand);
                        }

                    }
                    
                    break;

                case Hand.Pair:
                    foreach (var item in winningCards)
                    {
                        for (int i = 0; i < item.Count; i++)
                        {
                            if (item[i].number == 1) { item[i].number = 14; }
                        }
                    }


                    // The largest paired number over the tied hands is kept, so pairs of 9 and 12
                    // give 12.
                    int pairNo = 0;
                    foreach (var item in listOfList)
                    {
                        for (int i = 0; i < item.Count; i++)
                        {
                            if (item[i] == 1) { item[i] = 14; }
                        }
                        item.Sort();
                        item.Reverse();
                        for (int i = 1; i < item.Count; i++)
                        {
                            if (item[i] == item[i - 1])
                            {
                                if(item[i] > pairNo) { pairNo = item[i];  }
                                
                            }
                        }
                    }

                    List<List<CardData>> oneOrMorePair = new List<List<CardData>>();

                    // Only hands with exactly two cards of that number stay. The helper then
                    // breaks ties among them on the remaining cards and may set splitPot.
                    foreach (var item in winningCards)
                    {
                        int count = 0;
                        for (int i = 0; i < item.Count; i++)
                        {
                            if (item[i].number == pairNo) { count++; }
                        }
                        if (count == 2)
                        {
                            oneOrMorePair.Add(item);
                        }
                    }

                    List<List<int>> oneOrMorePairNos = new List<List<int>>();

                    foreach (var item in oneOrMorePair)
                    {
                        List<int> newList3 = new List<int>();
                        for (int i = 0; i < item.Count; i++)
                        {
                            newList3.Add(item[i].number);
                        }
                        oneOrMorePairNos.Add(newList3);
                    }

                    List<int> ListOfPair = ReturnHandWithHighestCardPair(oneOrMorePairNos);

                    foreach (var item in players)
                    {
                        List<int> cardList = new List<int>();
                        cardList.Add(item.cardsinBestHand[0].number);
                        cardList.Add(item.cardsinBestHand[1].number);
                        cardList.Add(item.cardsinBestHand[2].number);
                        cardList.Add(item.cardsinBestHand[3].number);
                        cardList.Add(item.cardsinBestHand[4].number);
                        for (int i = 0; i < 5; i++)
                        {
                            if (cardList[i] == 1) { cardList[i] = 14; }
                        }

                        cardList.Sort();
                        ListOfPair.Sort();

                        

                        if (ListOfPair[0] == cardList[0] && ListOfPair[1] == cardList[1] && ListOfPair[2] == cardList[2] &&
                            ListOfPair[3] == cardList[3] && ListOfPair[4] == cardList[4])
                        {
                            if (splitPot)
                            {
                                if (!splitPotWinners.Contains(item))
                                {
                                    splitPotWinners.Add(item);
                                   
                                }
                                

                            }

                            for (int i = 0; i < 5; i++)
                            {
                                if (cardList[i] == 14) { cardList[i] = 1; }
                            }
                            listOfhands.Add(item.cardsinBestHand);
                        }
                    }
                    // Turns aces back to 1 on the winning hands' cards.
                    foreach (var item in listOfhands)
                    {
                        for (int i = 0; i < item.Count; i++)
                        {
                            if (item[i].number == 14) { item[i].number = 1; }
                        }
                    }
                    break;

                case Hand.TwoPair:
                    foreach (var item in winningCards)
                    {
                        for (int i = 0; i < item.Count; i++)
                        {
                            if (item[i].number == 1) { item[i].number = 14; }
                        }
                    }

                    List<int> winningNos = new List<int>();
                    List<List<int>> pairsOfWins = new List<List<int>>();

                    // topPairNo is the highest paired number among the tied hands. Sorting each
                    // snapshot descending puts equal numbers side by side for the neighbour test.
                    int topPairNo = 0;
                    foreach (var item in listOfList)
                    {
                        for (int i = 0; i < item.Count; i++)
                        {
                            if (item[i] == 1) { item[i] = 14; }
                        }
                        item.Sort();
                        item.Reverse();
                        for (int i = 1; i < item.Count; i++)
                        {
                            if (item[i] == item[i - 1])
                            {
                                if (item[i] > topPairNo)
                                {
                                    topPairNo = item[i];
                                }
                            }
                        }

                    }

                    // pairsOfWins keeps the snapshots holding two of topPairNo. The count is
                    // checked after each card, and Contains stops a snapshot being added twice.
                    foreach (var item in listOfList)
                    {
                        int countingDuplicates = 0;
                        for (int i = 0; i < item.Count; i++)
                        {
                            if (item[i] == topPairNo)
                            {
                                countingDuplicates++;
                            }
                            if (countingDuplicates == 2 && !pairsOfWins.Contains(item))
                            {

                                pairsOfWins.Add(item);
                            }
                        }
                    }
                    // A single hand with the top pair decides it. Its sorted numbers are matched
                    // against every player, and the break then leaves the switch.
                    if(pairsOfWins.Count == 1)
                    {
                        winningNos = pairsOfWins[0];
                        winningNos.Sort();

                        foreach (var item in players)
                        {
                            List<int> currentPlayers = new List<int>();
                            currentPlayers.Add(item.cardsinBestHand[0].number);
                            currentPlayers.Add(item.cardsinBestHand[1].number);
                            currentPlayers.Add(item.cardsinBestHand[2].number);
                            currentPlayers.Add(item.cardsinBestHand[3].number);
                            currentPlayers.Add(item.cardsinBestHand[4].number);
                            currentPlayers.Sort();


                            for (int i = 0; i < 5; i++)
                            {
                                if (currentPlayers[i] == 1) { currentPlayers[i] = 14; }
                            }

                            if (winningNos[0] == currentPlayers[0] && winningNos[1] == currentPlayers[1] &&
                                winningNos[2] == currentPlayers[2] && winningNos[3] == currentPlayers[3] &&
                                winningNos[4] == currentPlayers[4])
                            {
                                if (splitPot)
                                {
                                    if (!splitPotWinners.Contains(item))
                                    {
                                        splitPotWinners.Add(item);

                                    }
                                   
                                }
                                for (int i = 0; i < 5; i++)
                                {
                                    if (currentPlayers[i] == 14) { currentPlayers[i] = 1; }
                                }
                                listOfhands.Add(item.cardsinBestHand);
                            }

                            foreach (var item2 in listOfhands)
                            {
                                for (int i = 0; i < item2.Count; i++)
                                {
                                    if (item2[i].number == 14) { item2[i].number = 1; }
                                }
                            }
                        }
                        break;
                    }
                    // Otherwise each remaining hand's second pair is found: the first adjacent
                    // equal numbers in the descending snapshot that are not topPairNo. [13, 13, 7,
                    // 7, 4] gives 7 and [13, 13, 9, 4, 4] gives 4. lowestPair keeps its value from
                    // one hand to the next.
                    List<int> pairsOfNos = new List<int>();
                    int lowestPair = 0;
                    foreach (var item in new List<List<int>>(pairsOfWins))
                    {
                        item.Sort();
                        item.Reverse();
                        for (int i = 0; i < item.Count; i++)
                        {
                            if (item[i] == item[i + 1])
                            {
                                if (item[i] != topPairNo)
                                {
                                    lowestPair = item[i];
                                    break;
                                }

                            }
                        }
                        pairsOfNos.Add(lowestPair);
                        
                    }
                    
                    // After sorting, highestPair is the largest second pair among the hands that
                    // share the top pair.
                    pairsOfNos.Sort();
                    int highestPair = pairsOfNos[pairsOfNos.Count - 1];
                   
                   

                    // winningsHand keeps hands holding two cards of highestPair; a single such
                    // hand wins the same way as above.
                    List<List<int>> winningsHand = new List<List<int>>();
                    foreach (var item in pairsOfWins)
                    {
                        int count = 0;
                        for (int i = 0; i < item.Count; i++)
                        {
                            if (item[i] == highestPair)
                            {
                                count++;


                            }
                            if (count == 2 && !winningsHand.Contains(item))
                            {
                                winningsHand.Add(item);


                            }
                        }
                    }
                    if (winningsHand.Count == 1)
                    {
                        winningNos = winningsHand[0];

                        winningNos.Sort();



                        foreach (var item in players)
                        {
                            List<int> currentPlayers = new List<int>();
                            currentPlayers.Add(item.cardsinBestHand[0].number);
                            currentPlayers.Add(item.cardsinBestHand[1].number);
                            currentPlayers.Add(item.cardsinBestHand[2].number);
                            currentPlayers.Add(item.cardsinBestHand[3].number);
                            currentPlayers.Add(item.cardsinBestHand[4].number);
                            currentPlayers.Sort();


                            for (int i = 0; i < 5; i++)
                            {
                                if (currentPlayers[i] == 1) { currentPlayers[i] = 14; }
                            }

                            if (winningNos[0] == currentPlayers[0] && winningNos[1] == currentPlayers[1] &&
                                winningNos[2] == currentPlayers[2] && winningNos[3] == currentPlayers[3] &&
                                winningNos[4] == currentPlayers[4])
                            {
                                if (splitPot)
                                {
                                    if (!splitPotWinners.Contains(item))
                                    {
                                        splitPotWinners.Add(item);

                                    }
                                   

                                }
                                for (int i = 0; i < 5; i++)
                                {
                                    if (currentPlayers[i] == 14) { currentPlayers[i] = 1; }
                                }
                                listOfhands.Add(item.cardsinBestHand);
                            }

                            foreach (var item2 in listOfhands)
                            {
                                for (int i = 0; i < item2.Count; i++)
                                {
                                    if (item2[i].number == 14) { item2[i].number = 1; }
                                }
                            }
                        }
                        foreach (var item in listOfhands)
                        {
                            for (int i = 0; i < item.Count; i++)
                            {
                                if (item[i].number == 14) { item[i].number = 1; }
                            }
                        }
                        break;
                    }
                    // With both pairs tied, the fifth card decides. Every number of the remaining
                    // hands other than the two pair numbers is gathered and sorted descending, and
                    // the first hand holding the largest becomes winningNos. For example, [13, 13,
                    // 7, 7, 4] and [13, 13, 7, 7, 9] leave 4 and 9, so the hand with 9 wins.
                    List<int> highestSingle = new List<int>();

                    foreach (var item in winningsHand)
                    {
                       
                        foreach (var item2 in item)
                        {
                            highestSingle.Add(item2);
                        }
                        

                    }

                    List<int> winningSingles = new List<int>();

                    foreach (var item in highestSingle)
                    {
                        if (item != topPairNo && item != highestPair)
                        {
                            winningSingles.Add(item);
                        }

                    }
                    
                    winningSingles.Sort();
                    winningSingles.Reverse();
                    
                    foreach (var item in winningsHand)
                    {
                        if (item.Contains(winningSingles[0]))
                        {
                            winningNos = item;
                            break;

                        }
                    }
                    

                    // matchCount counts players whose sorted numbers equal winningNos. Two or more
                    // mean a split, which is set before the next loop so those players reach
                    // splitPotWinners.
                    int matchCount = 0;
                    foreach (var item in players)
                    {
                        List<int> currentPlayers = new List<int>();
                        currentPlayers.Add(item.cardsinBestHand[0].number);
                        currentPlayers.Add(item.cardsinBestHand[1].number);
                        currentPlayers.Add(item.cardsinBestHand[2].number);
                        currentPlayers.Add(item.cardsinBestHand[3].number);
                        currentPlayers.Add(item.cardsinBestHand[4].number);
                        currentPlayers.Sort();
                        for (int i = 0; i < 5; i++)
                        {
                            if (currentPlayers[i] == 1) { currentPlayers[i] = 14; }
                        }
                        winningNos.Sort();
                        if (winningNos[0] == currentPlayers[0] && winningNos[1] == currentPlayers[1] &&
                            winningNos[2] == currentPlayers[2] && winningNos[3] == currentPlayers[3] &&
                            winningNos[4] == currentPlayers[4])
                        {
                            matchCount++;

                        }
                    }
                    if (matchCount > 1)
                    {
                        splitPot = true;
                    }

                    foreach (var item in players)
                    {
                        List<int> currentPlayers = new List<int>();
                        currentPlayers.Add(item.cardsinBestHand[0].number);
                        currentPlayers.Add(item.cardsinBestHand[1].number);
                        currentPlayers.Add(item.cardsinBestHand[2].number);
                        currentPlayers.Add(item.cardsinBestHand[3].number);
                        currentPlayers.Add(item.cardsinBestHand[4].number);
                        currentPlayers.Sort();


                        for (int i = 0; i < 5; i++)
                        {
                            if (currentPlayers[i] == 1) { currentPlayers[i] = 14; }
                        }

                        winningNos.Sort();
                        if (winningNos[0] == currentPlayers[0] && winningNos[1] == currentPlayers[1] &&
                            winningNos[2] == currentPlayers[2] && winningNos[3] == currentPlayers[3] &&
                            winningNos[4] == currentPlayers[4])
                        {
                            if (splitPot)
                            {
                                if (!splitPotWinners.Contains(item))
                                {
                                    splitPotWinners.Add(item);

                                }
                                

                            }
                            for (int i = 0; i < 5; i++)
                            {
                                if (currentPlayers[i] == 14) { currentPlayers[i] = 1; }
                            }
                            listOfhands.Add(item.cardsinBestHand);

                        }

                    }
                    foreach (var item in listOfhands)
                    {
                        for (int i = 0; i < item.Count; i++)
                        {
                            if (item[i].number == 14) { item[i].number = 1; }
                        }
                    }

                    break;

                case Hand.ThreeOfAKind:

                    foreach (var item in winningCards)
                    {
                        for (int i = 0; i < item.Count; i++)
                        {
                            if (item[i].number == 1) { item[i].number = 14; }
                        }
                    }
                    

                    // threeOfAKindNo ends as the number with three or more copies in the last
                    // snapshot scanned.
                    int threeOfAKindNo = 0;
                    foreach (var item in listOfList)
                    {
                        for (int i = 0; i < item.Count; i++)
                        {
                            if (item[i] == 1) { item[i] = 14; }
                        }
                        for (int j = 0; j < 14; j++)
                        {
                            int count = 0;
                            for (int i = 0; i < item.Count; i++)
                            {
                                if (item[i] == j + 1)
                                {
                                    count++;
                                    if (count > 2)
                                    {
                                        threeOfAKindNo = item[i];
                                    }
                                }
                            }
                        }
                    }

                    // Hands with exactly three of that number go on as number lists to the helper,
                    // which decides on their two other cards.
                    List<List<CardData>> newListOfCardData2 = new List<List<CardData>>();

                    foreach (var item in winningCards)
                    {
                        int count = 0;
                        for (int i = 0; i < item.Count; i++)
                        {
                            if (item[i].number == threeOfAKindNo) { count++; }
                        }
                        if (count == 3)
                        {
                            newListOfCardData2.Add(item);
                        }
                    }

                    List<List<int>> NewList = new List<List<int>>();

                    foreach (var item in newListOfCardData2)
                    {
                        List<int> newList2 = new List<int>();
                        for (int i = 0; i < item.Count; i++)
                        {
                            newList2.Add(item[i].number);
                        }
                        NewList.Add(newList2);
                    }
                    List<int> NewList2 = ReturnHandWithHighestCardPair(NewList);

                    foreach (var item in players)
                    {
                        List<int> cardList = new List<int>();
                        cardList.Add(item.cardsinBestHand[0].number);
                        cardList.Add(item.cardsinBestHand[1].number);
                        cardList.Add(item.cardsinBestHand[2].number);
                        cardList.Add(item.cardsinBestHand[3].number);
                        cardList.Add(item.cardsinBestHand[4].number);
                        for (int i = 0; i < 5; i++)
                        {
                            if (cardList[i] == 1) { cardList[i] = 14; }
                        }
                        cardList.Sort();
                        NewList2.Sort();

                        if (NewList2[0] == cardList[0] && NewList2[1] == cardList[1] && NewList2[2] == cardList[2] &&
                            NewList2[3] == cardList[3] && NewList2[4] == cardList[4])
                        {
                            if (splitPot)
                            {
                                if (!splitPotWinners.Contains(item))
                                {
                                    splitPotWinners.Add(item);

                                }
                                

                            }
                            for (int i = 0; i < 5; i++)
                            {
                                if (cardList[i] == 14) { cardList[i] = 1; }
                            }

                            listOfhands.Add(item.cardsinBestHand);
                        }

                    }
                    // Turns aces back to 1 on every tied player's cards.
                    foreach (var item2 in winningCards)
                    {
                        for (int i = 0; i < item2.Count; i++)
                        {
                            if (item2[i].number == 14) { item2[i].number = 1; }
                        }
                    }
                    break;



                case Hand.Straight:
                    // Ace-high straights (1, 10, 11, 12, 13 in the sorted snapshot) are added
                    // first; in this case the ace stays 1 on the cards.
                    for (int i = 0; i < listOfList.Count; i++)
                    {
                        listOfList[i].Sort();

                        if (listOfList[i][0] == 1 && listOfList[i][1] == 10 && listOfList[i][2] == 11 && listOfList[i][3] == 12 && listOfList[i][4] == 13)
                        {
                            listOfhands.Add(winningCards[i]);


                        }
                    }

                    // As in CompareListOfSameHands, the last sorted entry is the top card of the
                    // best straight, written 14 for ace-high. Hands holding a card with that
                    // number are added; a top of 14 matches no card, which leaves only the
                    // ace-high hands added above.
                    List<int> listOfHighestStraight = ReturnNosInStraight(listOfList);
                    listOfHighestStraight.Sort();

                    List<List<CardData>> highestStraight = new List<List<CardData>>();
                    foreach (var item in winningCards)
                    {
                        for (int i = 0; i < item.Count; i++)
                        {
                            if (item[i].number == listOfHighestStraight[listOfHighestStraight.Count - 1])
                            {
                                listOfhands.Add(item);
                            }
                        }

                    }

                    // More than one hand means a split. The numbers of all listed hands are pooled
                    // in descending order, and each straight player whose own top and bottom cards
                    // equal the pool's first and last joins splitPotWinners. Two 6-to-10 straights
                    // pool to 10 first and 6 last, so both [10, 9, 8, 7, 6] players match.
                    if (listOfhands.Count > 1)
                    {
                        splitPot = true;

                        List<int> highestStraightStrHand = new List<int>();

                        for (int i = 0; i < listOfhands.Count; i++)
                        {
                            highestStraightStrHand.Add(listOfhands[i][0].number);
                            highestStraightStrHand.Add(listOfhands[i][1].number);
                            highestStraightStrHand.Add(listOfhands[i][2].number);
                            highestStraightStrHand.Add(listOfhands[i][3].number);
                            highestStraightStrHand.Add(listOfhands[i][4].number);
                        }

                        highestStraightStrHand.Sort();
                        highestStraightStrHand.Reverse();

                        foreach (var item in players)
                        {
                            List<int> currentPlayers = new List<int>();
                            currentPlayers.Add(item.cardsinBestHand[0].number);
                            currentPlayers.Add(item.cardsinBestHand[1].number);
                            currentPlayers.Add(item.cardsinBestHand[2].number);
                            currentPlayers.Add(item.cardsinBestHand[3].number);
                            currentPlayers.Add(item.cardsinBestHand[4].number);
                            currentPlayers.Sort();
                            currentPlayers.Reverse();



                            if (item.hand == Hand.Straight)
                            {
                                if (currentPlayers[0] == highestStraightStrHand[0] && currentPlayers[4] == highestStraightStrHand[highestStraightStrHand.Count - 1])
                                {
                                    if (!splitPotWinners.Contains(item))
                                    {
                                        splitPotWinners.Add(item);

                                    }
                                    
                                }
                            }

                        }
                    }

                    break;

                case Hand.Flush:

                    // The distinct numbers of the tied flushes, with aces moved to 14 and then
                    // sorted, put the highest flush card last.
                    List<int> allHighestNumbersInFlushes = ListWithHighestNos(listOfList);
                    List<List<CardData>> flushWinners = new List<List<CardData>>();
                    for (int i = 0; i < allHighestNumbersInFlushes.Count; i++)
                    {
                        if (allHighestNumbersInFlushes[i] == 1)
                        {
                            allHighestNumbersInFlushes[i] = 14;
                        }

                    }
                    allHighestNumbersInFlushes.Sort();

                    // Aces are rewritten on the cards first. Each flush holding that top card then
                    // goes to the helper to be compared on its lower cards.
                    foreach (var item in winningCards)
                    {
                        for (int i = 0; i < item.Count; i++)
                        {
                            if (item[i].number == 1) { item[i].number = 14; }
                        }
                        for (int i = 0; i < item.Count; i++)
                        {
                            if (item[i].number == allHighestNumbersInFlushes[allHighestNumbersInFlushes.Count - 1])
                            {
                                flushWinners.Add(item);
                                
                            }
                        }
                    }
                   

                    List<List<int>> noList4 = new List<List<int>>();

                    foreach (var item in flushWinners)
                    {
                        List<int> newList3 = new List<int>();
                        for (int i = 0; i < item.Count; i++)
                        {
                            newList3.Add(item[i].number);
                        }
                        noList4.Add(newList3);
                    }

                    // winnerList is sorted so it lines up with each player's sorted numbers.
                    List<int> winnerList = ReturnHandWithHighestCardPair(noList4);
                    winnerList.Sort();

                    foreach (var item in players)
                    {
                        List<int> currentPlayers = new List<int>();
                        currentPlayers.Add(item.cardsinBestHand[0].number);
                        currentPlayers.Add(item.cardsinBestHand[1].number);
                        currentPlayers.Add(item.cardsinBestHand[2].number);
                        currentPlayers.Add(item.cardsinBestHand[3].number);
                        currentPlayers.Add(item.cardsinBestHand[4].number);

                        for (int i = 0; i < 5; i++)
                        {
                            if (currentPlayers[i] == 1) { currentPlayers[i] = 14; }
                        }


                        currentPlayers.Sort();


                        if (winnerList[0] == currentPlayers[0] && winnerList[1] == currentPlayers[1] &&
                            winnerList[2] == currentPlayers[2] && winnerList[3] == currentPlayers[3] &&
                            winnerList[4] == currentPlayers[4])
                        {
                            if (splitPot)
                            {
                                if (!splitPotWinners.Contains(item))
                                {
                                    splitPotWinners.Add(item);

                                }
                                

                            }
                            for (int i = 0; i < 5; i++)
                            {
                                if (currentPlayers[i] == 14) { currentPlayers[i] = 1; }
                            }
                            listOfhands.Add(item.cardsinBestHand);

                        }

                        foreach (var item2 in winningCards)
                        {
                            for (int i = 0; i < item2.Count; i++)
                            {
                                if (item2[i].number == 14) { item2[i].number = 1; }
                            }
                        }
                    }
                    // Turns aces back to 1 on every tied player's cards.
                    foreach (var item3 in winningCards)
                    {
                        for (int i = 0; i < item3.Count; i++)
                        {
                            if (item3[i].number == 14) { item3[i].number = 1; }
                        }
                    }

                    break;

                case Hand.FullHouse:
                    foreach (var item in winningCards)
                    {
                        for (int i = 0; i < item.Count; i++)
                        {
                            if (item[i].number == 1) { item[i].number = 14; }
                        }
                    }
                    // tripleList gets a number once for each copy past the second in a snapshot. j
                    // runs to 14, so an ace counted as 14 is covered.
                    List<int> tripleList = new List<int>();


                    foreach (var item in listOfList)
                    {
                        for (int i = 0; i < item.Count; i++)
                        {
                            if (item[i] == 1) { item[i] = 14; }
                        }
                        for (int j = 0; j < 15; j++)
                        {
                            int count = 0;
                            for (int i = 0; i < item.Count; i++)
                            {
                                if (item[i] == j + 1)
                                {
                                    count++;
                                    if (count > 2)
                                    {
                                        tripleList.Add(item[i]);
                                    }


                                }

                            }

                        }
                    }


                    tripleList.Sort();
                    // The largest entry is the best three-card part among the tied full houses.
                    int highestNumber = tripleList[tripleList.Count - 1];
                    

                    // Keeps the hands whose three-card part is that number.
                    List<List<CardData>> listOfListOfHigestTripleNumbers = new List<List<CardData>>();
                    foreach (var item in winningCards)
                    {
                        int count = 0;
                        for (int i = 0; i < item.Count; i++)
                        {
                            if (item[i].number == highestNumber) { count++; }
                        }
                        if (count == 3)
                        {
                            listOfListOfHigestTripleNumbers.Add(item);
                        }
                    }

                    List<List<int>> NoList5 = new List<List<int>>();

                    foreach (var item in listOfListOfHigestTripleNumbers)
                    {
                        List<int> newList3 = new List<int>();

                        for (int i = 0; i < item.Count; i++)
                        {
                            newList3.Add(item[i].number);
                        }
                        NoList5.Add(newList3);
                    }
                    List<int> ListWithHighestPair = new List<int>();

                    // With several such hands, the helper separates them by their pair. For
                    // example, [10, 10, 10, 4, 4] and [10, 10, 10, 6, 6] part at 6. A single hand
                    // wins outright without a split test.
                    if (NoList5.Count > 1)
                    {
                        ListWithHighestPair = ReturnHandWithHighestCardPair(NoList5);
                    }
                    else { ListWithHighestPair = NoList5[0]; }

                    

                    ListWithHighestPair.Sort();
                    foreach (var item in players)
                    {
                        List<int> currentPlayers = new List<int>();
                        currentPlayers.Add(item.cardsinBestHand[0].number);
                        currentPlayers.Add(item.cardsinBestHand[1].number);
                        currentPlayers.Add(item.cardsinBestHand[2].number);
                        currentPlayers.Add(item.cardsinBestHand[3].number);
                        currentPlayers.Add(item.cardsinBestHand[4].number);

                        currentPlayers.Sort();

                        for (int i = 0; i < 5; i++)
                        {
                            if (currentPlayers[i] == 1) { currentPlayers[i] = 14; }
                        }


                        if (ListWithHighestPair[0] == currentPlayers[0] && ListWithHighestPair[1] == currentPlayers[1] &&
                            ListWithHighestPair[2] == currentPlayers[2] && ListWithHighestPair[3] == currentPlayers[3] &&
                            ListWithHighestPair[4] == currentPlayers[4])
                        {
                            if (splitPot)
                            {
                                if (!splitPotWinners.Contains(item))
                                {
                                    splitPotWinners.Add(item);

                                }
                                

                            }
                            for (int i = 0; i < 5; i++)
                            {
                                if (currentPlayers[i] == 14) { currentPlayers[i] = 1; }
                            }
                            listOfhands.Add(item.cardsinBestHand);

                        }
                        foreach (var item2 in listOfhands)
                        {
                            for (int i = 0; i < item2.Count; i++)
                            {
                                if (item2[i].number == 14) { item2[i].number = 1; }
                            }
                        }
                    }
                    foreach (var item in winningCards)
                    {
                        for (int i = 0; i < item.Count; i++)
                        {
                            if (item[i].number == 14) { item[i].number = 1; }
                        }
                    }
                    break;

                case Hand.FourOfAKind:

                    foreach (var item in winningCards)
                    {
                        for (int i = 0; i < item.Count; i++)
                        {
                            if (item[i].number == 1) { item[i].number = 14; }
                        }
                    }
                   

                    // The same scan as the three-of-a-kind case with four copies. The helper then
                    // compares the fifth card of hands sharing those four.
                    int fourOfAKindNo = 0;
                    foreach (var item in listOfList)
                    {
                        for (int i = 0; i < item.Count; i++)
                        {
                            if (item[i] == 1) { item[i] = 14; }
                        }
                        for (int j = 0; j < 14; j++)
                        {
                            int count = 0;
                            for (int i = 0; i < item.Count; i++)
                            {
                                if (item[i] == j + 1)
                                {
                                    count++;
                                    if (count > 3)
                                    {
                                        fourOfAKindNo = item[i];
                                    }
                                }

                            }
                        }
                    }
                    List<List<CardData>> newListOfCardData3 = new List<List<CardData>>();
                    foreach (var item in winningCards)
                    {
                        int count = 0;
                        for (int i = 0; i < item.Count; i++)
                        {
                            if (item[i].number == fourOfAKindNo) { count++; }
                        }
                        if (count == 4)
                        {
                            newListOfCardData3.Add(item);
                        }
                    }

                    List<List<int>> listOfnumbers2 = new List<List<int>>();

                    foreach (var item in newListOfCardData3)
                    {
                        List<int> newList3 = new List<int>();

                        for (int i = 0; i < item.Count; i++)
                        {
                            newList3.Add(item[i].number);
                        }
                        listOfnumbers2.Add(newList3);
                    }

                    List<int> winnersHand2 = ReturnHandWithHighestCardPair(listOfnumbers2);
                    

                    winnersHand2.Sort();
                    foreach (var item in players)
                    {
                        List<int> currentPlayers = new List<int>();
                        currentPlayers.Add(item.cardsinBestHand[0].number);
                        currentPlayers.Add(item.cardsinBestHand[1].number);
                        currentPlayers.Add(item.cardsinBestHand[2].number);
                        currentPlayers.Add(item.cardsinBestHand[3].number);
                        currentPlayers.Add(item.cardsinBestHand[4].number);

                        currentPlayers.Sort();

                        for (int i = 0; i < 5; i++)
                        {
                            if (currentPlayers[i] == 1) { currentPlayers[i] = 14; }
                        }

                        if (winnersHand2[0] == currentPlayers[0] && winnersHand2[1] == currentPlayers[1] &&
                            winnersHand2[2] == currentPlayers[2] && winnersHand2[3] == currentPlayers[3] &&
                            winnersHand2[4] == currentPlayers[4])
                        {
                            if (splitPot)
                            {
                                if (!splitPotWinners.Contains(item))
                                {
                                    splitPotWinners.Add(item);

                                }
                                
                            }


                            for (int i = 0; i < 5; i++)
                            {
                                if (currentPlayers[i] == 14) { currentPlayers[i] = 1; }
                            }
                            listOfhands.Add(item.cardsinBestHand);

                        }
                    }

                    foreach (var item in winningCards)
                    {
                        for (int i = 0; i < item.Count; i++)
                        {
                            if (item[i].number == 14) { item[i].number = 1; }
                        }
                    }



                    break;


                case Hand.StraightFlush:
                    // The highest card over the tied hands, with the ace as 1, sets the winning
                    // run from highestCard - 4 to highestCard. Every tied hand with exactly that
                    // run is added.
                    int highestCard = 0;
                    foreach (var item in winningCards)
                    {
                        if (item.Max(x => x.number) > highestCard)
                        {
                            highestCard = item.Max(x => x.number);
                        }
                    }
                    for (int i = 0; i < listOfList.Count; i++)
                    {
                        listOfList[i].Sort();
                        if (listOfList[i][0] == highestCard - 4 && listOfList[i][1] == highestCard - 3 && listOfList[i][2] == highestCard - 2
                            && listOfList[i][3] == highestCard - 1 && listOfList[i][4] == highestCard)
                        {
                            listOfhands.Add(winningCards[i]);
                        }

                    }
                    break;


                // Every royal flush has the same numbers, so the first tied hand is returned.
                case Hand.RoyalFlush:
                    listOfhands.Add(winningCards[0]);
                    break;
            }


        }

        // Without a split, bc.winner becomes the player whose cardsinBestHand is the same list
        // object as the first winning hand, since == on lists compares references. With a split,
        // splitPotWinners are copied into bc.splitPotwinners without duplicates.
        foreach (var item in players)
        {
            if (splitPot == false && item.cardsinBestHand == listOfhands[0])
            {
                
                
                bc.winner = item;
            }

            if (splitPot == true)
            {
                string name = "split pot ";
                foreach (var item2 in splitPotWinners)
                {
                    name += (item2.playerName + " ");
                    if (!bc.splitPotwinners.Contains(item2))
                    {
                        bc.splitPotwinners.Add(item2);


                    }

                }


            }
        }
        return listOfhands;
    }

    /// <summary>
    /// True when any two neighbouring hands in the list, compared as numbers sorted high to low,
    /// are equal in all five places. Suits are ignored and only neighbours are compared, so hands
    /// A, B, A with B different give false.
    /// </summary>
    public bool CheckForSplitPot(List<List<CardData>> list)
    {
        bool splitpot = false;

        List<List<int>> numberLists = new List<List<int>>();

        foreach (var item in list)
        {
            List<int> newlist = new List<int>();
            for (int i = 0; i < item.Count; i++)
            {
                newlist.Add(item[i].number);
            }
            numberLists.Add(newlist);
        }

        foreach (var item in numberLists)
        {
            item.Sort();
            item.Reverse();
        }

        // Fewer than two hands give no pairs to compare, and the result stays false.
        for(int i = 0; i < numberLists.Count - 1; i++)
        {
            if (numberLists[i][0] == numberLists[i+1][0] && numberLists[i][1] == numberLists[i+1][1] &&
                numberLists[i][2] == numberLists[i+1][2] && numberLists[i][3] == numberLists[i+1][3] &&
                numberLists[i][4] == numberLists[i+1][4])
            {
                splitpot = true;
            }
        }

        return splitpot;
    }

    /// <summary>
    /// Uses the same neighbour comparison with numbers sorted low to high. Returns the earlier hand
    /// of the last equal neighbouring pair, or an empty list when none match. The local winningHand
    /// hides the field of the same name, which stays unchanged.
    /// </summary>
    public List<CardData> SplitPotWinnningHand(List<List<CardData>> list)
    {
        List<CardData> winningHand = new List<CardData>();

        List<List<int>> numberLists = new List<List<int>>();

        foreach (var item in list)
        {
            List<int> newlist = new List<int>();
            for (int i = 0; i < item.Count; i++)
            {
                newlist.Add(item[i].number);
            }
            numberLists.Add(newlist);
        }

        foreach (var item in numberLists)
        {
            item.Sort();
        }

        for (int i = 0; i < numberLists.Count - 1; i++)
        {
            if (numberLists[i][0] == numberLists[i + 1][0] && numberLists[i][1] == numberLists[i + 1][1] &&
                numberLists[i][2] == numberLists[i + 1][2] && numberLists[i][3] == numberLists[i + 1][3] &&
                numberLists[i][4] == numberLists[i + 1][4])
            {
                winningHand = list[i];
            }
        }

        return winningHand;
    }

    /// <summary>
    /// Ends the round by clearing the countdown flag. If nobody is all in, it works out the winners
    /// from bc.playersInRound, stores the first winning hand in winningHand and shows the split or
    /// single winner panel. If someone is all in, it starts bc's AllInFinishRoundBetter coroutine
    /// on this component instead.
    /// </summary>
    public void FindWinnerTestButton()
    {
        
        
        buic.countdownTimerOn = false;
        if (!bc.someoneIsAllIn)
        { 
            List<List<CardData>> list = AndTheWinnerIsBetter(bc.playersInRound);

            // list[0] needs at least one winning hand to have been returned.
            winningHand = list[0];

            // splitPot was reset and possibly set by the call above, so it reflects this showdown
            // only.
            if (splitPot)
            {
                
                duic.ShowWinnerInfoPanelSplitPot(splitPotWinners);
            }
            else
            {
                duic.ShowWinnerInfoPanel(bc.winner);
            }

        }
        else
        {
            StartCoroutine(bc.AllInFinishRoundBetter());
        }
   
    }

    /// <summary>
    /// The 21 ways to choose five positions of seven, in lexicographic order. Each array holds
    /// ascending indexes into the seven-card hand, and its position in sevenCardsCombinations is
    /// the index GetBestHand tracks in pointsCopy.
    /// </summary>
    private List<int[]> sevenCardsCombinations = new List<int[]>();
    int[] scc1 = new int[] { 0, 1, 2, 3, 4 };
    int[] scc2 = new int[] { 0, 1, 2, 3, 5 };
    int[] scc3 = new int[] { 0, 1, 2, 3, 6 };
    int[] scc4 = new int[] { 0, 1, 2, 4, 5 };
    int[] scc5 = new int[] { 0, 1, 2, 4, 6 };
    int[] scc6 = new int[] { 0, 1, 2, 5, 6 };
    int[] scc7 = new int[] { 0, 1, 3, 4, 5 };
    int[] scc8 = new int[] { 0, 1, 3, 4, 6 };
    int[] scc9 = new int[] { 0, 1, 3, 5, 6 };
    int[] scc10= new int[] { 0, 1, 4, 5, 6 };
    int[] scc11 = new int[] { 0, 2, 3, 4, 5 };
    int[] scc12 = new int[] { 0, 2, 3, 4, 6 };
    int[] scc13 = new int[] { 0, 2, 3, 5, 6 };
    int[] scc14 = new int[] { 0, 2, 4, 5, 6 };
    int[] scc15 = new int[] { 0, 3, 4, 5, 6 };
    int[] scc16 = new int[] { 1, 2, 3, 4, 5 };
    int[] scc17 = new int[] { 1, 2, 3, 4, 6 };
    int[] scc18 = new int[] { 1, 2, 3, 5, 6 };
    int[] scc19 = new int[] { 1, 2, 4, 5, 6 };
    int[] scc20 = new int[] { 1, 3, 4, 5, 6 };
    int[] scc21 = new int[] { 2, 3, 4, 5, 6 };

    /// <summary>
    /// Each tuple leaves out one of the six positions, from position 5 in sixcc1 down to position 0
    /// in sixcc6.
    /// </summary>
    private List<int[]> SixCardCombinations = new List<int[]>();
    int[] sixcc1 = new int[] { 0, 1, 2, 3, 4 };
    int[] sixcc2 = new int[] { 0, 1, 2, 3, 5 };
    int[] sixcc3 = new int[] { 0, 1, 2, 4, 5 };
    int[] sixcc4 = new int[] { 0, 1, 3, 4, 5 };
    int[] sixcc5 = new int[] { 0, 2, 3, 4, 5 };
    int[] sixcc6 = new int[] { 1, 2, 3, 4, 5 };
}
