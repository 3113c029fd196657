/*
 * Holds one player's identity, hole cards, chips and per-hand betting flags as public fields that
 * other components read and write; it has no behaviour of its own.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
public enum PlayerType
{
    Crazy,
    Aggressive,
    Regular,
    Reserved
}
public class Player : MonoBehaviour
{
    public string playerName;
    public string homeTown;
    public string nickname;
    public int age;
    public Sprite face;
    public List<CardData> cards;
    public List<CardData> cardsinBestHand;
    public List<GameObject> cardGOs = new List<GameObject>();
    public Hand hand;
    public PlayerType playerType;
    /// <summary>
    /// Set by PlayerController.SetUpPlayers: -3 for Reserved, +3 for Aggressive and 0 for Crazy or
    /// Regular.
    /// </summary>
    public int playTypeOffset = 0;
    public int money;
    public int moneyAtStartOfHand;
    public int moneyWorkingOutSidePots;
    public bool outOfGame;
    public bool allIn;
    public int allInAmt;
    public int orderYouWentAllInOn;
    public int roundYouWentAllInOn;
    public bool folded;
    public int orbitAllInOn;
    public int orbitFoldOn;
    public int numberOfPeopleAllInWhenYouFolded;
    public int allInMoneyBack;
    /// <summary>
    /// Written by OutCalculator.CalculateOuts with the first draw category it matches.
    /// </summary>
    public Outs currentOuts;
    public bool raisedPreflop;
    public bool betThisRound;
    public bool betOnTurn;
    public int handOnFlop;
    public int handOnTurn;
}
