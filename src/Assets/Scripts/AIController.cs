/*
 * Chooses and carries out a betting action for the player whose turn it is in a hold'em style hand
 * (preflop, flop, turn, river). MakeDecision picks a street handler by bc.bettingRound, and on the
 * flop and turn it first records every current player's hand rank so the turn logic can tell
 * whether a hand improved. Each handler reads bc.currentPlayer, bc.currentBetSize and bc.pot, then
 * calls one of bc.Check, Bet, Call, Fold or AllIn and finishes with NextPerson, which passes the
 * turn on and starts the next turn coroutine. When a bet has to be faced on the flop or turn,
 * DecideWhetherToCall weighs CalculateOutOdds against CalcluatePotOdds. The Player flags
 * raisedPreflop, betThisRound and betOnTurn are set on earlier streets and read by the later ones.
 */
using System.Collections.Generic;
using UnityEngine;

public class AIController : MonoBehaviour
{
    //This class contains all of the possible ai decision trees for all situations. It takes in Ai player defined in a player controller class
    //As well as all of the tools necessary to decide upon an action to take. From this it either invokes the methods to take a betting action
    //such as calling or folding orit makes calles to the board controller to request information about the situation, for example to determine
    //a hand's strength or it's drawing potential.


    public PlayerController pc;
    public GameController gc;
    public BettingController bc;
    public OddsDict od;
    public OutCalculator oc;
    public CardController cc;
    public BettingUIController buic;

    /// <summary>
    /// Entry point for one decision: resets the betting UI timer, then runs the handler for the
    /// current street. Every handler path ends in NextPerson, so one call here normally leads to
    /// the next player's turn.
    /// </summary>
    public void MakeDecision()
    {
       
        cc.Test();
        buic.ResetTimer();
        
        // bettingRound 0 to 3 maps to preflop, flop, turn and river; any other value matches no
        // case and no action is taken.
        switch (bc.bettingRound)
        {
            case 0:
                    DecidePreflop();
                break;
            case 1:
                    cc.Test();
                    // Flop hand ranks are stored before the flop decision so DecideOnTurn can
                    // later compare handOnTurn with handOnFlop. This runs again on every flop
                    // decision, so the stored value is always the rank at the latest flop call.
                    StoreFlopHands();
                    oc.CalculateOuts();
                    DecideOnFlop();
                break;
            case 2:
                    cc.Test();
                    // Turn ranks must be stored before DecideOnTurn reads handOnTurn; otherwise
                    // the comparison would use the value left from an earlier hand.
                    StoreTurnHands();
                    DecideOnTurn();
                break;              
            case 3:
                    cc.Test();
                    DecideOnRiver();
                break;
        }
    }
    
    /// <summary>
    /// Stores the Hand enum of every player in gc.currentPlayers as an int, not just the deciding
    /// player, so each player's flop rank exists when that player later acts on the turn.
    /// </summary>
    void StoreFlopHands()
    {
        foreach (Player p in gc.currentPlayers)
        {
            p.handOnFlop = (int)p.hand;
        }
    }
    /// <summary>
    /// Same snapshot as StoreFlopHands, written to handOnTurn for every current player.
    /// </summary>
    void StoreTurnHands()
    {
        foreach (Player p in gc.currentPlayers)
        {
            p.handOnTurn = (int)p.hand;
        }
    }

    /// <summary>
    /// River logic. With no bet to face, a strong hand or a preflop raiser who already bet this
    /// round makes a value bet. Facing a bet, it calls only with a strong hand, on a Crazy
    /// bluff-catch roll, or when no bettor looks aggressive.
    /// </summary>
    public void DecideOnRiver()
    {
        if (bc.currentBetSize == 0)
        {
            // "Strong" means a rank at or above ThreeOfAKind in the Hand enum's order. The second
            // clause lets a preflop raiser who has bet this round keep betting without a made
            // hand.
            if (bc.currentPlayer.hand >= Hand.ThreeOfAKind || (bc.currentPlayer.raisedPreflop && bc.currentPlayer.betThisRound))
            {

                // pot is an int, so both bounds use integer division and the int Random.Range
                // excludes its upper bound. For example, pot 90 gives a range of 45 to 59.
                int betSize = Mathf.RoundToInt(Random.Range(bc.pot/2, (bc.pot/3)*2));

                // A bet that would take the whole stack is never placed with Bet. The player
                // either moves all in or backs off to a check.
                if (betSize >= bc.currentPlayer.money)
                {
                    //if bet, deciding whether to allIn or just check
                   
                    int betCheck = Random.Range(0, 9);
                    // Random.Range(0, 9) yields 0 to 8, so a Crazy player goes all in on 6, 7 or 8
                    // (3 in 9). An Aggressive player always goes all in, and every other type
                    // checks.
                    if ((bc.currentPlayer.playerType == PlayerType.Crazy && betCheck > 5) || (bc.currentPlayer.playerType == PlayerType.Aggressive))
                    {
                        
                        bc.AllIn();
                        NextPerson();
                        return;
                    }
                    else
                    {
                        bc.Check();
                        NextPerson();
                        return;  
                    }
                }
                else
                {
                    bc.Bet(betSize);
                    // Each Bet in this class is followed by bc.UpdateBettingCompleteDict(); the
                    // AllIn, Check, Call and Fold paths do not make this call.
                    bc.UpdateBettingCompleteDict();                  
                    NextPerson();
                }
            }
            else
            {                
                bc.Check();
                NextPerson();
            }
        }
        else
        {
            // Scans only bettingCompleteDict entries whose value is true and flags the round as
            // aggressive if any such player fits either test below.
            bool anyAggressiveBets = false;
            int bluffCatch = Random.Range(0, 9);
            List<int> bettingSituations = new List<int>();
            foreach (KeyValuePair<Player, bool> entry in bc.bettingCompleteDict)
            {
                if (entry.Value)
                {
                    // A player counts as aggressive when they raised preflop, bet this round and
                    // bet on the turn, or when they have lost more than 70% of their starting
                    // stack. Example: start 1000 and money 250 means 750 lost, which is more than
                    // 700, so the player is flagged.
                    if ((entry.Key.raisedPreflop && entry.Key.betThisRound && entry.Key.betOnTurn) || (entry.Key.moneyAtStartOfHand * 0.7f) < (entry.Key.moneyAtStartOfHand - entry.Key.money))
                    {
                        anyAggressiveBets = true;                   
                    }                  
                }      
            }
            // Calls with ThreeOfAKind or better, on a Crazy roll of 6 to 8, or whenever nobody
            // flagged as aggressive is involved; otherwise folds.
            if (bc.currentPlayer.hand >= Hand.ThreeOfAKind || (bc.currentPlayer.playerType == PlayerType.Crazy && bluffCatch > 5) || anyAggressiveBets == false)
            {
                bc.Call();
                NextPerson();
            }
            else
            {
                bc.Fold();
                NextPerson();
            }
        }
    }
    /// <summary>
    /// Turn logic. Made hands and preflop raisers who bet bet 1/2 to 2/3 of the pot. Other hands
    /// bluff or check depending on improvement since the flop and on pot size. Facing a bet, the
    /// decision goes to the odds comparison.
    /// </summary>
    public void DecideOnTurn()
    {

        if (bc.currentBetSize == 0)
        {
            if (bc.currentPlayer.hand >= Hand.ThreeOfAKind || (bc.currentPlayer.raisedPreflop && bc.currentPlayer.betThisRound))
            {
         
                int betSize = Mathf.RoundToInt(Random.Range(bc.pot/2, (bc.pot/3)*2));
    
                if (betSize >= bc.currentPlayer.money)
                {
                    //if bet, deciding whether to allIn or just check
                    int betCheck = Random.Range(0, 9);
                    if ((bc.currentPlayer.playerType == PlayerType.Crazy && betCheck > 5) || (bc.currentPlayer.playerType == PlayerType.Aggressive))
                    {
                        // betOnTurn must be set before NextPerson, because NextPerson moves
                        // bc.currentPlayer to the next player. DecideOnRiver reads this flag when
                        // judging aggression.
                        bc.currentPlayer.betOnTurn = true;
                        bc.AllIn();
                        NextPerson();
                        return;
                    }
                    else
                    {
                        bc.Check();
                        NextPerson();
                        return;
                    }
                }
                else
                {
                    bc.Bet(betSize);
                    bc.UpdateBettingCompleteDict();
                    bc.currentPlayer.betOnTurn = true;      
                    NextPerson();
                }
            }
            else
            {
                //either bluff or check
                if(bc.currentPlayer.handOnTurn > bc.currentPlayer.handOnFlop)
                {
                    // The hand improved since the flop (the rank is higher as an int). On a roll
                    // of 6 to 8 (3 in 9) the player checks; otherwise it makes a minimum bet.
                    if (Random.Range(0, 9) > 5)
                    {
                        bc.Check();
                        NextPerson();
                        return;
                    }
                    else
                    {
                        int betSmall = bc.minimunBet;
                        // The minimum bet is skipped in favour of a check when it would use the
                        // whole stack.
                        if (betSmall >= bc.currentPlayer.money)
                        {
                            bc.Check();
                            NextPerson();
                            return;
                        }
                        else
                        {
                            bc.Bet(betSmall);
                            bc.UpdateBettingCompleteDict();
                            NextPerson();
                        }                                  
                    }
                }
                else
                {
                    // The pot is large when it exceeds ten big blinds. Example: big blind 10 and
                    // pot 200 is over 100, so the bet is Random.Range(150, 200), giving 150 to
                    // 199.
                    if (bc.pot > bc.bigBlind*10)
                    {
                        int betSmall = Random.Range(Mathf.RoundToInt(bc.pot * 0.75f),bc.pot);

                        if (betSmall >= bc.currentPlayer.money)
                        {
                            bc.Check();
                            NextPerson();
                            return;
                        }
                        else
                        {
                            bc.Bet(betSmall);
                            bc.UpdateBettingCompleteDict();
                            NextPerson();
                        }
                    }
                    else
                    {
                        // In a smaller pot the bet is 30% to 50% of the pot. Example: pot 80 gives
                        // Random.Range(24, 40), so 24 to 39.
                        int betSmall = Random.Range(Mathf.RoundToInt(bc.pot * 0.3f), Mathf.RoundToInt(bc.pot * 0.5f));

                        if (betSmall >= bc.currentPlayer.money)
                        {
                            bc.Check();
                            NextPerson();
                            return;
                        }
                        else
                        {
                            bc.Bet(betSmall);
                            bc.UpdateBettingCompleteDict();
                            NextPerson();
                        }
                    }                   
                }         
            }
        }
        else
        {
            // Facing a bet on the turn, the player calls only when out odds are at least pot odds.
            if (DecideWhetherToCall())
            {
                bc.Call();
                NextPerson();
            }
            else
            {
                bc.Fold();
                NextPerson();
            }
        }
    }
    /// <summary>
    /// Preflop logic driven by a score: 60 or more plays strong, 40 or less plays weak, and 41 to
    /// 59 is decided by position and sub-thresholds.
    /// </summary>
    public void DecidePreflop()
    {
        
        // The score is the value returned by od.PreflopOdds for the hole cards, shifted by the
        // player's playTypeOffset, so player types use different effective thresholds.
        int lookUpNumber = od.PreflopOdds(bc.currentPlayer.cards) + bc.currentPlayer.playTypeOffset;

        if (bc.currentPlayer.playerType == PlayerType.Crazy)
        {
            // The int Random.Range gives -5 to 4, so a Crazy player's score can move across a
            // threshold from one hand to the next.
            int randomOffset = Random.Range(-5, 5);

            lookUpNumber = lookUpNumber + randomOffset;
        }
        //actions by player according to their strength #PlayStyle
        if (lookUpNumber >= 60)
        {
            // Opens only when nothing has been bet and this player has not already raised preflop.
            if (bc.currentBetSize == 0 && (!bc.currentPlayer.raisedPreflop))
            {
                // currentBetSize is 0 here, so the open is 3 or 4 big blinds. With a big blind of
                // 10 that is 30 or 40.
                int betSize = bc.currentBetSize + Random.Range(3, 5) * bc.bigBlind;

                if (betSize >= bc.currentPlayer.money)
                {
                    bc.AllIn();
                    NextPerson();
                    return;
                }
                else
                {
                    bc.Bet(betSize);
                    bc.UpdateBettingCompleteDict();
                    bc.currentPlayer.raisedPreflop = true;
                    NextPerson();
                    return;
                }
            }
            else
            {
                // checker is 0 to 8. An Aggressive player meets checker > 3 on 4 to 8 (5 in 9).
                int checker = (Random.Range(0, 9));

                // Any score of 65 or more re-raises. Below that, only the random type-based
                // clauses can trigger the raise.
                if ((!bc.currentPlayer.raisedPreflop && lookUpNumber >= 65) || (lookUpNumber >= 65)
                    || (checker > 3 && bc.currentPlayer.playerType == PlayerType.Aggressive)
                    || (checker > 8 && bc.currentPlayer.playerType == PlayerType.Crazy))
                {
                    // Random.Range(3, 4) always returns 3, so the raise is four times the current
                    // bet. Example: 20 becomes 80.
                    int betSize = bc.currentBetSize + Random.Range(3, 4) * bc.currentBetSize;

                    if (betSize >= bc.currentPlayer.money)
                    {
                        bc.AllIn();
                        NextPerson();
                        return;
                    }
                    else
                    {
                        bc.Bet(betSize);
                        bc.UpdateBettingCompleteDict();
                        bc.currentPlayer.raisedPreflop = true;
                        NextPerson();
                        return;
                    }
                }
                else
                {
                    bc.Call();
                    NextPerson();
                    return;
                }
            }
        }
        else if(lookUpNumber <= 40)
        {
            // A weak hand only continues for free: when nothing is bet, or as the big blind when
            // the bet is still exactly the big blind. Any raise makes it fold.
            if (bc.currentBetSize == 0 || (bc.currentPlayer == bc.bigBlindPlayer && bc.currentBetSize == bc.bigBlind))
            {
                bc.Call();
                NextPerson();
                return;
            }
            else
            {
                bc.Fold();
                NextPerson();
                return;
            }
        }
        else
        {
            // A middling hand also takes the free option first.
            if (bc.currentBetSize == 0 || (bc.currentPlayer == bc.bigBlindPlayer && bc.currentBetSize == bc.bigBlind))
            {
                bc.Call();
                NextPerson();
                return;
            }
            else if(lookUpNumber >= 50) {

                // Scores of 50 to 59 call when the player is in either of the last two positions
                // of playerListForTurns. Example: a score of 52 in seat Count-1 calls, while the
                // same score in an earlier seat falls through to the checks below.
                if (bc.playerListForTurns.IndexOf(bc.currentPlayer) == bc.playerListForTurns.Count - 1 || bc.playerListForTurns.IndexOf(bc.currentPlayer) == bc.playerListForTurns.Count - 2)
                {
                    bc.Call();
                    NextPerson();
                    return;
                }
            }
            
            // From 55 up the player calls from any seat; below 55 and outside the last two seats
            // it folds.
            if(lookUpNumber >= 55) {
                bc.Call();
                NextPerson();
                return;
            }
            else
            {
                bc.Fold();
                NextPerson();
                return;
            }
        }
    }

    /// <summary>
    /// Flop logic dispatches on the current made hand. StraightFlush and RoyalFlush reuse
    /// FOAKOnFlop.
    /// </summary>
    public void DecideOnFlop()
    {
        switch (bc.currentPlayer.hand)
        {
            case Hand.HighCard:
                HighCardOnFlop();
                break;
            case Hand.Pair:
                PairOnFlop();
                break;
            case Hand.TwoPair:
                TwoPairOnFlop();
                break;
            case Hand.ThreeOfAKind:
                // Three of a kind with two equal hole cards is a set (pocket pair plus board card)
                // and gets SetOnFlop. Any other trips use a paired board card and go to
                // TripsOnFlop.
                if(bc.currentPlayer.cards[0].number == bc.currentPlayer.cards[1].number)
                {
                    SetOnFlop();
                }
                else
                {
                    TripsOnFlop();
                }               
                break;
            case Hand.Straight:
                StraightOnFlop();
                break;
            case Hand.Flush:
                FlushOnFlop();
                break;
            case Hand.FullHouse:
                FullHouseOnFlop();
                break;
            case Hand.FourOfAKind:
                FOAKOnFlop();
                break;
            case Hand.StraightFlush:
                FOAKOnFlop();
                break;
            case Hand.RoyalFlush:
                FOAKOnFlop();
                break;
        }
    }
    /// <summary>
    /// The strongest hands never bet or fold on the flop. They check when nothing is bet and call
    /// any bet without consulting the odds.
    /// </summary>
    void FOAKOnFlop()
    {
        if(bc.currentBetSize == 0)
        {
            bc.Check();
            NextPerson();
            return;
        }
        else
        {
            bc.Call();
            NextPerson();
            return;
        }      
    }
    /// <summary>
    /// Bets half the pot when nothing is bet, going all in instead if that reaches the stack.
    /// Facing a bet, it calls or folds by odds. Example: pot 80 gives a bet of 40.
    /// </summary>
    void FullHouseOnFlop()
    {
        if (bc.currentBetSize == 0)
        {
            int betSize = Mathf.RoundToInt(bc.pot / 2f);

            if (betSize >= bc.currentPlayer.money)
            {
                bc.AllIn();
                NextPerson();
                return;
            }
            else
            {
                bc.Bet(betSize);
                bc.UpdateBettingCompleteDict();
                bc.currentPlayer.betThisRound = true;
                NextPerson();
                return;
            }
        }
        else
        {
            if (DecideWhetherToCall())
            {
                bc.Call();
                NextPerson();
                return;
            }
            else
            {
                bc.Fold();
                NextPerson();
                return;
            }
        }
    }
    /// <summary>
    /// Flush on the flop. canReachFlush decides only what happens when the minimum bet would use
    /// the whole stack.
    /// </summary>
    void FlushOnFlop()
    {
        bool canReachFlush = false;
        
        List<int> sortedFlopCards = new List<int>();
        // Aces are stored as 1 and remapped to 14 on the flop cards so the sorted list has the ace
        // as the highest card.
        foreach (CardData card in gc.flop)
        {
            int x = card.number;
            if (card.number == 1)
            {
                x = 14;
            }
            sortedFlopCards.Add(x);
        }
        sortedFlopCards.Sort();

       // Hole cards are not remapped, so a hole ace (1) is handled by the third clause: it counts
       // when the flop holds no ace. Otherwise a hole card above the highest flop card sets the
       // flag.
       if (bc.currentPlayer.cards[0].number > sortedFlopCards[sortedFlopCards.Count - 1] || bc.currentPlayer.cards[1].number > sortedFlopCards[sortedFlopCards.Count - 1] || (bc.currentPlayer.cards.Exists(c => c.number == 1) && !sortedFlopCards.Contains(14)))
        {
            canReachFlush = true;
        }

        // Both branches bet bc.minimunBet. They differ only when that bet reaches the stack: all
        // in with canReachFlush, check without it.
        if (bc.currentBetSize == 0)
        {
            if (canReachFlush)
            {
                int betSize = Mathf.RoundToInt(bc.minimunBet);

                if (betSize >= bc.currentPlayer.money)
                {
                    bc.AllIn();
                    NextPerson();
                }
                else
                {
                    bc.Bet(betSize);
                    bc.UpdateBettingCompleteDict();
                    bc.currentPlayer.betThisRound = true;
                    NextPerson();
                }
            }
            else
            {
                int betSize = Mathf.RoundToInt(bc.minimunBet);

                if (betSize >= bc.currentPlayer.money)
                {
                    bc.Check();
                    NextPerson();
                }
                else
                {
                    bc.Bet(betSize);
                    bc.UpdateBettingCompleteDict();
                    bc.currentPlayer.betThisRound = true;
                    NextPerson();
                }
            }
        }
        else
        {
            if (DecideWhetherToCall())
            {
                bc.Call();
                NextPerson();
            }
            else
            {
                bc.Fold();
                NextPerson();
            }
        }
                    
    }
    /// <summary>
    /// Straight on the flop. It bets half the pot when the straight is topped by the player's
    /// lowest hole card, and three quarters of the pot otherwise.
    /// </summary>
    void StraightOnFlop()
    {
        bool canReachStraight = false;

        List<int> sortedFlopCards = new List<int>();
        foreach (CardData card in gc.flop)
        {
            int x = card.number;
            if (card.number == 1)
            {
                x = 14;
            }
            sortedFlopCards.Add(x);
        }
        sortedFlopCards.Sort();

        List<int> playerCards = new List<int>();
        foreach (CardData card in bc.currentPlayer.cards)
        {
            int x = card.number;
            if (card.number == 1)
            {
                x = 14;
            }
            playerCards.Add(x);
        }
        playerCards.Sort();

        // True when the lowest hole card is one above the highest flop card, for example a 7-8-9
        // flop with hole cards 10 and Q. The else-if covers a flop of 2, an ace (14) and a middle
        // card m with the lowest hole card equal to m + 2.
        if (sortedFlopCards[2] + 1 == playerCards[0])
        {
            canReachStraight = true;
        }
        else if(sortedFlopCards[0]== 2 && sortedFlopCards[2] ==14 && playerCards[0]==sortedFlopCards[1] + 2)
        {
            canReachStraight = true;
        }


        if (bc.currentBetSize == 0)
        {
            if (canReachStraight)
            {
               // Example: pot 80 gives 40, going all in instead when 40 reaches the stack.
               int betSize = Mathf.RoundToInt(bc.pot / 2f);

                if (betSize >= bc.currentPlayer.money)
                {
                    bc.AllIn();
                    NextPerson();
                }
                else
                {
                    bc.Bet(betSize);
                    bc.UpdateBettingCompleteDict();
                    bc.currentPlayer.betThisRound = true;
                    NextPerson();                }
            }
            else
            {
                // Example: pot 80 gives 60.
                int betSize = Mathf.RoundToInt(bc.pot * 0.75f);

                if (betSize >= bc.currentPlayer.money)
                {
                    bc.AllIn();
                    NextPerson();
                }
                else
                {
                    bc.Bet(betSize);
                    bc.UpdateBettingCompleteDict();
                    bc.currentPlayer.betThisRound = true;
                    NextPerson();                }
            }
        }
        else
        {
            if (DecideWhetherToCall())
            {
                bc.Call();
                NextPerson();
            }
            else
            {
                bc.Fold();
                NextPerson();
            }
        }
    }
    /// <summary>
    /// Set on the flop. It bets big when the board allows a flush or straight draw, bets 1/2 to 2/3
    /// of the pot when any current player raised preflop, and otherwise checks. Facing a bet, it
    /// uses the odds.
    /// </summary>
    void SetOnFlop()
    {
        bool canReachFlush = false;
        bool canReachStraight = false;

        // Suits are treated as 0 to 3. Two or three flop cards of one suit means a flush draw is
        // possible for someone.
        for (int i = 0; i < 4; i++)
        {
            int suitCount = 0;
            foreach (CardData card in gc.flop)
            {
                if(card.suit == i)
                {
                    suitCount++;
                }
            }
            if(suitCount == 2 || suitCount == 3)
            {
                canReachFlush = true;
            }
        }
        List<int> sortedFlopCards = new List<int>();
        foreach (CardData card in gc.flop)
        {
            int x = card.number;
            if (card.number == 1)
            {
                x = 14;
            }
            sortedFlopCards.Add(x);
        }
        sortedFlopCards.Sort();

        // Sorted flop gaps of 1-1, 2-1 or 1-2 count as straight-ready. Examples: 6-7-8, 5-7-8 and
        // 5-6-8. A wider gap or a paired card leaves the flag false.
        if (sortedFlopCards[2]-1 == sortedFlopCards[1] && sortedFlopCards[1]-1 == sortedFlopCards[0])
        {
            canReachStraight = true;
        }
        else if (sortedFlopCards[2] - 1 == sortedFlopCards[1] && sortedFlopCards[1] - 2 == sortedFlopCards[0])
        {
            canReachStraight = true;
        }
        else if (sortedFlopCards[2] - 2 == sortedFlopCards[1] && sortedFlopCards[1] - 1 == sortedFlopCards[0])
        {
            canReachStraight = true;
        }

        if (bc.currentBetSize == 0)
        {
            if (canReachStraight || canReachFlush)
            {
                // Example: pot 100 gives a bet of 75.
                int betSize = Mathf.RoundToInt(bc.pot * 0.75f);

                if (betSize >= bc.currentPlayer.money)
                {
                    bc.AllIn();
                    NextPerson();
                }
                else
                {
                    bc.Bet(betSize);
                    bc.UpdateBettingCompleteDict();
                    bc.currentPlayer.betThisRound = true;
                    NextPerson();
                }
            }
            else
            {
                bool preFlopRaiser = false;

                // The scan includes the deciding player, so a player who raised preflop also takes
                // this branch.
                foreach (Player p in gc.currentPlayers)
                {
                    if (p.raisedPreflop == true)
                    {
                        preFlopRaiser = true;
                    }
                }
                if (preFlopRaiser)
                {
                    int betSize = Mathf.RoundToInt( Random.Range(bc.pot / 2, (bc.pot / 3) * 2));

                    // If this bet would use the whole stack, the player checks rather than moving
                    // all in.
                    if (betSize >= bc.currentPlayer.money)
                    {
                        bc.Check();
                        NextPerson();
                    }
                    else
                    {
                        bc.Bet(betSize);
                        bc.UpdateBettingCompleteDict();
                        bc.currentPlayer.betThisRound = true;
                        NextPerson();
                    }
                }
                else
                {
                    bc.Check();
                    NextPerson();
                }
            }
        }
        else
        {
            if (DecideWhetherToCall())
            {
                bc.Call();
                NextPerson();
            }
            else
            {
                bc.Fold();
                NextPerson();
            }
        }  
    }
    /// <summary>
    /// Trips using a board pair. It uses the same suit and gap tests as SetOnFlop, but checks
    /// instead of betting when no draw is possible.
    /// </summary>
    void TripsOnFlop()
    {
        bool canReachFlush = false;
        bool canReachStraight = false;

        for (int i = 0; i < 4; i++)
        {
            int suitCount = 0;
            foreach (CardData card in gc.flop)
            {
                if (card.suit == i)
                {
                    suitCount++;
                }
            }
            if (suitCount == 2 || suitCount == 3)
            {
                canReachFlush = true;
            }
        }
        List<int> sortedFlopCards = new List<int>();
        foreach (CardData card in gc.flop)
        {
            int x = card.number;
            if (card.number == 1)
            {
                x = 14;
            }
            sortedFlopCards.Add(x);
        }
        sortedFlopCards.Sort();

        if (sortedFlopCards[2] - 1 == sortedFlopCards[1] && sortedFlopCards[1] - 1 == sortedFlopCards[0])
        {
            canReachStraight = true;
        }
        else if (sortedFlopCards[2] - 1 == sortedFlopCards[1] && sortedFlopCards[1] - 2 == sortedFlopCards[0])
        {
            canReachStraight = true;
        }
        else if (sortedFlopCards[2] - 2 == sortedFlopCards[1] && sortedFlopCards[1] - 1 == sortedFlopCards[0])
        {
            canReachStraight = true;
        }

        if (bc.currentBetSize == 0)
        {
            if (canReachStraight || canReachFlush)
            {
                int betSize = Mathf.RoundToInt(bc.pot * 0.75f);

                if (betSize >= bc.currentPlayer.money)
                {
                    bc.AllIn();
                    NextPerson();
                }
                else
                {
                    bc.Bet(betSize);
                    bc.UpdateBettingCompleteDict();
                    bc.currentPlayer.betThisRound = true;
                    NextPerson();
                }
            }
            else
            {
                bc.Check();
                NextPerson();
            }
        }
        else
        {
            if (DecideWhetherToCall())
            {
                bc.Call();
                NextPerson();
            }
            else
            {
                bc.Fold();
                NextPerson();
            }
        }
    }
    /// <summary>
    /// With no made hand, an overcard or no-pair outs value is played as a miss, and any flush or
    /// straight draw value is played as a draw.
    /// </summary>
    void HighCardOnFlop()
    {
        switch (bc.currentPlayer.currentOuts)
        {
            case Outs.noPairToPair:
                FloppedNothing();
                break;
            case Outs.oneOvercard:
                FloppedNothing();
                break;
            case Outs.twoOvercardsToOverpair:
                FloppedNothing();
                break;
            case Outs.flushDraw:
                FloppedADraw();
                break;
            case Outs.openStraightAndFlushDraw:
                FloppedADraw();
                break;
            case Outs.openEndedStraightDraw:
                FloppedADraw();
                break;
            case Outs.insideStraightDraw:
                FloppedADraw();
                break;
            case Outs.insideStraightAndFlushDraw:
                FloppedADraw();
                break;
            case Outs.insideStraightTwoOvercards:
                FloppedADraw();
                break;
        }
    }
    /// <summary>
    /// One pair on the flop. Strong top-pair situations bet 1/2 to 2/3 of the pot; any other pair
    /// bets the minimum. Both go all in when the bet reaches the stack.
    /// </summary>
    void PairOnFlop()
    {


        List<int> sortedFlopCards = new List<int>();
        foreach (CardData card in gc.flop)
        {
            int x = card.number;
            if (card.number == 1)
            {
                x = 14;
            }
            sortedFlopCards.Add(x);
        }       
        sortedFlopCards.Sort();

        List<int> playerCards = new List<int>();
        // Unlike the flop list, the hole cards are left unsorted, so the test below checks each
        // hole card against the top flop card separately.
        foreach (CardData card in bc.currentPlayer.cards)
        {
            int x = card.number;
            if (card.number == 1)
            {
                x = 14;
            }
            playerCards.Add(x);

        }
        if (bc.currentBetSize == 0)
        {
            // && binds tighter than ||. The player is strong either with pocketPairToSet outs and
            // the first hole card equal to the top flop card, or with onePairToTwoPairOrSet outs
            // and either hole card equal to the top flop card.
            if ((bc.currentPlayer.currentOuts == Outs.pocketPairToSet) && (playerCards[0] == sortedFlopCards[sortedFlopCards.Count-1]) || ((bc.currentPlayer.currentOuts == Outs.onePairToTwoPairOrSet) && (sortedFlopCards[sortedFlopCards.Count - 1] == playerCards[0] || sortedFlopCards[sortedFlopCards.Count - 1] == playerCards[1])))
            {
                int betSize = Mathf.RoundToInt(Random.Range(bc.pot / 2, ((bc.pot / 3) * 2)));

                if (betSize >= bc.currentPlayer.money)
                {
                    bc.AllIn();
                    NextPerson();
                }
                else
                {
                    bc.Bet(betSize);
                    bc.UpdateBettingCompleteDict();
                    NextPerson();                }
            }
            else
            {
                // Weaker pairs still lead out, but only for bc.minimunBet.
                int betSize = bc.minimunBet;

                if (betSize >= bc.currentPlayer.money)
                {
                    bc.AllIn();
                    NextPerson();
                }
                else
                {
                    bc.Bet(betSize);
                    bc.UpdateBettingCompleteDict();
                    NextPerson();                }
            }
        }
        else
        {
            if (DecideWhetherToCall())
            {
                bc.Call();
                NextPerson();
            }
            else
            {
                bc.Fold();
                NextPerson();
            }
        }       
    }
    /// <summary>
    /// Two pair on the flop. canFormBetterTwoPair covers a pocket overpair on a board whose top two
    /// cards pair, or hole cards matching the top two flop cards. canFormBetterSet covers a pocket
    /// underpair on a board whose bottom two cards pair, or hole cards matching the bottom two flop
    /// cards.
    /// </summary>
    void TwoPairOnFlop()
    {
        bool canFormBetterTwoPair = false;
        bool canFormBetterSet = false;

        List<int> sortedFlopCards = new List<int>();
        foreach (CardData card in gc.flop)
        {
            int x = card.number;
            if (card.number == 1)
            {
                x = 14;
            }
            sortedFlopCards.Add(x);
        }
        sortedFlopCards.Sort();

        List<int> playerHandCards = new List<int>();
        foreach (CardData card in bc.currentPlayer.cards)
        {
            int x = card.number;
            if (card.number == 1)
            {
                x = 14;
            }
            playerHandCards.Add(x);
        }

        // Hole cards are unsorted, so each match against the flop is tested in both orders.
        // Example: flop 4-9-K with hole cards K and 9 matches the top two in the second order.
        if (((playerHandCards[0] == playerHandCards[1]) && (playerHandCards[0] > sortedFlopCards[sortedFlopCards.Count-1]) && (sortedFlopCards[sortedFlopCards.Count - 1] == sortedFlopCards[sortedFlopCards.Count-2])) //pocket overpair to two pair
            || ((playerHandCards[0] == sortedFlopCards[sortedFlopCards.Count-1]) && (playerHandCards[1] == sortedFlopCards[sortedFlopCards.Count - 2]) || (playerHandCards[1] == sortedFlopCards[sortedFlopCards.Count - 1])&& (playerHandCards[0] == sortedFlopCards[sortedFlopCards.Count - 2]))) //Two overcards to two pair
        {
            canFormBetterTwoPair = true;
        }
        else if(((playerHandCards[0] == playerHandCards[1]) && (playerHandCards[0] < sortedFlopCards[0]) && (sortedFlopCards[0] == sortedFlopCards[1])) || ((playerHandCards[0] == sortedFlopCards[0]) && (playerHandCards[1] == sortedFlopCards[1]) || (playerHandCards[1] == sortedFlopCards[0]) && (playerHandCards[0] == sortedFlopCards[1])))
        {
            //pocket underpair to set
            canFormBetterSet = true;
        }

        if (canFormBetterTwoPair || canFormBetterSet)
        {
            // With either flag and nothing bet, the player bets 1/2 to 2/3 of the pot once;
            // betThisRound stops a second lead in the same round.
            if (bc.currentBetSize == 0 && bc.currentPlayer.betThisRound == false)
            {
                int betSize = bc.currentBetSize + Mathf.RoundToInt(Random.Range(bc.pot / 2, ((bc.pot / 3) * 2)));

                if (betSize >= bc.currentPlayer.money)
                {
                    bc.AllIn();
                    bc.currentPlayer.betThisRound = true;
                    NextPerson();
                }
                else
                {
                    bc.Bet(betSize);
                    bc.UpdateBettingCompleteDict();
                    bc.currentPlayer.betThisRound = true;
                    NextPerson();
                }
            }
            else if (bc.currentPlayer.betThisRound == false)
            {
                // Facing a bet and not yet having bet, it raises to the current bet plus 1/2 to
                // 2/3 of the pot. Example: bet 30 and pot 90 gives 75 to 89.
                int betSize =  Mathf.RoundToInt(Random.Range(bc.pot / 2, ((bc.pot / 3) * 2)) + bc.currentBetSize);

                if (betSize >= bc.currentPlayer.money)
                {
                    bc.AllIn();
                    bc.currentPlayer.betThisRound = true;
                    NextPerson();
                }
                else
                {
                    bc.Bet(betSize);
                    bc.UpdateBettingCompleteDict();
                    bc.currentPlayer.betThisRound = true;
                    NextPerson();
                }
            }
            else
            {
                // After this player has already bet this round, any further action is a plain
                // call-or-fold by odds.
                if (DecideWhetherToCall())
                {
                    bc.Call();
                }
                else
                {
                    bc.Fold();
                }
                NextPerson();
            }
        }
        else
        {
            // Neither flag set and nothing bet: the player leads for the full pot. Example: pot
            // 120 gives a bet of 120, or all in if the stack is 120 or less.
            if (bc.currentBetSize == 0 && bc.currentPlayer.betThisRound == false)
            {
                int checkHighCard = bc.currentBetSize + bc.pot;

                if (checkHighCard >= bc.currentPlayer.money)
                {
                    bc.AllIn();
                }
                else
                {
                    bc.Bet(checkHighCard);
                    bc.UpdateBettingCompleteDict();
                }
                bc.currentPlayer.betThisRound = true;
                NextPerson();
                return;
            }
            else if (canFormBetterTwoPair && bc.currentPlayer.betThisRound == false)
            {
                int checkTwoPair = bc.currentBetSize + bc.pot;

                if (checkTwoPair >= bc.currentPlayer.money)
                {
                    bc.AllIn();
                    NextPerson();
                }
                else
                {
                    bc.Bet(checkTwoPair);
                    bc.UpdateBettingCompleteDict();
                }
                bc.currentPlayer.betThisRound = true;
                NextPerson();
            }
            // Reached when a bet is faced or the player has already bet this round; the decision
            // is call-or-fold by odds.
            if (DecideWhetherToCall())
            {
                bc.Call();
            }
            else
            {
                bc.Fold();
            }
            NextPerson();
        }
    }

    //Hand strenghs when nothing has been flopped
    void FloppedNothing()
    {
        //either bluff based on situation or player profile, or check at draw and give up without bet
        if (bc.currentBetSize == 0)
        {
            // With nothing bet, a missed flop always checks and never bluffs.
            bc.Check();
            NextPerson();
        }
        else
        {
            // Facing a bet, a preflop raiser who is not Reserved re-raises by 3 or 4 big blinds
            // over the current bet. Example: bet 40 and big blind 10 gives 70 or 80.
            if(bc.currentPlayer.raisedPreflop == true && bc.currentPlayer.playerType != PlayerType.Reserved)
            {
                int betSize = bc.currentBetSize + Random.Range(3, 5) * bc.bigBlind;

                if (betSize >= bc.currentPlayer.money)
                {
                    bc.AllIn();
                    NextPerson();
                }
                else
                {
                    bc.Bet(betSize);
                    bc.UpdateBettingCompleteDict();
                    bc.currentPlayer.betThisRound = true;
                    NextPerson();
                }
            }
            else
            {
                if (DecideWhetherToCall())
                {
                    bc.Call();
                }
                else
                {
                    bc.Fold();
                }
                NextPerson();
            }     
        }
    }
    /// <summary>
    /// Draw on the flop. When nothing is bet it may lead for 3 or 4 big blinds, otherwise it
    /// checks. Facing a bet, it calls or folds by odds.
    /// </summary>
    void FloppedADraw()
    {
        if (bc.currentBetSize == 0)
        {
            //Betting on draw ?
            int betCheck = (Random.Range(0, 9));

            // A non-Reserved preflop raiser always leads. A Reserved raiser leads on a roll of 6
            // to 8 (3 in 9). Anyone else leads only on a roll of 8 (1 in 9).
            if (bc.currentPlayer.raisedPreflop == true && bc.currentPlayer.playerType != PlayerType.Reserved || (bc.currentPlayer.raisedPreflop == true && bc.currentPlayer.playerType == PlayerType.Reserved && betCheck > 5) || betCheck == 8)
            {
                int betSize = bc.currentBetSize + Random.Range(3, 5) * bc.bigBlind;

                // A draw never commits the whole stack; if the bet would reach it, the player
                // checks.
                if (betSize >= bc.currentPlayer.money)
                {
                    bc.Check();
                    NextPerson();
                }
                else
                {
                    bc.Bet(betSize);
                    bc.UpdateBettingCompleteDict();
                    bc.currentPlayer.betThisRound = true;
                    NextPerson();
                }
            }
            else
            {
                bc.Check();
                NextPerson();
            }
        }
        else
        {
            if (DecideWhetherToCall())
            {
                bc.Call();
            }
            else
            {
                bc.Fold();
            }
            NextPerson();
        }
    }

    /// <summary>
    /// Hands the turn to the next player once a decision is made. The call order matters: the turn
    /// index advances, bc.currentPlayer is refreshed, the bet window is toggled, and then the next
    /// turn's coroutine starts on this component.
    /// </summary>
    void NextPerson()
    {
        // Nothing advances once betting is finished or should stop, so the last action of a round
        // does not start another turn.
        if (!bc.bettingFinished && !bc.bettingShouldStop)
        {
            bc.NextPlayersTurn();
            bc.GetCurrentPlayer();
            bc.ToggleBetWindow();
            StartCoroutine(bc.CurrentPlayerTakeTurn());
        }
    }

    /// <summary>
    /// Returns the share of the final pot that the call costs, as a whole percentage. Every player
    /// in gc.currentPlayers, including the caller, needs an entry in bc.betAmtDict.
    /// </summary>
    public float CalcluatePotOdds()
    {
        float callAmount = 0;
        float potSize = 0;

        // The call costs only the difference between the current bet and what this player has
        // already put in this round.
        callAmount = bc.currentBetSize - bc.betAmtDict[bc.currentPlayer];
        foreach (Player p in gc.currentPlayers)
        {
            potSize = potSize + bc.betAmtDict[p];
        }
        potSize = potSize + bc.pot;
        potSize = potSize + callAmount;

        // Example: current bet 50, player has 10 in (call 40), the amounts in play total 60 and
        // pot is 100. That gives 100 + 60 + 40 = 200, and 40 / 200 * 100 = 20.
        return Mathf.Round(callAmount / potSize*100);

    }
    
    /// <summary>
    /// Turns the number returned by oc.CalculateOuts() into a rough percentage with the well-known
    /// rule of 4 and 2. On any other round it returns 0.
    /// </summary>
    public float CalculateOutOdds()
    {
        cc.Test();
        float outOdds = 0;

        // With two cards to come (flop) the multiplier is 4, and with one card (turn) it is 2.
        // Example: 9 on the flop gives 36.
        switch (bc.bettingRound)
        {
            case 1:
                outOdds = oc.CalculateOuts() * 4;
                break;
            case 2:
                outOdds = oc.CalculateOuts() * 2;
                break;
        }      

        return outOdds;
    }

    /// <summary>
    /// Calls when out odds are at least pot odds, for example 36 against 20. Equal values also
    /// call.
    /// </summary>
    public bool DecideWhetherToCall()
    {
        bool call = false;

        if(CalculateOutOdds() >= CalcluatePotOdds())
        {
            call = true;
        }
        else
        {
            call = false;
        }

        return call;
    }

    public void RandomTest()
    {
    }
}
