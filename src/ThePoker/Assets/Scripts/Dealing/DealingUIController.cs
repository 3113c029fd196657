/*
 * Animates the poker table with DOTween: it spawns card prefabs at the dealer stack, slides them
 * to seat, flop, turn or river spots, burns and clears cards, moves the dealer chip, and slides
 * the winner panels on and off. Awake packs the inspector transforms into arrays.
 * SetupDealerListPositions must run before seat cards are dealt, because CreateAndMoveCard reads
 * dealPositions, which is allPositions rotated so the dealer comes first. Seat codes 0–5 index
 * players and codes 9, 8 and 7 mean flop, turn and river. Card data comes from gc and
 * pc.dealerList, and spawned cards are tracked in allCards and in each player's cardGOs.
 * Coroutines with fixed waits set the timing between steps.
 */
using DG.Tweening;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

public class DealingUIController : MonoBehaviour
{
    /// <summary>
    /// Filled by CreateAndMoveCard and emptied by ClearCards; burned cards are never added.
    /// </summary>
    public List<GameObject> allCards = new List<GameObject>();
    #region variables
    public CardController cc;
    public GameController gc;
    public PlayerController pc;
    public BettingController bc;
    public BettingUIController buic;
    public OptionsController oc;

    #region direct refs
    public Sprite spades,hearts, diamonds, clubs;
    public Sprite tempImage;
    public GameObject cardPrefab;
    public Transform cardParent;

    /// <summary>
    /// Filled once in Awake; Hand.na maps to an empty string so the panel shows no hand name.
    /// </summary>
    public Dictionary<Hand, string> handDict = new Dictionary<Hand, string>();


    public Transform youFirstPos, youSecondPos;
    public Transform[] youPos;

    public Transform oppOneFirstPos, oppOneSecondPos;
    public Transform[] oppOnePos;

    public Transform oppTwoFirstPos, oppTwoSecondPos;
    public Transform[] oppTwoPos;

    public Transform oppThreeFirstPos, oppThreeSecondPos;
    public Transform[] oppThreePos;

    public Transform oppFourFirstPos, oppFourSecondPos;
    public Transform[] oppFourPos;

    public Transform oppFiveFirstPos, oppFiveSecondPos;
    public Transform[] oppFivePos;

    public Transform flopOnePos, flopTwoPos, flopThreePos;
    public Transform[] flopPos;

    public Transform turnPos;
    public Transform riverPos;

    public Transform[] turnPosArray;
    public Transform[] riverPosArray;

    /// <summary>
    /// Seat position pairs in fixed table order, where index 0 is the local player.
    /// </summary>
    public List<Transform[]> allPositions;

    /// <summary>
    /// Stays null until SetupDealerListPositions runs; CreateAndMoveCard indexes it for seat codes
    /// 0–5.
    /// </summary>
    public List<Transform[]> dealPositions;

    public Text yourHand, oppOneHand, oppTwoHand, oppThreeHand, oppFourHand, oppFiveHand;
    public Text[] handDescriptions;

    public Transform discardTarget;

    public Transform dealerChip;
    public Ease e;
    public Transform youDealerChipPos, oneDealerChipPos, twoDealerChipPos, threeDealerChipPos, fourDealerChipPos, fiveDealerChipPos;
    public Transform[] dealerChipPositions;
    public Text winnerText;
    public Text winnerIsText, winningHandText;

    public CardPrefabScript card1, card2, card3, card4, card5;

    public GameObject handTextBg, cardsBg;

    public GameObject WinningInfoPanel;
    public Vector3 winningInfoPanelOffscreenPos;
    public Transform winningInfoPanelOnscreenPos;

    public Transform allInWinningInfoPanel;

    public GameObject dealButtonPanel;
    public Transform dealButtonOffscreenPos;

    public Transform dealerStack;
    #endregion


    /// <summary>
    /// Must run before any dealing call, since every position array used below is built here; it
    /// also records the winner panel's start position as its offscreen target.
    /// </summary>
    private void Awake()
    {
        winningInfoPanelOffscreenPos = WinningInfoPanel.transform.position;
        youPos = new Transform[2] {youFirstPos, youSecondPos};
        oppOnePos = new Transform[2] { oppOneFirstPos, oppOneSecondPos };
        oppTwoPos = new Transform[2] { oppTwoFirstPos, oppTwoSecondPos };
        oppThreePos = new Transform[2] { oppThreeFirstPos, oppThreeSecondPos };
        oppFourPos = new Transform[2] { oppFourFirstPos, oppFourSecondPos };
        oppFivePos = new Transform[2] { oppFiveFirstPos, oppFiveSecondPos };
        allPositions = new List<Transform[]>();
        allPositions.Add(youPos);
        allPositions.Add(oppOnePos);
        allPositions.Add(oppTwoPos);
        allPositions.Add(oppThreePos);
        allPositions.Add(oppFourPos);
        allPositions.Add(oppFivePos);
        handDict.Add(Hand.HighCard, "high card");
        handDict.Add(Hand.Pair, "pair");
        handDict.Add(Hand.TwoPair, "two pair");
        handDict.Add(Hand.ThreeOfAKind, "three of a kind");
        handDict.Add(Hand.Straight, "straight");
        handDict.Add(Hand.Flush, "flush");
        handDict.Add(Hand.FullHouse, "full house");
        handDict.Add(Hand.FourOfAKind, "four of a kind");
        handDict.Add(Hand.StraightFlush, "straight flush");
        handDict.Add(Hand.RoyalFlush, "royal flush");
        handDict.Add(Hand.na, "");
        flopPos = new Transform[3] { flopOnePos, flopTwoPos, flopThreePos };
        turnPosArray = new Transform[1] { turnPos };
        riverPosArray = new Transform[1] { riverPos };
        handDescriptions = new Text[6] { yourHand, oppOneHand, oppTwoHand, oppThreeHand, oppFourHand, oppFiveHand };
        dealerChipPositions = new Transform[6] { youDealerChipPos, oneDealerChipPos, twoDealerChipPos, threeDealerChipPos, fourDealerChipPos, fiveDealerChipPos };
    }

    #endregion

    #region SetupCard
    //sets up 1 card
    public void SetupCard(CardData cardData, CardPrefabScript card)
    {
        // Cleared first so a suit outside 0–3 leaves a null sprite rather than the previous card's
        // sprite.
        tempImage = null;
        switch(cardData.suit)
        {
            case 0:
                tempImage = spades;
                card.number.color = Color.black;
                break;
            case 1:
                tempImage = hearts;
                card.number.color = Color.red;
                break;
            case 2:
                tempImage = diamonds;
                card.number.color = Color.red;
                break;
            case 3:
                tempImage = clubs;
                card.number.color = Color.black;
                break;
        }
        card.suit.sprite = tempImage;
        // The numeric text is set first and overwritten only for face values: 7 stays "7", 12
        // becomes "Q", 1 becomes "A".
        card.number.text = cardData.number.ToString();
        switch (cardData.number)
        {
            case 1:
                card.number.text = "A";
                return;
            case 11:
                card.number.text = "J";
                return;
            case 12:
                card.number.text = "Q";
                return;
            case 13:
                card.number.text = "K";
                return;
        }
    }

    /// <summary>
    /// Spawns the card as a child of places[i] and reads the data by fixed seat (gc.you,
    /// gc.otherPlayers), not by dealer order; any other code leaves an empty list, so cardData[i]
    /// throws.
    /// </summary>
    public void CreateCard(int playerno, Transform[] places, int i)
    {
        GameObject card1 = Instantiate(cardPrefab, places[i]);
        List<CardData> cardData = new List<CardData>();
        switch (playerno)
        {
            case 0:
                cardData = gc.you.cards;
                break;
            case 1:
                cardData = gc.otherPlayers[0].cards;
                break;
            case 2:
                cardData = gc.otherPlayers[1].cards;
                break;
            case 3:
                cardData = gc.otherPlayers[2].cards;
                break;
            case 4:
                cardData = gc.otherPlayers[3].cards;
                break;
            case 5:
                cardData = gc.otherPlayers[4].cards;
                break;
            case 9:
                cardData = gc.flop;
                break;
            case 8:
                cardData = gc.turn;
                break;
            case 7:
                cardData = gc.river;
                break;
            
        }
        SetupCard(cardData[i], card1.GetComponent<CardPrefabScript>());
    }
    #endregion

    #region setup dealing
    public void TestButton()
    {
        StartCoroutine(DealCardsWithPauses());
    }

    /// <summary>
    /// BurnWithPause runs on its own, so its inner wait does not delay this routine; the 0.5s wait
    /// here gives the gap, and the three flop cards follow 0.2s apart.
    /// </summary>
    public IEnumerator ShowFlopCoroutine()
    {
        StartCoroutine(BurnWithPause());
        yield return new WaitForSeconds(0.5f);
        CreateAndMoveCard(9, flopPos, 0);
        yield return new WaitForSeconds(0.2f);
        CreateAndMoveCard(9, flopPos, 1);
        yield return new WaitForSeconds(0.2f);
        CreateAndMoveCard(9, flopPos, 2);
    }

    public void ShowTurn()
    {
        StartCoroutine(BurnWithPauseTurn());
    }

    /// <summary>
    /// Burns a card, waits half a second, then deals the single turn card; the river version below
    /// does the same with code 7.
    /// </summary>
    public IEnumerator BurnWithPauseTurn()
    {
        BurnCard();
        yield return new WaitForSeconds(0.5f);
        CreateAndMoveCard(8, turnPosArray, 0);
    }

    public IEnumerator BurnWithPauseRiver()
    {
        BurnCard();
        yield return new WaitForSeconds(0.5f);
        CreateAndMoveCard(7, riverPosArray, 0);
    }

    /// <summary>
    /// Its trailing wait only delays this coroutine's own end, which callers using StartCoroutine
    /// do not wait for.
    /// </summary>
    public IEnumerator BurnWithPause()
    {
        BurnCard();
        yield return new WaitForSeconds(0.5f);
    }

    public void ShowRiver()
    {
        StartCoroutine(BurnWithPauseRiver());
    }

    public void ShowFlop()
    {
        StartCoroutine(ShowFlopCoroutine());
    }

    /// <summary>
    /// For seat codes 0–5, playerno indexes pc.dealerList in deal order, and the switch replaces
    /// the places argument with the matching position array, so the caller's array is ignored.
    /// </summary>
    public void CreateAndMoveCard(int playerno, Transform[] places, int i)
    {
        List<CardData> cardData = new List<CardData>();
        switch (playerno)
        {
            case 0:
                cardData = pc.dealerList[0].cards;
                places = dealPositions[0];
                break;
            case 1:
                cardData = pc.dealerList[1].cards;
                places = dealPositions[1];
                break;
            case 2:
                cardData = pc.dealerList[2].cards;
                places = dealPositions[2];
                break;
            case 3:
                cardData = pc.dealerList[3].cards;
                places = dealPositions[3];
                break;
            case 4:
                cardData = pc.dealerList[4].cards;
                places = dealPositions[4];
                break;
            case 5:
                cardData = pc.dealerList[5].cards;
                places = dealPositions[5];
                break;
            case 9:
                cardData = gc.flop;
                places = flopPos;
                break;
            case 8:
                cardData = gc.turn;
                places = turnPosArray;
                break;
            case 7:
                cardData = gc.river;
                places = riverPosArray;
                break;
        }
        // Every card spawns at the dealer stack under cardParent with this rotation, and
        // CardPrefabScript.Update reads it to show the back until the card is turned.
        Quaternion q = new Quaternion(0, 180, 0, 0);
        // Codes 7–9 are tested first so they never index pc.dealerList; the local player's own
        // cards are turned face up, while opponents' cards stay face down.
        if (playerno != 7 && playerno != 8 && playerno != 9 && pc.dealerList[playerno] == gc.you)
        {
            GameObject card1 = Instantiate(cardPrefab, dealerStack.transform.position, q, cardParent);
            SetupCard(cardData[i], card1.GetComponent<CardPrefabScript>());
            card1.transform.DOMove(places[i].position, 1f).SetEase(e);
            // 1.1f is the end scale passed to TurnCard, so the player's own cards end slightly
            // larger; the delay itself is the 0.1s in WaitAndThenTurnCard.
            StartCoroutine(WaitAndThenTurnCard(card1, 1.1f));
            allCards.Add(card1);
            // Own cards are recorded without the duplicate and in-round checks that the other
            // branch applies.
            pc.dealerList[playerno].cardGOs.Add(card1);
        }
        else
        {
            GameObject card1 = Instantiate(cardPrefab, dealerStack.transform.position, q, cardParent);
            SetupCard(cardData[i], card1.GetComponent<CardPrefabScript>());
            // Despite its name, this value is used as the move duration: river 0.7s, turn 0.8s,
            // every other card 1s.
            float scaleSize = 1;
            if (playerno == 7)
                scaleSize = 0.7f;
            if (playerno == 8)
                scaleSize = 0.8f;
            card1.transform.DOMove(places[i].position, scaleSize).SetEase(e);
            card1.transform.DOScale(1, 1f);
            // Only community cards are flipped, and they end at scale 1.
            if(playerno == 9 || playerno == 8 || playerno == 7)
            {
                StartCoroutine (WaitAndThenTurnCard(card1, 1f));
            }
            // Opponents' cards are recorded only while that player is in bc.playersInRound; the
            // check playerno < 6 keeps codes 7–9 from indexing dealerList.
            if(playerno < 6 && !pc.dealerList[playerno].cardGOs.Contains(card1) && bc.playersInRound.Contains(pc.dealerList[playerno]))
            {
                pc.dealerList[playerno].cardGOs.Add(card1);
            }
            allCards.Add(card1);
        }
        
    }

    /// <summary>
    /// f is the final scale handed to TurnCard, not a wait time.
    /// </summary>
    public IEnumerator WaitAndThenTurnCard(GameObject cardGO, float f)
    {
        yield return new WaitForSeconds(0.1f);
        cardGO.GetComponent<CardPrefabScript>().TurnCard(cardGO,f);
    }



    /// <summary>
    /// Deals two passes with one card per player each, in dealerList order, waiting 0.3s before
    /// each card and 0.5s between passes. With 6 players each pass takes 1.8s. allPositions[i] is
    /// passed in, but CreateAndMoveCard swaps in dealPositions[i].
    /// </summary>
    public IEnumerator DealCardsWithPauses()
    {
        for(int i = 0; i < pc.dealerList.Count; i++)
        {
            yield return new WaitForSeconds(0.3f);

            CreateAndMoveCard(i, allPositions[i], 0);
        }
        yield return new WaitForSeconds(0.5f);
        for(int i = 0; i < pc.dealerList.Count; i++)
        {
            yield return new WaitForSeconds(0.3f);
            CreateAndMoveCard(i, allPositions[i], 1);
        }
        yield return new WaitForSeconds(0.5f);
    }

    /// <summary>
    /// Waits 0.1s, then reparents with worldPositionStays false, so cardToPlace keeps its local
    /// coordinates relative to its new parent.
    /// </summary>
    public IEnumerator ChangeParent(int playerno, Transform cardToPlace, Transform card)
    {
        yield return new WaitForSeconds(.1f);
        cardToPlace.SetParent(card, false);


    }

    #endregion

    /// <summary>
    /// The burned card is not added to allCards, but it sits under cardParent, so ClearCards and
    /// DeleteCards still move and destroy it.
    /// </summary>
    public void BurnCard()
    {
        Quaternion q = new Quaternion(0, 180, 0, 0);
        GameObject card1 = Instantiate(cardPrefab, dealerStack.transform.position, q, cardParent);
        card1.transform.DOMove(discardTarget.position, 1.5f).SetEase(e);
    }

    #region test
    /// <summary>
    /// Flips every tracked card face up at scale 1.
    /// </summary>
    public void ShowCardsTest()
    {
        foreach(GameObject card in allCards)
        {
            card.GetComponent<CardPrefabScript>().TurnCard(card, 1f);
        }
    }
    #endregion

    #region restart round stuff
    /// <summary>
    /// Cards slide to the discard target over 1.5s; destroying them is deferred to DeleteCards so
    /// the tween can finish first.
    /// </summary>
    public void ClearCards()
    {
        foreach(Transform t in cardParent)
        {
            allCards.Remove(t.gameObject);
            t.DOMove(discardTarget.position, 1.5f).SetEase(e);
        }
        StartCoroutine(DeleteCards());
    }

    /// <summary>
    /// Enumerates cardParent again after the wait, so any card spawned there during those 1.5s is
    /// destroyed too.
    /// </summary>
    public IEnumerator DeleteCards()
    {
        yield return new WaitForSeconds(1.5f);
        foreach(Transform t in cardParent)
        {
            Destroy(t.gameObject);
        }
    }

    /// <summary>
    /// Rotates the seat list to start at the dealer: with dealerNo 2 and 6 seats the order becomes
    /// 2, 3, 4, 5, 0, 1.
    /// </summary>
    public List<Transform[]> PositionListWithDealer(int dealerNo)
    {
        List<Transform[]> a = new List<Transform[]>() { };
        for (int i = 0; i < allPositions.Count; i++)
        {
            a.Add(allPositions[(dealerNo + i) % allPositions.Count]);
        }

        return a;
    }

    public void SetupDealerListPositions()
    {
        // Call this after pc.dealer is updated and before dealing, or seat cards go to the
        // previous round's positions.
        dealPositions = PositionListWithDealer(pc.dealer);
    }

    #endregion

    #region chip stuff
    /// <summary>
    /// Only the first entry of the rotated list is used, which is dealerChipPositions[dealerNo %
    /// 6]; for example, dealerNo 7 moves the chip to index 1.
    /// </summary>
    public void MoveDealerChip(int dealerNo)
    {
        List<Transform> a = new List<Transform>();
        for(int i = 0; i < dealerChipPositions.Length; i++)
        {
            a.Add(dealerChipPositions[(dealerNo + i) % dealerChipPositions.Length]);
        }
        dealerChip.transform.DOMove(a[0].position, 1f);
    }
    #endregion

    #region animate panels
    /// <summary>
    /// Sets the font size by winner count; a count of 1 or more than 6 leaves the previous text in
    /// place. The hand name and cards shown come from pl[0] only, and an empty list throws.
    /// </summary>
    public void ShowWinnerInfoPanelSplitPot(List<Player> pl)
    {
        WinningInfoPanel.SetActive(true);
        switch(pl.Count)
        {
            case 2:
                winnerIsText.fontSize = 48;
                winnerIsText.text = "Split pot between\n" + pl[0].name + " and " + pl[1].name;
                break;
            case 3:
                winnerIsText.fontSize = 40;
                winnerIsText.text = "Split pot between " + pl[0].name + ",\n" + pl[1].name + " and " + pl[2].name;
                break;
            case 4:
                winnerIsText.fontSize = 38;
                winnerIsText.text = "Split pot between " + pl[0].name + ",\n" + pl[1].name + ", " + pl[2].name + " and " + pl[3].name;
                break;
            case 5:
                winnerIsText.fontSize = 34;
                winnerIsText.text = "Split pot between " + pl[0].name + ",\n" + pl[1].name + ", " + pl[2].name + ", " + pl[3].name + " and " + pl[4].name;
                break;
            case 6:
                winnerIsText.fontSize = 48;
                winnerIsText.text = "Split pot between\nall players";
                break;
        }
        //show hand here
        winningHandText.text = handDict[pl[0].hand];
        card1.transform.gameObject.SetActive(false);
        card2.transform.gameObject.SetActive(false);
        card3.transform.gameObject.SetActive(false);
        card4.transform.gameObject.SetActive(false);
        card5.transform.gameObject.SetActive(false);
        // Cards appear only when the best hand has exactly five cards; otherwise they stay hidden,
        // but cardsBg and handTextBg keep whatever state they last had, since this method never
        // turns them off.
        if (pl[0].cardsinBestHand.Count == 5)
        {
            card1.transform.gameObject.SetActive(true);
            card2.transform.gameObject.SetActive(true);
            card3.transform.gameObject.SetActive(true);
            card4.transform.gameObject.SetActive(true);
            card5.transform.gameObject.SetActive(true);
            SetupCard(pl[0].cardsinBestHand[0], card1);
            SetupCard(pl[0].cardsinBestHand[1], card2);
            SetupCard(pl[0].cardsinBestHand[2], card3);
            SetupCard(pl[0].cardsinBestHand[3], card4);
            SetupCard(pl[0].cardsinBestHand[4], card5);
            cardsBg.SetActive(true);
            handTextBg.SetActive(true);
        }
        WinningInfoPanel.transform.DOMove(winningInfoPanelOnscreenPos.position, 0.5f).SetEase(Ease.OutCubic);
    }
    /// <summary>
    /// Everything is hidden first; the hand and cards are shown only when more than one player is
    /// still in the round, so a win by folds shows just the name.
    /// </summary>
    public void ShowWinnerInfoPanel(Player p)
    {
        //set it in motion
        winnerIsText.fontSize = 48;
        WinningInfoPanel.SetActive(true);
        winnerIsText.text = p.playerName + " is the winner";
        //show what they won with too
        //if only 1 player wins because other people folded make sure this isn't displayed
        winningHandText.text = "";
        card1.transform.gameObject.SetActive(false);
        card2.transform.gameObject.SetActive(false);
        card3.transform.gameObject.SetActive(false);
        card4.transform.gameObject.SetActive(false);
        card5.transform.gameObject.SetActive(false);
        cardsBg.SetActive(false);
        handTextBg.SetActive(false);
        if (p.cardsinBestHand.Count == 5 && bc.playersInRound.Count > 1)
        {
            winningHandText.text = handDict[p.hand];
            card1.transform.gameObject.SetActive(true);
            card2.transform.gameObject.SetActive(true);
            card3.transform.gameObject.SetActive(true);
            card4.transform.gameObject.SetActive(true);
            card5.transform.gameObject.SetActive(true);
            SetupCard(p.cardsinBestHand[0], card1);
            SetupCard(p.cardsinBestHand[1], card2);
            SetupCard(p.cardsinBestHand[2], card3);
            SetupCard(p.cardsinBestHand[3], card4);
            SetupCard(p.cardsinBestHand[4], card5);
            cardsBg.SetActive(true);
            handTextBg.SetActive(true);
        }
        WinningInfoPanel.transform.DOMove(winningInfoPanelOnscreenPos.position, 0.5f).SetEase(Ease.OutCubic);
    }

    /// <summary>
    /// The two coroutines run at the same time: the new round starts after 0.3s, before the panel
    /// is deactivated at 0.6s.
    /// </summary>
    public void WinnerInfoPanelNewRoundButton()
    {
        if (oc.vibrationOn)
        {
            Vibration.Vibrate(80);
        }
        StartCoroutine(MoveOffWinnerInfoPanel());
        StartCoroutine(PauseAndStartNewRound());
    }

    public void AllInWinnerInfoPanelNewRoundButton()
    {
        if (oc.vibrationOn)
        {
            Vibration.Vibrate(80);
        }
        StartCoroutine(MoveOffAllInWinnerInfoPanel());
        StartCoroutine(PauseAndStartNewRound());
    }

    IEnumerator PauseAndStartNewRound()
    {
        yield return new WaitForSeconds(0.3f);

        gc.StartNewRoundTestButton();
    }

    IEnumerator MoveOffWinnerInfoPanel()
    {
        WinningInfoPanel.transform.DOMove(winningInfoPanelOffscreenPos, 0.5f).SetEase(Ease.OutCubic);
        yield return new WaitForSeconds(0.6f);
        WinningInfoPanel.SetActive(false);
        // Restores the default size that ShowWinnerInfoPanelSplitPot may have changed.
        winnerIsText.fontSize = 48;
    }

    /// <summary>
    /// Uses the same onscreen target as the winner panel, and hides any side pot lines that have no
    /// text.
    /// </summary>
    public void MoveOnAllInWinnerPanel()
    {
        allInWinningInfoPanel.DOMove(winningInfoPanelOnscreenPos.position, 0.5f).SetEase(Ease.OutCubic);
        foreach (Text t in buic.sidePotDetailsList)
        {
            if (t.text == "")
            {
                t.transform.gameObject.SetActive(false);
            }
        }
    }

    /// <summary>
    /// Slides to the winner panel's recorded offscreen position, then re-enables and clears every
    /// side pot line for next use. It deactivates WinningInfoPanel, not the all-in panel.
    /// </summary>
    IEnumerator MoveOffAllInWinnerInfoPanel()
    {
        allInWinningInfoPanel.transform.DOMove(winningInfoPanelOffscreenPos, 0.5f).SetEase(Ease.OutCubic);
        yield return new WaitForSeconds(0.6f);
        foreach(Text t in buic.sidePotDetailsList)
        {
            t.transform.gameObject.SetActive(true);
            t.text = "";
        }
        WinningInfoPanel.SetActive(false);
    }

    //for quit button from raise more preview screen
    public void MoveOffDealButton()
    {
        // Slides the deal button panel to its offscreen marker over half a second.
        dealButtonPanel.transform.DOMove(dealButtonOffscreenPos.transform.position, 0.5f).SetEase(Ease.OutCubic);
    }

    #endregion
}
