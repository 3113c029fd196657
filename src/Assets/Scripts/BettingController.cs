/*
 * Runs the chips for a six-seat hold'em table. It posts blinds that rise on a timer, takes bets in
 * each betting round in turn order from the seat after the dealer, and handles folds and all-ins.
 * It then pays the pot, split pots and side pots back to players, using DOTween moves and counting
 * text. InitializeBetting builds the per-player dictionaries, then SetupNewBettingRound resets the
 * hand. Each button handler applies an action, then calls NextPlayersTurn, GetCurrentPlayer and
 * ToggleBetWindow, and starts CurrentPlayerTakeTurn so an AI seat can act. When every player left
 * in playersInRound is marked done in bettingCompleteDict, FinishBetting sweeps the bets into pot
 * and hands control to gc.CheckBettingRound, or to AllInFinishRoundBetter when all-ins leave no
 * one who can still bet.
 */
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

/// <summary>
/// Most state lives in public fields assigned in the Inspector or filled at runtime. The per-player
/// dictionaries are keyed by Player objects, so every Player passed in must be one of the six used
/// in InitializeBetting, or a lookup throws KeyNotFoundException.
/// </summary>
public class BettingController : MonoBehaviour
{
    /// <summary>
    /// Builds the blind schedule and the border array once, before any other method can index
    /// blindsDict.
    /// </summary>
    void Awake()
    {
        // In non-debug builds this turns off every Debug.Log below, including the pot breakdowns
        // written during all-in showdowns.
        Debug.unityLogger.logEnabled = Debug.isDebugBuild;

        blindsDict = new Dictionary<int, int>();

        // Keys are blind levels 1 to 9 and values are small blinds; the big blind is always
        // double. Level 1 gives 10/20 and level 9 gives 800/1600. Update and IncreaseBlinds both
        // stop at 9, so the keys must stay contiguous up to 9 or blindsDict[blindsNo] throws.
        blindsDict.Add(1, 10);
        blindsDict.Add(2, 20);
        blindsDict.Add(3, 30);
        blindsDict.Add(4, 50);
        blindsDict.Add(5, 100);
        blindsDict.Add(6, 150);
        blindsDict.Add(7, 200);
        blindsDict.Add(8, 400);
        blindsDict.Add(9, 800);

        imageBorders = new Image[] { youBorderImage, playerOneBorderImage, playerTwoBorderImage, playerThreeBorderImage, playerFourBorderImage, playerFiveBorderImage };
    }
    void Update()
    {
        // The blind clock runs only while a higher level exists. It uses Time.deltaTime, so it
        // follows scaled game time and stops while timeScale is 0.
        if(blindsNo < 9)
        {
            blindCounter += Time.deltaTime;
            // Whole minutes since the last rise. With the default blindIncreaseTime of 15, the
            // rise fires on the first frame after 900 seconds have built up.
            time = Mathf.FloorToInt(blindCounter / 60);
            if (time >= blindIncreaseTime)
            {
                StartCoroutine(buic.BlindsUpWarning());
                IncreaseBlinds();
                blindCounter = 0f;
                time = 0;
                blindsIncreaseThisRound = true;
            }
        }
    }
    

    public void InitializeBetting()
    {
        // blindsNo is 1 on a fresh component, giving small blind 10 and big blind 20.
        smallBlind = blindsDict[blindsNo];
        bigBlind = smallBlind * 2;

        // Every seat starts with the same stack, so calling this again resets all money.
        foreach (Player p in gc.currentPlayers)
        {
            p.money = startingAmt;
        }

        // Dictionary.Add throws on a duplicate key, so the six players must be distinct.
        // gc.currentPlayers needs at least six entries. The amount texts are keyed by list
        // position while the other dictionaries are keyed by pc's seat fields, so both must name
        // the same Player objects in the same seats.
        playerAmtText = new Dictionary<Player, Text>();
        playerAmtText.Add(gc.currentPlayers[0], yourAmt);
        playerAmtText.Add(gc.currentPlayers[1], playerOneAmt);
        playerAmtText.Add(gc.currentPlayers[2], playerTwoAmt);
        playerAmtText.Add(gc.currentPlayers[3], playerThreeAmt);
        playerAmtText.Add(gc.currentPlayers[4], playerFourAmt);
        playerAmtText.Add(gc.currentPlayers[5], playerFiveAmt);

        borderDict = new Dictionary<Player, Image>();
        borderDict.Add(pc.you, youBorderImage);
        borderDict.Add(pc.player1, playerOneBorderImage);
        borderDict.Add(pc.player2, playerTwoBorderImage);
        borderDict.Add(pc.player3, playerThreeBorderImage);
        borderDict.Add(pc.player4, playerFourBorderImage);
        borderDict.Add(pc.player5, playerFiveBorderImage);

        betPosDict = new Dictionary<Player, Transform>();
        betPosDict.Add(pc.you, youBetPos.transform);
        betPosDict.Add(pc.player1, playerOneBetPos.transform);
        betPosDict.Add(pc.player2, playerTwoBetPos.transform);
        betPosDict.Add(pc.player3, playerThreeBetPos.transform);
        betPosDict.Add(pc.player4, playerFourBetPos.transform);
        betPosDict.Add(pc.player5, playerFiveBetPos.transform);

        betAmtDict = new Dictionary<Player, int>();
        // Ints are copied by value, so later writes to betAmtDict do not change youBetAmt or the
        // other seed fields.
        betAmtDict.Add(pc.you, youBetAmt);
        betAmtDict.Add(pc.player1, p1BetAmt);
        betAmtDict.Add(pc.player2, p2BetAmt);
        betAmtDict.Add(pc.player3, p3BetAmt);
        betAmtDict.Add(pc.player4, p4BetAmt);
        betAmtDict.Add(pc.player5, p5BetAmt);

        CheckDict = new Dictionary<Player, bool>();
        CheckDict.Add(pc.you, youCheck);
        CheckDict.Add(pc.player1, p1Check);
        CheckDict.Add(pc.player2, p2Check);
        CheckDict.Add(pc.player3, p3Check);
        CheckDict.Add(pc.player4, p4Check);
        CheckDict.Add(pc.player5, p5Check);

        playerFoldTextDict = new Dictionary<Player, Text>();
        playerFoldTextDict.Add(pc.you, youFoldText);
        playerFoldTextDict.Add(pc.player1, playerOneFoldText);
        playerFoldTextDict.Add(pc.player2, playerTwoFoldText);
        playerFoldTextDict.Add(pc.player3, playerThreeFoldText);
        playerFoldTextDict.Add(pc.player4, playerFourFoldText);
        playerFoldTextDict.Add(pc.player5, playerFiveFoldText);

        bettingCompleteDict = new Dictionary<Player, bool>();
        bettingCompleteDict.Add(pc.you, youCheck);
        bettingCompleteDict.Add(pc.player1, p1BetDone);
        bettingCompleteDict.Add(pc.player2, p2BetDone);
        bettingCompleteDict.Add(pc.player3, p3BetDone);
        bettingCompleteDict.Add(pc.player4, p4BetDone);
        bettingCompleteDict.Add(pc.player5, p5BetDone);

        // Runs the first hand's reset now that every dictionary it touches exists.
        SetupNewBettingRound();
    }

    //Adjust Blinds
    public void IncreaseBlinds()
    {
        // Blinds can change mid-hand. minimunBet moves with the new small blind at once. Example:
        // at level 3 (30/60) a rise gives level 4, so smallBlind 50, bigBlind 100 and minimunBet
        // 50.
        if (blindsNo < 9)
        {
            blindsNo++;
            smallBlind = blindsDict[blindsNo];
            bigBlind = smallBlind * 2;
            minimunBet = smallBlind;
        }
    }

    //New Round Set Up

    public void SetupNewBettingRound()
    {
        // This value does not last: ResetBetting, called further down, sets minimunBet to
        // bigBlind.
        minimunBet = smallBlind;
        pot = 0;
        allInOrderCounter = 0;
        someoneIsAllIn = false;

        foreach (Player p in gc.currentPlayers)
        {
            p.orderYouWentAllInOn = 0;
            // Snapshot taken before any blind is posted. AllInFinishRoundBetter works out each
            // player's contribution as moneyAtStartOfHand minus money and sizes the main and side
            // pots from it.
            p.moneyAtStartOfHand = p.money;
            p.orbitAllInOn = 0;
            p.orbitFoldOn = 0;
            p.folded = false;
        }
        // Clears the FOLD or All In labels and greyed portraits left from the last hand.
        foreach (KeyValuePair<Player, Text> entry in playerFoldTextDict)
        {
            entry.Value.text = "";
        }
        foreach (Image i in pc.imagesList)
        {
            i.color = originalFoldColour;
        }
        // A new list, so removing folded or all-in players during the hand leaves
        // gc.currentPlayers untouched.
        playersInRound = new List<Player>(gc.currentPlayers);
        currentPlayerNo = 0;
        orbitNo = 0;
        nextPlayerCounter = 0;

        foreach (Player p in playersInRound) 
        {
            betAmtDict[p] = 0;
        }

        currentBetSize = 0;
        // Must run before SetupDealerList and GetCurrentPlayer so betAmtDict, CheckDict and the
        // blind player fields start empty.
        ResetBetting();

        // The turn order has to exist before GetCurrentPlayer indexes it with currentPlayerNo,
        // which was just set to 0.
        SetupDealerList();
        GetCurrentPlayer();
        SetUpPlayerAmtText();
    }

    //Setup for player cards & rounds

    private void SetUpPlayerAmtText()
    {
        // Formats each stack with thousands separators, e.g. 12500 shows as "$ 12,500" under an
        // English culture.
        foreach (KeyValuePair<Player, Text> entry in playerAmtText)
        {
            entry.Value.text = "$ " + entry.Key.money.ToString("n0");
        }
    }

    //Whose turn is it? Current Player
    public void GetCurrentPlayer()
    {
        // With no one left to act, the highlight is left unchanged. Otherwise currentPlayerNo must
        // be a valid index into playerListForTurns; NextPlayersTurn keeps it wrapped.
        if (playersInRound.Count > 0)
        {
            currentPlayer = playerListForTurns[currentPlayerNo];

            // All highlights are cleared first so exactly one border (the current player's) shows
            // the active colour.
            foreach (Player p in playersInRound)
            {
                ChangeColourOff(p);
            }

            ChangeColourOn(currentPlayer);
        }
    }

    /// <summary>
    /// Rotates playersInRound so the seat after playerNo comes first and playerNo comes last.
    /// Example: six players with dealer 2 gives indices 3, 4, 5, 0, 1, 2. With an empty list the
    /// loop does not run and no modulo by zero happens.
    /// </summary>
    public List<Player> PlayerListWithDealer(int playerNo)
    {
        List<Player> playersInRoundWithDealer = new List<Player>();
        for (int i = 0; i < playersInRound.Count; i++) //brings the dealer to the top
        {
            playersInRoundWithDealer.Add(playersInRound[(playerNo + i + 1) % playersInRound.Count]);
        }

        return playersInRoundWithDealer;
    }

    public void SetupDealerList()
    {
        // pc.dealer is used as an index into playersInRound, which is a full copy of the table
        // when SetupNewBettingRound calls this.
        playerListForTurns = PlayerListWithDealer(pc.dealer);
    }

    public void NextPlayersTurn()
    {
        // Runs before the index moves. If one player remains and no one is all in, this starts the
        // EveryonePassed payout.
        CheckIfEveryonePassed();

        currentPlayerNo++;

        // nextPlayerCounter counts advances, and orbitNo goes up once the counter passes the
        // number still in the round. Example: with 4 in the round, the fifth advance makes the
        // counter 5, which is more than 4, so orbitNo becomes 1 and the counter returns to 0.
        nextPlayerCounter++;
        if(nextPlayerCounter > playersInRound.Count)
        {
            orbitNo++;
            nextPlayerCounter = 0;
        }

        // Wraps back to the first seat in the turn order.
        if (currentPlayerNo >= playerListForTurns.Count)
        {
            currentPlayerNo = 0;
        }
    }

    public void ToggleBetWindow()
    {
        // The human's action window shows only on their own turn while the round is still open; in
        // every other case it is hidden.
        if (currentPlayer == gc.you && bettingFinished == false)
        {
            buic.TurnOnBettingWindow();
        }
        else
        {
            buic.TurnOffBettingWindow();
        }
    }
    
    public void ChangeColourOn(Player p)
    {
        // Throws if p has no border entry, so only the six seated players can be highlighted.
        borderDict[p].color = activeColour;
    }
    
    public void ChangeColourOff(Player p)
    {
        borderDict[p].color = originalColour;
    }

    //Registering what the player is doing

    //Check
    public void Check()
    {
        // A seat has at most one bet marker, kept as child 0 of its seat transform. It is reused
        // if present, or made from the prefab and tracked in betsList so MoveBets and DestroyBets
        // can clear it.
        GameObject bet = null;
        
        //Instantiate bet window with "check" text
        if (betPosDict[currentPlayer].childCount > 0)
        {
            bet = betPosDict[currentPlayer].GetChild(0).gameObject;
        }
        else
        {
            bet = Instantiate(this.bet, betPosDict[currentPlayer]);
            betsList.Add(bet);
        }
        // The prefab's child 1 is the label and child 0 is the chip graphic. The "Check" label is
        // written only on an empty label, so an amount already bet this round stays visible.
        if(bet.transform.GetChild(1).GetComponent<Text>().text == "")
        {
            bet.transform.GetChild(1).GetComponent<Text>().text = "Check";
            bet.transform.GetChild(0).gameObject.SetActive(false);
        }

        // The player is marked done even when their bet is below currentBetSize. CheckDict is set
        // only when the bets match. This method does not advance the turn; the test button pairs
        // it with nextplayertestbutton.
        bettingCompleteDict[currentPlayer] = true;

        //Register in check handling dictionaries
        if (currentBetSize == betAmtDict[currentPlayer])
        {
            CheckDict[currentPlayer] = true;
        }

        if (CheckIfBettingDone())
        {
            FinishBetting();
        }
    }

    public void CheckButton()
    {
        // Same marker handling as Check, but used by the human's button, which also advances play.
        GameObject bet = null;

        //Instantiate bet window with "check" text
        if (betPosDict[currentPlayer].childCount > 0)
        {
            bet = betPosDict[currentPlayer].GetChild(0).gameObject;
        }
        else
        {
            bet = Instantiate(this.bet, betPosDict[currentPlayer]);
            betsList.Add(bet);
        }

        if(bet.transform.GetChild(1).GetComponent<Text>().text == "")
        {
            bet.transform.GetChild(1).GetComponent<Text>().text = "Check";
            bet.transform.GetChild(0).gameObject.SetActive(false);
        }

        bettingCompleteDict[currentPlayer] = true;

        //Register in check handling dictionaries
        if (currentBetSize == betAmtDict[currentPlayer])
        {
            CheckDict[currentPlayer] = true;

            if (CheckIfBettingDone())
            {
                FinishBetting();
            }
            else
            {
                // The extra check covers FinishBetting having been triggered elsewhere, such as by
                // the AI, before this point.
                if (!bettingFinished)
                {
                    NextPlayersTurn();
                    GetCurrentPlayer();
                    ToggleBetWindow();
                    StartCoroutine(CurrentPlayerTakeTurn());
                }
            }
        }
    }

    //Do all players have the same checked parameter
    public bool HasEveryoneChecked()
    {
        // Counts CheckDict entries that are true for players still in the round. An empty
        // playersInRound returns true, because 0 equals 0.
        bool allTheSame = false;
        int checkCount = 0;

        foreach (KeyValuePair<Player, bool> entry in CheckDict)
        {
            if (playersInRound.Contains(entry.Key))
            {
                if (entry.Value == true)
                {
                    checkCount++;
                }
            }
        }

        if (checkCount == playersInRound.Count)
        {
            allTheSame = true;
        }

        return allTheSame;
    }

    //Bet
    public void Bet(int amt)
    {
        // amt is the number of chips added now, not the player's new total for the round. Bet does
        // no range check; callers keep amt within money by choosing AllIn when it is not.
        currentPlayer.money -= amt;

        int newBetAmt = betAmtDict[currentPlayer] + amt;
        betAmtDict[currentPlayer] = newBetAmt;

        // minimunBet becomes the largest single amount put in this round. Example: minimunBet 20
        // and a bet of 60 makes it 60, so the next RaiseButton raise must add at least 60 on top
        // of currentBetSize.
        if (amt > minimunBet)
        {
            minimunBet = amt; //Minimun bet fixed for the betting round
        }
        
        GameObject bet = null;

        if (betPosDict[currentPlayer].childCount > 0)
        {
            bet = betPosDict[currentPlayer].GetChild(0).gameObject;
        }
        else
        {
            bet = Instantiate(this.bet, betPosDict[currentPlayer]);
            betsList.Add(bet);
        }

        // currentBetSize is the highest total any player has put in this round, which is what Call
        // has to match.
        if (betAmtDict[currentPlayer] > currentBetSize)
        {
            currentBetSize = betAmtDict[currentPlayer];
        }

        // The marker shows the player's running total for the round, not the chips just added.
        bet.transform.GetChild(1).GetComponent<Text>().text = "$ " + betAmtDict[currentPlayer].ToString("n0"); //Sets the bet this round text

        if (!bet.transform.GetChild(0).gameObject.activeSelf)
        {
            bet.transform.GetChild(0).gameObject.SetActive(true);
        }

        UpdatePlayerMoneyText();

        // In the first orbit the big blind's flag is held false after they bet, so the big blind
        // still gets to act once others have called.
        if (orbitNo == 0)
        {
            if (currentPlayer == bigBlindPlayer)
            {
                bettingCompleteDict[currentPlayer] = false;
            }
        }

        //Check if betting is done, unless it is the small blind who has currently bet & still needs to act.
        if (CheckIfBettingDone() && !currentPlayer.allIn)
        {
            FinishBetting();
        }
    }

    //Bet Blinds
    public void BetSmallBlind()
    {
        // Uses strictly more than: a player holding exactly the small blind, e.g. 10 against a 10
        // blind, goes all in instead.
        if (currentPlayer.money > smallBlind)
        {
            Bet(smallBlind);
        }
        else
        {
            AllIn();
        }
    }

    public void BetBigBlind()
    {
        // currentBetSize is set to the big blind in both branches. Example: a player with 15
        // against a 20 big blind goes all in for 15, but the others still have to reach 20.
        if (currentPlayer.money > bigBlind)
        {
            currentBetSize = bigBlind;
            Bet(bigBlind);
        }
        else
        {
            AllIn();
            currentBetSize = bigBlind;
        }
    }

    //Call
    public void Call()
    {
        // The amount owed is currentBetSize minus what the player already put in. Example:
        // currentBetSize 60, own bet 20 and money 30 means 40 is owed, and 30 is not more than 40,
        // so the player goes all in. Holding exactly the owed amount also goes all in.
        if (currentPlayer.money <= currentBetSize - betAmtDict[currentPlayer]) // if cant call amount, go all in.
        {
            AllIn();
        }
        else
        {
            Bet(currentBetSize - betAmtDict[currentPlayer]);
            // Set after Bet so it overrides the first-orbit big blind hold inside Bet.
            bettingCompleteDict[currentPlayer] = true;

            if (CheckIfBettingDone() && !bettingFinished)
            {
                FinishBetting();
            }
        }
    }

    public void CallButton()
    {
        // An 80 ms vibration when the options setting is on.
        if(oc.vibrationOn)
        {
            Vibration.Vibrate(80);
        }       

        Call();

        // The turn advances only while the round is still open; FinishBetting or an all-in ending
        // has already taken over otherwise.
        if (!bettingFinished)
        {
            NextPlayersTurn();
            GetCurrentPlayer();
            ToggleBetWindow();

            StartCoroutine(CurrentPlayerTakeTurn());
        }
    }

    //Raise
    public void Raise() //Currently just a min bet raise
    {
        // Adds currentBetSize plus minimunBet on top of whatever the player already has in.
        // RaiseButton instead subtracts the player's own bet first.
        Bet(currentBetSize + minimunBet);
        UpdateBettingCompleteDict();
    }

    //Fold
    public void Fold()
    {
        // A fold hides the human's window straight away, whoever's turn it is.
        buic.TurnOffBettingWindow();

        // Both lists are kept in step. After this the folded player no longer counts in
        // CheckIfBettingDone or the turn order.
        playerListForTurns.Remove(currentPlayer);
        playersInRound.Remove(currentPlayer);
        playerFoldTextDict[currentPlayer].text = "FOLD";
        currentPlayer.folded = true;

        int allInCount = 0;
        foreach (Player p in gc.currentPlayers)
        {
            if (p.allIn)
            {
                allInCount++;
            }
        }

        // Stores how many players were all in at the moment of folding, counted across the whole
        // table.
        currentPlayer.numberOfPeopleAllInWhenYouFolded = allInCount;
        currentPlayer.orbitFoldOn = orbitNo;



        ChangeColourOff(currentPlayer);

        // The folded seat's portrait is found by matching its sprite to the player's face, so two
        // seats sharing a face sprite would both be greyed.
        foreach (Image i in pc.imagesList)
        {
            if (i.sprite == currentPlayer.face)
            {
                i.color = foldColour;
            }
        }

        foreach (GameObject g in currentPlayer.cardGOs)
        {
            // Cards slide to the discard point over 1.5 s while turning to 270 degrees on Z.
            g.transform.DOMove(duic.discardTarget.position, 1.5f).SetEase(Ease.OutQuart);
            g.transform.DORotate(new Vector3(0f, 0f, 270f), 1.5f, RotateMode.Fast);
        }

        // Chips this player already bet go into pot now, because the player leaves playersInRound
        // and the UpdatePot sweep at the end of the round would otherwise be the only place they
        // were counted.
        if (betPosDict[currentPlayer].childCount > 0)
        {
            StartCoroutine(MoveFoldBet());
           
            int potAmt = betAmtDict[currentPlayer];
            pot += potAmt;
            this.potAmt.text = "$ " + pot.ToString("n0");
        }

        // Zeroed so UpdatePot does not add the same chips a second time.
        betAmtDict[currentPlayer] = 0;

        List<Player> playersAtAllInAtEnd = new List<Player>();

        int allInGonePlayer = 0;

        foreach (Player p in gc.currentPlayers)
        {
            if (p.allIn)
            {
                allInGonePlayer++;
                playersAtAllInAtEnd.Add(p);
            }
        }

        // If everyone still able to act has folded and exactly one player is all in, that player
        // wins without a showdown.
        if(allInGonePlayer == 1 && playersInRound.Count == 0)
        {
            bettingFinished = true;
            StartCoroutine(EveryoneFoldedToAllIn(playersAtAllInAtEnd[0]));
            return; 
        }

        // One active player and no all-in: NextPlayersTurn runs CheckIfEveryonePassed, which
        // starts the EveryonePassed payout.
        if (playersInRound.Count == 1 && !someoneIsAllIn)
        {
            bettingFinished = true;
            NextPlayersTurn();
        }
        else if (playersInRound.Count == 1 && someoneIsAllIn && playersInRound[0].allIn)
        {
            bettingFinished = true;
            StartCoroutine(AllInFinishRoundBetter());
        }
        else if (playersInRound.Count == 0 && someoneIsAllIn && playersAtAllInAtEnd.Count > 1)
        {
            bettingFinished = true;
            StartCoroutine(AllInFinishRoundBetter());
        }
        else
        {
            if (CheckIfBettingDone())
            {
                FinishBetting();
            }
            else
            {
                // Removing the current player shifts the next one into this index. Example: turn
                // list A, B, C with B at index 1 folding gives A, C. The index drops to 0, and the
                // caller's NextPlayersTurn raises it back to 1, which is C.
                currentPlayerNo--;
                buic.TurnOffBettingWindow();
            }
        }
    }

    private void LastPlayerLeftWins()
    {
        // Stops AI decisions, sets the single player left in playersInRound as winner and pays
        // them the whole pot. playersInRound must not be empty.
        bettingShouldStop = true;
        cc.Test();

        Player p = playersInRound[0];
        cc.winningHand = p.cardsinBestHand;

        duic.winnerText.text = p.playerName + " is the winner!";

        winner = p;

        StartCoroutine(WinPot());
    }

    //Everyone goes all in
    public void AllIn()
    {
        // Records the all-in order, betting round and orbit for the pot logic, then bets the whole
        // stack through Bet.
        someoneIsAllIn = true;
        currentPlayer.allIn = true;
        // allInBetAmt is the pot so far plus the player's stack at the moment of going all in.
        allInBetAmt = pot + currentPlayer.money;
        currentPlayer.orderYouWentAllInOn = allInOrderCounter;
        currentPlayer.roundYouWentAllInOn = bettingRound;
        currentPlayer.orbitAllInOn = orbitNo;
        allInOrderCounter++;
        currentPlayer.allInAmt = currentPlayer.money;

        Bet(currentPlayer.money);

        // An all-in that raises currentBetSize reopens betting. Example: currentBetSize 100 and an
        // all-in total of 300 make it 300, so a player who had put in 100 is marked not done and
        // must act again.
        foreach (Player p in playersInRound)
        {
            if (betAmtDict[p] < currentBetSize)
            {
                bettingCompleteDict[p] = false;
            }
        }

        // All-in players leave the rotation, so they take no more turns, while their allIn flag
        // keeps them in AllInFinishRoundBetter's showdown.
        playerListForTurns.Remove(currentPlayer);
        playersInRound.Remove(currentPlayer);
        ChangeColourOff(currentPlayer);

        playerFoldTextDict[currentPlayer].text = "All In";

        // With no one left who can act, the round ends here. FinishBetting then picks the all-in
        // run-out.
        if (playersInRound.Count == 0)
        {
            FinishBetting();
        }
        
        foreach (Image i in pc.imagesList)
        {
            if (i.sprite == currentPlayer.face)
            {
                i.color = foldColour;
            }
        }

        // Same index adjustment as in Fold, because the current player was removed from
        // playerListForTurns above.
        currentPlayerNo--;
    }

    //Animation to move a folded player's bet into the pot
    public IEnumerator MoveFoldBet()
    {
        // The code before the first yield runs during StartCoroutine, so this reads the folding
        // player's marker before the turn moves on.
        GameObject GO = betPosDict[currentPlayer].GetChild(0).gameObject;

        // A marker that only says Check holds no chips, so it is destroyed on the spot. A marker
        // with chips slides to the pot over 0.75 s.
        if(GO.transform.GetChild(1).GetComponent<Text>().text != "Check")
        {
            GO.transform.DOMove(betPos.position, 0.75f);
        }
        if (GO.transform.GetChild(1).GetComponent<Text>().text == "Check")
        {
            Destroy(GO);
        }

        // Removed from betsList so MoveBets and DestroyBets at the end of the round do not touch
        // it.
        betsList.Remove(GO);

        yield return new WaitForSeconds(1);
        potAmt.text = "$ " + pot.ToString("n0");

        // Unity's overloaded null check treats a destroyed object as null, so a Check marker
        // destroyed above is not destroyed twice.
        if (GO != null)
        {
            Destroy(GO);
        }
    }

    public void FoldButton()
    {
        // An 80 ms vibration when the options setting is on, the same as the other buttons.
        if(oc.vibrationOn)
        {
            Vibration.Vibrate(80);
        }

        Fold();

        if (!bettingFinished)
        {
            NextPlayersTurn();
            GetCurrentPlayer();
            ToggleBetWindow();

            StartCoroutine(CurrentPlayerTakeTurn());
        }
    }

    public void RaiseButton()
    {
        // Chips needed to reach currentBetSize plus minimunBet. Example: currentBetSize 40,
        // minimunBet 20 and own bet 20 means adding 40, for a total of 60. If that is at least the
        // player's money, they go all in.
        int raise = currentBetSize + minimunBet - betAmtDict[currentPlayer];
        if (raise >= currentPlayer.money)
        {
            AllIn();
        }
        else
        {
            Bet(raise);
        }
        // Marks every player below the new currentBetSize as not done and the raiser as done.
        UpdateBettingCompleteDict();

        if (!bettingFinished)
        {
            NextPlayersTurn();
            GetCurrentPlayer();
            ToggleBetWindow();

            StartCoroutine(CurrentPlayerTakeTurn());
        }
    }

    //Slider Bet button
    public void SliderBet(int amt)
    {
        // amt is compared with the slider's float maximum; choosing the maximum goes all in and
        // any smaller value is a plain bet.
        if(amt == buic.slider.maxValue)
        {
            AllIn();
        }
        else
        {
            Bet(amt);
        }

        // Refreshes the current seat's stack text again. After AllIn this is the seat AllIn just
        // removed from the round, because currentPlayer still points to it.
        UpdatePlayerMoneyText();
        UpdateBettingCompleteDict();

        if (!bettingFinished)
        {
            NextPlayersTurn();
            GetCurrentPlayer();
            ToggleBetWindow();

            StartCoroutine(CurrentPlayerTakeTurn());
        }
    }

    //Next player goes on their own, just to open up the betting action a little.
    public IEnumerator EveryoneElseBetWithPause()
    {
        // The result is not used. After a one second pause control passes to gc.EveryoneElseBet.
        CheckIfBettingDone();

        yield return new WaitForSeconds(1);

        StartCoroutine(gc.EveryoneElseBet());
    }

    public void UpdatePlayerMoneyText()
    {
        // Only the current player's stack text is updated; SetUpPlayerAmtText refreshes every
        // seat.
        playerAmtText[currentPlayer].text = "$ " + currentPlayer.money.ToString("n0");
    }

    public void PostBlinds()
    {
        // The first seat in the turn order posts the small blind and play moves on. The second
        // test then sees the new current player at index 1, who posts the big blind. If the
        // current player starts at index 1, only the big blind is posted.
        if (playerListForTurns.IndexOf(currentPlayer) == 0)
        {
            smallBlindPlayer = currentPlayer;
            BetSmallBlind();
            NextPlayersTurn();
            GetCurrentPlayer();
            ToggleBetWindow();
        }
        // Each posting advances the turn, so after both blinds the third seat in the turn order is
        // current.
        if (playerListForTurns.IndexOf(currentPlayer) == 1 || playerListForTurns.IndexOf(currentPlayer) == 0)
        {
            bigBlindPlayer = currentPlayer;
            BetBigBlind();
            NextPlayersTurn();
            GetCurrentPlayer();
            ToggleBetWindow();
        }

        blindsPosted = true;
    }

    public void UpdateBettingCompleteDict()
    {
        // Anyone whose round total is below currentBetSize has to act again. The player who just
        // acted is marked done afterwards, so their own earlier entry does not matter.
        foreach (Player p in playersInRound)
        {
            if (betAmtDict[p] < currentBetSize)
            {
                bettingCompleteDict[p] = false;
            }
        }

        bettingCompleteDict[currentPlayer] = true;
    }

    public bool CheckIfBettingDone()
    {
        // Counts done flags only for players still in playersInRound. Folded and all-in players
        // are skipped, and an empty playersInRound returns true.
        bool allTheSame = false;
        int checkCount = 0;

        foreach (KeyValuePair<Player, bool> entry in bettingCompleteDict)
        {
            if (playersInRound.Contains(entry.Key)) //Incase they folded before the betting round was done. Dont need them to check.
            {
                if (entry.Value == true)
                {
                    checkCount++;
                }
            }
        }

        if (checkCount == playersInRound.Count)
        {
            allTheSame = true;
        }

        return allTheSame;
    }

    public void FinishBetting()
    {
        // Stops the action timer and blocks further turns before bets are swept.
        buic.countdownTimerOn = false;
        bettingFinished = true;

        // MoveBets starts the 0.75 s slides and DestroyBets waits the same time before adding the
        // bets to pot and removing the markers.
        MoveBets();
        StartCoroutine(DestroyBets());

        foreach (Player p in gc.currentPlayers)
        {
            ChangeColourOff(p);
        }



        // Clears completion flags so the next betting round starts with everyone owing an action.
        foreach (Player p in playersInRound)
        {
           
            bettingCompleteDict[p] = false;
        }

        // With one or no player able to act and someone all in, no more betting is possible, so
        // the rest of the board is dealt and settled.
        if ((playersInRound.Count == 0 || playersInRound.Count == 1) && someoneIsAllIn)
        {
            StartCoroutine(AllInFinishRoundBetter());
        }
        else if(bettingRound >= 3 && someoneIsAllIn)
        {
            StartCoroutine(AllInFinishRoundBetter());
        }
        else
        {
            // The round number goes up only on the normal path; gc.CheckBettingRound decides what
            // comes next. ToggleBetWindow hides the window because bettingFinished is now true.
            bettingRound++;
            StartCoroutine(gc.CheckBettingRound());

            ToggleBetWindow(); //off
        }
    }
    public void UpdatePot()
    {
        // Sums every entry in betAmtDict, then zeroes all of them. Example: bets of 20, 20 and 0
        // add 40 to pot and leave nothing to count twice.
        int newPotAmt = 0;

        foreach (KeyValuePair<Player, int> entry in betAmtDict)
        {
            newPotAmt += entry.Value;
        }

        foreach (Player p in gc.currentPlayers)
        {
            betAmtDict[p] = 0;
        }

        pot += newPotAmt;
        potAmt.text = "$ " + pot.ToString("n0");     
    }

    //Animation when someone moves a bet window in the centre of the table
    IEnumerator DestroyBets()
    {
        // The 0.75 s wait matches the slide length in MoveBets, so markers reach the centre before
        // the pot text changes and they are destroyed.
        yield return new WaitForSeconds(0.75f);

        UpdatePot();

        foreach (GameObject go in betsList)
        {
            Destroy(go);
        }

        betsList.Clear();
    }

    public void MoveBets()
    {
        // Reads the first Text found under each marker. Check-only markers pulse in place instead
        // of sliding, since they hold no chips.
        foreach (GameObject go in betsList)
        {
            if(go.GetComponentInChildren<Text>().text != "Check")
            {
                go.transform.DOMove(betPos.position, 0.75f);
            }
            if (go.GetComponentInChildren<Text>().text == "Check")
            {
                StartCoroutine(CheckSizeChange(go.transform));
            }
        }
    }

    IEnumerator CheckSizeChange(Transform t)
    {
        // Scales the marker's parent, which is the seat's bet position, up by 10% and back over
        // about half a second.
        t.parent.DOScale(1.1f, 0.25f);

        yield return new WaitForSeconds(0.25f);

        t.parent.DOScale(1f, 0.25f);
    }

    //Prepare the betting controller for another betting round
    public void ResetBetting()
    {
        // Prepares one betting round. It runs inside SetupNewBettingRound and again at the start
        // of an all-in run-out. minimunBet goes back to the big blind and blind posters are
        // cleared so PostBlinds can set them again.
        bettingFinished = false;
        currentBetSize = 0;
        minimunBet = bigBlind;

        blindsPosted = false;
        bigBlindPlayer = null;
        smallBlindPlayer = null;

        foreach (Player p in gc.currentPlayers)
        {
            betAmtDict[p] = 0;
            CheckDict[p] = false;
            p.betThisRound = false;
            p.betOnTurn = false;
        }
    }

    public void DecideWinnerAndEndRound()
    {
        // Reveals cards and runs cc's hand evaluation before the winner is chosen.
        duic.ShowCardsTest();
        cc.Test();

        // Any all-in during the hand sends payment through the side-pot logic instead of a single
        // pot.
        if (someoneIsAllIn)
        {
            StartCoroutine(AllInFinishRoundBetter());
        }
        else
        {
            if(playersInRound.Count > 1)
            {
                cc.FindWinnerTestButton();
            }

            // cc.splitPot picks between dividing the pot among splitPotwinners and giving it all
            // to winner.
            if (cc.splitPot == true)
            {
                PayOutSplitPot();
            }
            else
            {
                StartCoroutine(WinPot()); //Transfer the money from the bet window back to them. This may have an animation.
            }
        }
    }

    public void PayOutSplitPot()
    {
        // pot / count is integer division, so RoundToInt gets an already truncated value. Example:
        // pot 1000 and 3 winners gives 333 each with 1 odd chip, so the payouts are 334, 333, 333
        // and pot ends at 0. splitPotwinners must not be empty.
        int splitPotAmt = Mathf.RoundToInt(pot / splitPotwinners.Count); //how much money each winner gets back
        int oddChips = pot % splitPotwinners.Count; //the first winner takes what does not divide

        foreach (Player p in splitPotwinners)
        {
            StartCoroutine(WinSplitPotAmt(splitPotAmt + oddChips, p));
            // Each payout coroutine's first frame runs before this subtraction, so the pot text it
            // writes is refreshed here afterwards.
            pot -= splitPotAmt + oddChips;
            oddChips = 0;
            potAmt.text = "$ " + pot.ToString("n0");
        }
    }
    public void PayOutSidePotSplitPot(int sidepot)
    {
        // Divides the same way as PayOutSplitPot but does not reduce pot; the caller has already
        // taken sidepot out of it.
        int splitPotAmt = Mathf.RoundToInt(sidepot / splitPotwinners.Count); //how much money each winner gets back
        int oddChips = sidepot % splitPotwinners.Count; //the first winner takes what does not divide

        potAmt.text = "$ " + pot.ToString("n0");

        foreach (Player p in splitPotwinners)
        {
            StartCoroutine(WinSplitPotAmt(splitPotAmt + oddChips, p));
            oddChips = 0;
        }
    }

    public IEnumerator WinSplitPotAmt(int i, Player player)
    {
        // A new marker appears at the pot, flies to the seat's stack text over 0.75 s, and counts
        // down while the stack counts up.
        GameObject bet = Instantiate(this.bet, betPos);

        bet.transform.GetChild(1).GetComponent<Text>().text = "$ " + i.ToString("n0");

        if (pot == 0)
        {
            potAmt.text = "";
        }
        if(pot != 0)
        {
            potAmt.text = "$ " + pot.ToString("n0");
        }

        bet.transform.DOMove(playerAmtText[player].transform.position, 0.75f);
        StartCoroutine(ScrollNumbers(player.money, player.money + i, playerAmtText[player], bet));
        StartCoroutine(ScrollNumbers(i, 0, bet.transform.GetChild(1).GetComponent<Text>(), bet));
        // The stack is credited at once; the counting text is only the display.
        player.money += i;

        yield return new WaitForSeconds(1.5f);
    }

    //Transfer the money from the bet window back to them. This may have an animation. This is the regular one for when it isnt a split pot.
    public IEnumerator WinPot()
    {
        // Pays the whole pot to winner, which must be set first. The marker only moves to the seat
        // when the hand is not a split pot.
        GameObject bet = Instantiate(this.bet, betPos);

        bet.transform.GetChild(1).GetComponent<Text>().text = "$ " + pot.ToString("n0");

        potAmt.text = "";

        if (!cc.splitPot)
        {
            bet.transform.DOMove(playerAmtText[winner].transform.position, 0.75f);
        }

        StartCoroutine(ScrollNumbers(winner.money, winner.money + pot, playerAmtText[winner], bet));
        StartCoroutine(ScrollNumbers(pot, 0, bet.transform.GetChild(1).GetComponent<Text>(), bet));

        winner.money += pot;

        yield return new WaitForSeconds(3.5f);
    }

    public IEnumerator ScrollNumbers(int beginningNo, int endNo, Text text, GameObject bet) //pot nums can go backwards
    {
        // Counts the text toward endNo in steps of 150 when the gap is over 1000, 15 when over
        // 100, and otherwise 1, so it always lands exactly. Example: 0 to 1250 takes two steps of
        // 150 to 300, fifty-seven steps of 15 to 1155, then 95 single steps.
        bool run = true;

        // Half a second of delay so counting starts after the marker has begun moving.
        yield return new WaitForSeconds(0.5f);

        while (run)
        {
            if (beginningNo < endNo)
            {
                if(endNo - beginningNo > 1000)
                {
                    beginningNo += 150;
                }
                else if(endNo - beginningNo > 100)
                {
                    beginningNo += 15;
                }
                else
                {
                    beginningNo += 1;
                }          
                text.text = "$ " + beginningNo.ToString("n0");
            }
       
            if (beginningNo > endNo)
            {
                if(beginningNo - endNo > 1000)
                {
                    beginningNo -= 150;
                }
                else if(beginningNo - endNo > 100)
                {
                    beginningNo -= 15;
                }
                else
                {
                    beginningNo -= 1;
                }
                text.text = "$ " + beginningNo.ToString("n0");
            }

            // The marker is destroyed only when the count hits endNo and the marker still exists.
            // Two counters are started on the same marker, and whichever ends first destroys it.
            if (bet != null && beginningNo == endNo)
            {
                Destroy(bet);
                run = false;
            }
          
            // So small that each step in practice waits about one frame.
            yield return new WaitForSeconds(0.00000001f);
        }
    }

    public IEnumerator WinSidePot(int amt)
    {
        // Same as WinPot but pays amt instead of the whole pot, for one side pot.
        GameObject bet = Instantiate(this.bet, betPos);

        bet.transform.GetChild(1).GetComponent<Text>().text = "$ " + pot.ToString("n0");
        potAmt.text = "$ " + pot.ToString("n0");

        if (!cc.splitPot)
        {
            bet.transform.DOMove(playerAmtText[winner].transform.position, 0.75f);
        }
        

        StartCoroutine(ScrollNumbers(winner.money, winner.money + amt, playerAmtText[winner], bet));
        StartCoroutine(ScrollNumbers(amt, 0, bet.transform.GetChild(1).GetComponent<Text>(), bet));

        winner.money += amt;

        yield return new WaitForSeconds(1.5f);
    }

    //For now, simulates another player choosing to call during betting round.
    public void nextplayertestbutton()
    {
        // Advances the turn and refreshes highlight and window without any AI action, for the test
        // buttons.
        NextPlayersTurn();

        if (playersInRound.Count > 0)
        {
            GetCurrentPlayer();
            ToggleBetWindow();
        }
    }

    public IEnumerator CurrentPlayerTakeTurn() //random time between certain amount of seconds, then makes a decision
    {
        // The AI waits between 1.5 and 2.3 seconds before acting.
        float timeBeforeDecision = UnityEngine.Random.Range(1.5f, 2.3f);
        Player player = currentPlayer;

        buic.StartCountdownTimer();

        yield return new WaitForSeconds(timeBeforeDecision);

        // Acts only if the same AI player is still current and the hand has not been stopped, so
        // waits left over from earlier turns do nothing.
        if (currentPlayer != gc.you && currentPlayer == player && bettingShouldStop == false)
        {
            aic.MakeDecision();
        }
    }

    private void CheckIfEveryonePassed()
    {
        // One player left with no one all in means everyone else folded, so that player wins
        // without a showdown.
        if (playersInRound.Count == 1 && !someoneIsAllIn)
        {
            StartCoroutine(EveryonePassed());
        }
    }

    public IEnumerator AllInFinishRoundBetter()
    {       
        // Runs out the board once all-ins end the betting, then splits the money into a main pot,
        // side pots and a final refund.
        buic.countdownTimerOn = false;
        bettingShouldStop = true;

        MoveBets();
        StartCoroutine(DestroyBets());

        List<Player> playersAtEnd = new List<Player>();
        List<Player> playersAtAllInAtEnd = new List<Player>();

        // Players at the showdown are those all in plus those still in the round; folded players
        // are only counted through what they put in.
        foreach (Player p in gc.currentPlayers)
        {
            if(p.allIn || playersInRound.Contains(p))
            {
                playersAtEnd.Add(p);
                if (p.allIn)
                {
                    playersAtAllInAtEnd.Add(p);
                }
            }
        }

        duic.ShowCardsTest();

        yield return new WaitForSeconds(1);

        // Resets the turn index and betting state because no more betting happens this hand.
        currentPlayerNo = 0;

        if (playersInRound.Count > 0)
        {
            GetCurrentPlayer();
        }
        ResetBetting();
        buic.TurnOffBettingWindow();

        // Deals whatever board cards are still missing for the current round number. Case 0 deals
        // the flop if it is absent, then the turn and river one second apart. Cases 1 and 2 deal
        // the turn if absent, then the river. Case 3 deals only a missing river.
        switch (bettingRound) //to deal the cards as needed for the final showdown
        {
            case 0:

                if (gc.flop.Count == 0)
                {
                    gc.DealFlop();
                    duic.ShowFlop();
                }

                yield return new WaitForSeconds(1);

                gc.DealTurn();
                duic.ShowTurn();

                yield return new WaitForSeconds(1);

                gc.DealRiver();
                duic.ShowRiver();
                cc.Test();            
                break;

            case 1:

                if (gc.turn.Count == 0)
                {
                    gc.DealTurn();
                    duic.ShowTurn();
                }

                yield return new WaitForSeconds(1);

                gc.DealRiver();
                duic.ShowRiver();
                cc.Test();

                yield return new WaitForSeconds(1);

                break;
            case 2:

                if (gc.turn.Count == 0)
                {
                    gc.DealTurn();
                    duic.ShowTurn();
                }

                yield return new WaitForSeconds(1);

                gc.DealRiver();
                duic.ShowRiver();
                cc.Test();

                yield return new WaitForSeconds(1);
                break;

            case 3:

                if (gc.river.Count == 0)
                {
                    gc.DealRiver();
                    duic.ShowRiver();
                }
                
                cc.Test();
                yield return new WaitForSeconds(1);

                break;
            case 4:
                bettingShouldStop = true;
                cc.Test();
                yield return new WaitForSeconds(1);
                break;
        }

        // Sorted by starting stack, smallest first. The smallest stack caps the main pot, because
        // that player cannot win more than each opponent matched.
        List<Player> sortedPlayersAtEnd = playersAtEnd.OrderBy(x => x.moneyAtStartOfHand).ToList();

        int mainPotAmt = 0;
        // Main pot is the smallest starting stack times the number at the showdown, plus each
        // folded player's spend capped at that stack. Example: A 200, B 500 and C 800 all in, with
        // D folding after 50, gives 200 × 3 + 50 = 650.
        mainPotAmt = sortedPlayersAtEnd[0].moneyAtStartOfHand * playersAtEnd.Count;
        foreach (Player p in gc.currentPlayers.Except(playersAtEnd)) //what those who folded put in
        {
            mainPotAmt += Mathf.Min(p.moneyAtStartOfHand - p.money, sortedPlayersAtEnd[0].moneyAtStartOfHand);
        }

        yield return new WaitForSeconds(1);

        List<List<CardData>> winners = new List<List<CardData>>();
        winners = cc.AndTheWinnerIsBetter(playersAtEnd);

        // The first hand returned is used as the winning hand for display.
        cc.winningHand = winners[0];

        // The main pot leaves pot before it is paid. What remains is shared out by the side-pot
        // steps below.
        pot -= mainPotAmt;
        potAmt.text = "$ " + pot.ToString("n0");

        int lastBetAmt = 0;

        if (cc.splitPot)
        {
            PayOutSidePotSplitPot(mainPotAmt);

            string splitPotWinners = "";
            string allIns = "";
            string allInDetails = "";

            // Builds a name list in the form "A, B and C": names before the last two get a comma,
            // the second-to-last gets none, and the last is prefixed with " and ".
            for (int i = 0; i < splitPotwinners.Count; i++)
            {
                if (i < splitPotwinners.Count - 2)
                {
                    splitPotWinners += splitPotwinners[i].name + ", ";
                }
                else if (i < splitPotwinners.Count - 1)
                {
                    splitPotWinners += splitPotwinners[i].name;
                }
                else
                {
                    splitPotWinners += " and " + splitPotwinners[i].name;
                }
            }

            // Loops over playersAtEnd but reads sortedPlayersAtEnd; both have the same length here
            // because nothing has been removed from the sorted list yet.
            for (int i = 0; i < playersAtEnd.Count; i++)
            {
                if (i < sortedPlayersAtEnd.Count - 2)
                {
                    allIns += sortedPlayersAtEnd[i].name + ", ";
                }
                else if (i < sortedPlayersAtEnd.Count - 1)
                {
                    allIns += sortedPlayersAtEnd[i].name;
                }
                else
                {
                    allIns += " and " + sortedPlayersAtEnd[i].name;
                }
            }

            allInDetails = "$" + mainPotAmt.ToString("n0") + " in the main pot between " + allIns + ". Split pot between " + splitPotWinners + ". They win $" + (mainPotAmt / splitPotwinners.Count) + " each.";
            Debug.Log(allInDetails);
            buic.mainPotDetails.text = allInDetails;
            // lastBetAmt records the stack level already paid out, and the shortest stack leaves
            // the list because it cannot win any later side pot.
            lastBetAmt = sortedPlayersAtEnd[0].moneyAtStartOfHand;
            sortedPlayersAtEnd.RemoveAt(0);
        }
        else
        {
            // Without a split, the whole main pot goes to winner through the same marker animation
            // used for split payouts.
            StartCoroutine(WinSplitPotAmt(mainPotAmt, winner));

            string allIns = "";
            string allInDetails;

            for (int i = 0; i < playersAtEnd.Count; i++)
            {
                if (i < playersAtEnd.Count - 2)
                {
                    allIns += playersAtEnd[i].name + ", ";
                }
                else if (i < playersAtEnd.Count - 1)
                {
                    allIns += playersAtEnd[i].name;
                }
                else
                {
                    allIns += " and " + playersAtEnd[i].name;
                }
            }

            allInDetails = "Main pot is $" + mainPotAmt.ToString("n0") + " between " + allIns + ". " + winner.name + " is the winner with a " + duic.handDict[winner.hand] + ". They win $" + mainPotAmt.ToString("n0") + ".";
            Debug.Log(allInDetails);

            buic.mainPotDetails.text = allInDetails;
            lastBetAmt = sortedPlayersAtEnd[0].moneyAtStartOfHand;
            sortedPlayersAtEnd.RemoveAt(0);
        }
        cc.splitPot = false;
        // Clears the split state so each side pot is judged fresh.
        splitPotwinners.Clear();

        sidePotCounter = 0;

        Debug.Log(lastBetAmt + " = lastbetamt");

        // With one player left and money in pot, that money is only that player's uncalled excess.
        // Example: A starts with 200 and B with 500, both all in; the main pot is 400, and the
        // remaining 300 goes back to B.
        if (sortedPlayersAtEnd.Count == 1 && pot > 0)
        {
            string moneyBackStr = "";
            moneyBackStr = "$" + pot.ToString("n0") + " left in pot. " + sortedPlayersAtEnd[0].name + " gets their money back.";
            Debug.Log(moneyBackStr);
            buic.moneyBackDetails.text = moneyBackStr;
            int remainingMoneyBack = pot;
            pot = 0;
            StartCoroutine(WinSplitPotAmt(remainingMoneyBack, sortedPlayersAtEnd[0]));
        }

        // Each pass handles one side pot between the players still in sortedPlayersAtEnd. It stops
        // doing work once pot is empty or fewer than two players remain.
        for (int i = 0; i < playersAtEnd.Count; i++)
        {
            if (pot > 0 && sortedPlayersAtEnd.Count > 1)
            {
                int stillInCount = 0;

                foreach (Player p in sortedPlayersAtEnd)
                {
                    if (!p.allIn)
                    {
                        stillInCount++;
                    }
                }

                winner = null;
                splitPotwinners.Clear();
                int newBetAmt = 0;
                // The side pot's level is the next smallest starting stack minus the level already
                // paid. Example: A 200, B 500, C 800 gives 300 after the main pot.
                newBetAmt = sortedPlayersAtEnd[0].moneyAtStartOfHand - lastBetAmt;
                Debug.Log("newbetamt " + newBetAmt);
                int sidePotAmt = 0;

                Debug.Log("still in count should be 1: " + stillInCount + " sorted players at end " + sortedPlayersAtEnd.Count + ". pot " + pot);

                // If no remaining player is all in, the whole remaining pot is this side pot.
                // Otherwise it is the level times the remaining players plus each folded player's
                // spend inside that band. Example: 300 × 2 = 600, and D's 50 adds clamp(50 − 200,
                // 0, 300) = 0.
                if (stillInCount == sortedPlayersAtEnd.Count) 
                {
                    sidePotAmt = pot;
                }
                else
                {
                    sidePotAmt = newBetAmt * sortedPlayersAtEnd.Count;
                    foreach (Player p in gc.currentPlayers.Except(playersAtEnd))
                    {
                        sidePotAmt += Mathf.Clamp(p.moneyAtStartOfHand - p.money - lastBetAmt, 0, newBetAmt);
                    }
                }

                // Counts from 1, and that number is the index written in buic.sidePotDetailsList,
                // so the list needs an entry at each side pot number used.
                sidePotCounter++;

                yield return new WaitForSeconds(1);

                Debug.Log("should be more than 1 : " + sortedPlayersAtEnd.Count);
                Debug.Log(lastBetAmt + " = lastbetamt");

                List<List<CardData>> winners2 = new List<List<CardData>>();
                // Only players still in the sorted list compete for this side pot.
                winners2 = cc.AndTheWinnerIsBetter(sortedPlayersAtEnd);
                cc.winningHand = winners2[0];

                pot -= sidePotAmt;
                potAmt.text = "$ " + pot.ToString("n0");

                if (cc.splitPot)
                {
                    string splitPotWinners = "";
                    string allIns = "";

                    for (int j = 0; j < sortedPlayersAtEnd.Count; j++)
                    {
                        if (j < sortedPlayersAtEnd.Count - 2)
                        {
                            allIns += sortedPlayersAtEnd[j].name + ", ";
                        }
                        else if (j < sortedPlayersAtEnd.Count - 1)
                        {
                            allIns += sortedPlayersAtEnd[j].name;
                        }
                        else
                        {
                            allIns += " and " + sortedPlayersAtEnd[j].name;
                        }
                    }

                    for (int j = 0; j < splitPotwinners.Count; j++)
                    {
                        if (j < splitPotwinners.Count - 2)
                        {
                            splitPotWinners += splitPotwinners[j].name + ", ";
                        }
                        else if (j < splitPotwinners.Count - 1)
                        {
                            splitPotWinners += splitPotwinners[j].name;
                        }
                        else
                        {
                            splitPotWinners += " and " + splitPotwinners[j].name;
                        }
                    }


                    string sidePotDetails = "";
                    sidePotDetails = "Side pot " + sidePotCounter + " of $ " + sidePotAmt.ToString("n0") + " between " + allIns + ". Split pot between " + splitPotWinners + ". They win $" + (sidePotAmt / splitPotwinners.Count).ToString("n0") + " each.";
                    Debug.Log(sidePotDetails);
                    // newBetAmt is 0 when the next player started with the same stack as the level
                    // just paid; payout and text are then skipped.
                    if(newBetAmt != 0)
                    {
                        PayOutSidePotSplitPot(sidePotAmt);
                        buic.sidePotDetailsList[sidePotCounter].text = sidePotDetails;
                    }                   

                    lastBetAmt = sortedPlayersAtEnd[0].moneyAtStartOfHand;
                    sortedPlayersAtEnd.RemoveAt(0);
                }
                else
                {
                    string sidePotsStillIn = "";
                    string sidePotDetails = "";

                    for (int j = 0; j < sortedPlayersAtEnd.Count; j++)
                    {
                        if (j < sortedPlayersAtEnd.Count - 2)
                        {
                            sidePotsStillIn += sortedPlayersAtEnd[j].name + ", ";
                        }
                        else if (j < sortedPlayersAtEnd.Count - 1)
                        {
                            sidePotsStillIn += sortedPlayersAtEnd[j].name;
                        }
                        else
                        {
                            sidePotsStillIn += " and " + sortedPlayersAtEnd[j].name;
                        }
                    }

                    sidePotDetails = "Side pot " + sidePotCounter + " of $ " + sidePotAmt.ToString("n0") + " between " + sidePotsStillIn + ". " + winner.name + " is the winner with a " + duic.handDict[winner.hand] + ". They win $" + sidePotAmt.ToString("n0") + ".";
                    Debug.Log(sidePotDetails);
                    Debug.Log(sidePotCounter + " should be side pot no");
                    Debug.Log(buic.sidePotDetailsList.Count + " should be 6");
                    if (newBetAmt != 0)
                    {
                        buic.sidePotDetailsList[sidePotCounter].text = sidePotDetails;
                        StartCoroutine(WinSplitPotAmt(sidePotAmt, winner));
                    }                       

                    // Moves up one stack level. In the A, B, C example, after the 600 side pot C
                    // alone remains with 300 in pot.
                    lastBetAmt = sortedPlayersAtEnd[0].moneyAtStartOfHand;
                    sortedPlayersAtEnd.RemoveAt(0);
                }
            }
        }

        Debug.Log(sortedPlayersAtEnd.Count+"Should be 1");
        Debug.Log("pot test " + pot);

        // The last remaining player gets back whatever no one else could match, e.g. C's 300
        // above. sortedPlayersAtEnd must hold that player.
        if (sortedPlayersAtEnd.Count <= 1 && pot != 0)
        {
            Debug.Log("sidePotCounter = " + sidePotCounter);
            string moneyBackStr = "";
            moneyBackStr = "$" + pot.ToString("n0") + " left in the pot. " + sortedPlayersAtEnd[0].name + " gets their money back.";
            Debug.Log(moneyBackStr);
            buic.moneyBackDetails.text = moneyBackStr;
            int remainingMoneyBack = pot;
            pot = 0;
            StartCoroutine(WinSplitPotAmt(remainingMoneyBack, sortedPlayersAtEnd[0]));
        }

        // Moves to the all-in winner panel after the payouts have been started.
        duic.MoveOnAllInWinnerPanel();
    }

    private IEnumerator EveryoneFoldedToAllIn(Player p)
    {
        // Pays the single all-in player once everyone else has folded.
        MoveBets();
        StartCoroutine(DestroyBets());

        buic.TurnOffBettingWindow();

        bettingShouldStop = true;

        winner = p;

        // Started from Fold only when playersInRound is empty, so this loop is skipped there and
        // UpdatePot collects the remaining bets.
        foreach (Player pl in playersInRound)
        {
            if (betPosDict[pl].childCount > 0)
            {
                GameObject GO = betPosDict[pl].GetChild(0).gameObject;

                GO.transform.DOMove(betPos.position, 0.75f);
                pot += betAmtDict[pl];

                yield return new WaitForSeconds(1);
                potAmt.text = "$ " + pot.ToString("n0");
                Destroy(GO);

                betAmtDict[pl] = 0;
                betsList.Clear();              
            }
        }

        // Adds every remaining betAmtDict entry to pot before WinPot pays it all out.
        UpdatePot();

        yield return new WaitForSeconds(2f);

        StartCoroutine(WinPot());
        duic.ShowWinnerInfoPanel(winner);
    }

    private IEnumerator EveryonePassed()
    {
        // The last player in the round wins. Each remaining bet marker slides in, one per second,
        // and is added to pot before WinPot runs.
        bettingShouldStop = true;

        winner = playersInRound[0];

        foreach (Player p in playersInRound)
        {
            if (betPosDict[p].childCount > 0)
            {
                GameObject GO = betPosDict[p].GetChild(0).gameObject;

                GO.transform.DOMove(betPos.position, 0.75f);
                // The amount is added and then zeroed in betAmtDict, so the later sweep in
                // UpdatePot cannot count it again.
                pot += betAmtDict[p];
                yield return new WaitForSeconds(1);
                potAmt.text = "$ " + pot.ToString("n0");
                Destroy(GO);

                betAmtDict[p] = 0;
                betsList.Clear();
            }
        }

        yield return new WaitForSeconds(1);

        StartCoroutine(WinPot());

        ToggleBetWindow();

        yield return new WaitForSeconds(2f);

        // Reads playersInRound[0] two seconds later, so the list must still hold the winner then.
        duic.ShowWinnerInfoPanel(playersInRound[0]);
    }

    public void CallTestButton()
    {
        // Each test button runs one action for the current player and then advances the turn
        // without starting an AI decision.
        Call();

        nextplayertestbutton();
    }

    public void CheckTestButton()
    {
        Check();
        nextplayertestbutton();
    }

    public void RaiseTestButton()
    {
        Raise();
        nextplayertestbutton();
    }

    public void FoldTestButton()
    {
        Fold();
        nextplayertestbutton();

    }

    public void AllInTestButton()
    {
        AllIn();
        nextplayertestbutton();

    }

    //Test button

    public void AllTheSameHandButton()
    {
        // Gives every player the same two hole cards, with the same numbers and suits, so hands
        // tie and the split-pot paths run.
        foreach(Player p in gc.currentPlayers)
        {
            p.cards[0].number = 11;
            p.cards[0].suit = 2;
            p.cards[1].number = 3;
            p.cards[1].suit = 3;
        }
    }

    public void TestGetOdds()
    {
    }

    public int RandOpeningBet()
    {
        // Random.Range with int arguments excludes the maximum, so this returns 3 or 4 big blinds.
        // Example: bigBlind 20 gives 60 or 80.
        return UnityEngine.Random.Range(3, 5) * bigBlind;
    }

    public IEnumerator CheckIfSomeoneWonGame()
    {
        // Waits 0.1 s before checking, then shows the winning screen if the game is over.
        yield return new WaitForSeconds(0.1f);

        if (SomeoneWonGame() == true)
        {
            buic.ShowWinningScreen();
        }
    }

    public bool SomeoneWonGame()
    {
        // True only when exactly one player has money above zero. If no player has money, this
        // returns false.
        bool someoneWon = false;
        int moneybagCounter = 0;

        foreach (Player p in gc.currentPlayers)
        {
            if (p.money > 0)
            {
                moneybagCounter++;
            }
        }
        if (moneybagCounter == 1)
        {
            someoneWon = true;
        }

        return someoneWon;
    }


    /// <summary>
    /// Measured in whole minutes of scaled time, because Update compares it with the floored minute
    /// count.
    /// </summary>
    public int blindIncreaseTime = 15;
    /// <summary>
    /// Current blind level, a key into blindsDict from 1 to 9.
    /// </summary>
    private int blindsNo = 1;

    //Testing
    public List<Player> splitPotwinners = new List<Player>();

    public int betAmtForTesting = 50;

    //BettingUI
    public List<GameObject> betsList = new List<GameObject>();
    /// <summary>
    /// Declared and set to an empty list; this class never reads it.
    /// </summary>
    public List<SidePot> sidePotsList = new List<SidePot>();

    //Player Controller
    public GameController gc;
    /// <summary>
    /// Controllers this class calls into. They must be assigned before InitializeBetting runs,
    /// because it reads gc and pc straight away.
    /// </summary>
    public PlayerController pc;
    public CardController cc;
    public DealingUIController duic;
    public AIController aic;
    public OddsDict od;
    public BettingUIController buic;
    public OptionsController oc;

    //Rounds & Turns
    public bool blindsPosted;
    /// <summary>
    /// smallBlind comes from blindsDict; bigBlind is always twice smallBlind.
    /// </summary>
    public int smallBlind;
    public Player smallBlindPlayer;
    public int bigBlind;
    public Player bigBlindPlayer;

    /// <summary>
    /// The player WinPot, WinSidePot and the all-in text pay and name; it must be set before those
    /// run.
    /// </summary>
    public Player winner;

    /// <summary>
    /// True once a betting round is closed; button handlers use it to decide whether to advance the
    /// turn.
    /// </summary>
    public bool bettingFinished;

    /// <summary>
    /// Betting round of the hand, raised in FinishBetting. AllInFinishRoundBetter uses it to decide
    /// which board cards are still missing.
    /// </summary>
    public int bettingRound;
    /// <summary>
    /// Raise step: the largest single amount put in this round, starting at the big blind after
    /// ResetBetting.
    /// </summary>
    public int minimunBet;
    /// <summary>
    /// Highest total any player has put in this betting round; Call matches it.
    /// </summary>
    public int currentBetSize;

    /// <summary>
    /// Stack given to every player in InitializeBetting.
    /// </summary>
    public int startingAmt = 1000;

    //Player Amt Texts
    public Text playerOneAmt;
    public Text playerTwoAmt;
    public Text playerThreeAmt;
    public Text playerFourAmt;
    public Text playerFiveAmt;
    public Text yourAmt;
    public Text potAmt;
    /// <summary>
    /// Maps each player to their stack text; built from gc.currentPlayers by list position.
    /// </summary>
    private Dictionary<Player, Text> playerAmtText;

    //Player Fold Texts
    public Text playerOneFoldText;
    public Text playerTwoFoldText;
    public Text playerThreeFoldText;
    public Text playerFourFoldText;
    public Text playerFiveFoldText;
    public Text youFoldText;
    /// <summary>
    /// Shows FOLD or All In per seat; cleared at the start of each hand.
    /// </summary>
    private Dictionary<Player, Text> playerFoldTextDict;

    //Player Turn Colours
    public Image youBorderImage;
    public Image playerOneBorderImage;
    public Image playerTwoBorderImage;
    public Image playerThreeBorderImage;
    public Image playerFourBorderImage;
    public Image playerFiveBorderImage;
    /// <summary>
    /// Border images in seat order, built in Awake.
    /// </summary>
    public Image[] imageBorders;

    //Player Bet UI Transform
    public Transform youBetPos;
    public Transform playerOneBetPos;
    public Transform playerTwoBetPos;
    public Transform playerThreeBetPos;
    public Transform playerFourBetPos;
    public Transform playerFiveBetPos;
    /// <summary>
    /// Bet marker prefab. Child 0 is the chip graphic and child 1 holds the label Text, and the
    /// code reads both by index.
    /// </summary>
    public GameObject bet;

    //Player Betting Amounts = HOW MUCH THEY HAVE BET THIS TURN
    public int youBetAmt;
    /// <summary>
    /// Seed values copied once into betAmtDict in InitializeBetting; the dictionary is what changes
    /// afterwards.
    /// </summary>
    public int p1BetAmt;
    public int p2BetAmt;
    public int p3BetAmt;
    public int p4BetAmt;
    public int p5BetAmt;

    //Player Checks - HAS EVERYONE CHECKED?
    public bool youCheck;
    public bool p1Check;
    public bool p2Check;
    public bool p3Check;
    public bool p4Check;
    public bool p5Check;

    //Check Handling
    public Dictionary<Player, bool> CheckDict;
    /// <summary>
    /// Chips each player has put in this betting round; zeroed by UpdatePot, ResetBetting and the
    /// payout sweeps.
    /// </summary>
    public Dictionary<Player, int> betAmtDict;
    private Dictionary<Player, Transform> betPosDict;
    /// <summary>
    /// Centre of the table, where markers fly in and payout markers are created.
    /// </summary>
    public Transform betPos;

    //Colours
    public Color originalColour;
    public Color activeColour;
    public Color foldColour;
    public Color originalFoldColour;

    /// <summary>
    /// Blind level to small blind, filled in Awake.
    /// </summary>
    private Dictionary<int, int> blindsDict;

    /// <summary>
    /// Players who can still act. Folding or going all in removes a player, and both changes must
    /// also be made to playerListForTurns.
    /// </summary>
    public List<Player> playersInRound; //This is in rotation
    public Player currentPlayer;
    /// <summary>
    /// Turn order rotated from the dealer; currentPlayerNo indexes it.
    /// </summary>
    public List<Player> playerListForTurns;
    /// <summary>
    /// Index into playerListForTurns; Fold and AllIn lower it by one so the next advance lands on
    /// the correct seat.
    /// </summary>
    public int currentPlayerNo;

    private Dictionary<Player, Image> borderDict;

    /// <summary>
    /// Set once the hand is being settled, so pending AI decisions in CurrentPlayerTakeTurn do
    /// nothing.
    /// </summary>
    public bool bettingShouldStop;

    public bool youBetDone;
    public bool p1BetDone;
    public bool p2BetDone;
    public bool p3BetDone;
    public bool p4BetDone;
    public bool p5BetDone;
    /// <summary>
    /// Per-player flag meaning the player has acted on the current bet; CheckIfBettingDone needs
    /// all of them true for players still in the round.
    /// </summary>
    public Dictionary<Player, bool> bettingCompleteDict;

    //All Ins

    private int allInBetAmt;
    /// <summary>
    /// Order in which players went all in this hand, starting at 0 and reset each hand.
    /// </summary>
    private int allInOrderCounter;
    /// <summary>
    /// Side pot number for the current showdown, reset before side pots are counted.
    /// </summary>
    private int sidePotCounter;

    /// <summary>
    /// Set by AllIn and cleared in SetupNewBettingRound. It sends endings to AllInFinishRoundBetter
    /// and blocks the EveryonePassed shortcut.
    /// </summary>
    public bool someoneIsAllIn;

    /// <summary>
    /// Orbit count for the betting round; orbit 0 is when the big blind's completion flag is held
    /// false.
    /// </summary>
    public int orbitNo;
    public int nextPlayerCounter;

    /// <summary>
    /// Seconds since the last blind rise.
    /// </summary>
    private float blindCounter;

    /// <summary>
    /// Chips in the middle. Bets join it when swept, and payouts take it back down.
    /// </summary>
    public int pot;
    /// <summary>
    /// blindCounter in whole minutes.
    /// </summary>
    private int time;

    /// <summary>
    /// Set true when the blinds rise.
    /// </summary>
    public bool blindsIncreaseThisRound;

}

/// <summary>
/// Holds no data; only sidePotsList uses this type.
/// </summary>
public class SidePot
{
}
