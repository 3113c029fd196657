/*
 * Looks up a whole-number preflop win rate for a two-card starting hand. Start fills three fixed
 * tables: suited, offsuit and pairs. PreflopOdds reads the two cards, picks a table by pair or
 * suit and builds the key with the higher number first. Ace is number 1 and king is 13, so every
 * ace hand is keyed with the ace second, as in (13, 1). Start must have run before any lookup,
 * because the tables begin empty and a missing key throws KeyNotFoundException.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

public class OddsDict : MonoBehaviour
{
    /// <summary>
    /// Suited non-pair hands, keyed (higher number, lower number) with numbers 1 to 13, so the
    /// first item is always greater. Tuple keys compare by value, so the new tuple built in
    /// PreflopOdds finds the entry added here.
    /// </summary>
    public Dictionary<Tuple<int, int>, int> preflopOddsSuited = new Dictionary<Tuple<int, int>, int>();
    /// <summary>
    /// Offsuit non-pair hands, with the same key order and the same 78 keys as the suited table,
    /// each value a little lower than its suited twin.
    /// </summary>
    public Dictionary<Tuple<int, int>, int> preflopOddsOff = new Dictionary<Tuple<int, int>, int>();
    /// <summary>
    /// Pocket pairs, keyed (n, n) for each number 1 to 13.
    /// </summary>
    public Dictionary<Tuple<int, int>, int> preflopOddsPairs = new Dictionary<Tuple<int, int>, int>();

    /// <summary>
    /// Unity calls Start once, before the first Update. Each table is filled with Add, so filling
    /// it a second time would throw on duplicate keys.
    /// </summary>
    void Start()
    {
        //starting hand, likelihood to win out of 100
        preflopOddsSuited.Add(new Tuple<int, int>(13, 12), 64);
        // Each block holds one higher card and every lower number down to 1. The king block has 12
        // keys, the queen block 11, and so on, down to (2, 1).
        preflopOddsSuited.Add(new Tuple<int, int>(13, 11), 64);
        preflopOddsSuited.Add(new Tuple<int, int>(13, 10), 63);
        preflopOddsSuited.Add(new Tuple<int, int>(13, 9), 61);
        preflopOddsSuited.Add(new Tuple<int, int>(13, 8), 60);
        preflopOddsSuited.Add(new Tuple<int, int>(13, 7), 59);
        preflopOddsSuited.Add(new Tuple<int, int>(13, 6), 58);
        preflopOddsSuited.Add(new Tuple<int, int>(13, 5), 58);
        preflopOddsSuited.Add(new Tuple<int, int>(13, 4), 57);
        preflopOddsSuited.Add(new Tuple<int, int>(13, 3), 56);
        preflopOddsSuited.Add(new Tuple<int, int>(13, 2), 55);
        // The ace sits at number 1, so it is always the lower item of the key. This is why the
        // last entry of each block is the largest, as 68 here against 55 for (13, 2).
        preflopOddsSuited.Add(new Tuple<int, int>(13, 1), 68);

        preflopOddsSuited.Add(new Tuple<int, int>(12, 11), 61);
        preflopOddsSuited.Add(new Tuple<int, int>(12, 10), 61);
        preflopOddsSuited.Add(new Tuple<int, int>(12, 9), 59);
        preflopOddsSuited.Add(new Tuple<int, int>(12, 8), 58);
        preflopOddsSuited.Add(new Tuple<int, int>(12, 7), 56);
        preflopOddsSuited.Add(new Tuple<int, int>(12, 6), 55);
        preflopOddsSuited.Add(new Tuple<int, int>(12, 5), 55);
        preflopOddsSuited.Add(new Tuple<int, int>(12, 4), 54);
        preflopOddsSuited.Add(new Tuple<int, int>(12, 3), 53);
        preflopOddsSuited.Add(new Tuple<int, int>(12, 2), 52);
        preflopOddsSuited.Add(new Tuple<int, int>(12, 1), 67);

        preflopOddsSuited.Add(new Tuple<int, int>(11, 10), 59);
        preflopOddsSuited.Add(new Tuple<int, int>(11, 9), 57);
        preflopOddsSuited.Add(new Tuple<int, int>(11, 8), 56);
        preflopOddsSuited.Add(new Tuple<int, int>(11, 7), 54);
        preflopOddsSuited.Add(new Tuple<int, int>(11, 6), 53);
        preflopOddsSuited.Add(new Tuple<int, int>(11, 5), 52);
        preflopOddsSuited.Add(new Tuple<int, int>(11, 4), 51);
        preflopOddsSuited.Add(new Tuple<int, int>(11, 3), 50);
        preflopOddsSuited.Add(new Tuple<int, int>(11, 2), 50);
        preflopOddsSuited.Add(new Tuple<int, int>(11, 1), 66);

        preflopOddsSuited.Add(new Tuple<int, int>(10, 9), 56);
        preflopOddsSuited.Add(new Tuple<int, int>(10, 8), 54);
        preflopOddsSuited.Add(new Tuple<int, int>(10, 7), 53);
        preflopOddsSuited.Add(new Tuple<int, int>(10, 6), 51);
        preflopOddsSuited.Add(new Tuple<int, int>(10, 5), 49);
        preflopOddsSuited.Add(new Tuple<int, int>(10, 4), 49);
        preflopOddsSuited.Add(new Tuple<int, int>(10, 3), 48);
        preflopOddsSuited.Add(new Tuple<int, int>(10, 2), 47);
        preflopOddsSuited.Add(new Tuple<int, int>(10, 1), 66);

        preflopOddsSuited.Add(new Tuple<int, int>(9, 8), 53);
        preflopOddsSuited.Add(new Tuple<int, int>(9, 7), 51);
        preflopOddsSuited.Add(new Tuple<int, int>(9, 6), 50);
        preflopOddsSuited.Add(new Tuple<int, int>(9, 5), 48);
        preflopOddsSuited.Add(new Tuple<int, int>(9, 4), 46);
        preflopOddsSuited.Add(new Tuple<int, int>(9, 3), 46);
        preflopOddsSuited.Add(new Tuple<int, int>(9, 2), 45);
        preflopOddsSuited.Add(new Tuple<int, int>(9, 1), 64);

        preflopOddsSuited.Add(new Tuple<int, int>(8, 7), 50);
        preflopOddsSuited.Add(new Tuple<int, int>(8, 6), 49);
        preflopOddsSuited.Add(new Tuple<int, int>(8, 5), 47);
        preflopOddsSuited.Add(new Tuple<int, int>(8, 4), 45);
        preflopOddsSuited.Add(new Tuple<int, int>(8, 3), 45);
        preflopOddsSuited.Add(new Tuple<int, int>(8, 2), 43);
        preflopOddsSuited.Add(new Tuple<int, int>(8, 1), 63);

        preflopOddsSuited.Add(new Tuple<int, int>(7, 6), 48);
        preflopOddsSuited.Add(new Tuple<int, int>(7, 5), 46);
        preflopOddsSuited.Add(new Tuple<int, int>(7, 4), 45);
        preflopOddsSuited.Add(new Tuple<int, int>(7, 3), 43);
        preflopOddsSuited.Add(new Tuple<int, int>(7, 2), 41);
        preflopOddsSuited.Add(new Tuple<int, int>(7, 1), 63);

        preflopOddsSuited.Add(new Tuple<int, int>(6, 5), 46);
        preflopOddsSuited.Add(new Tuple<int, int>(6, 4), 44);
        preflopOddsSuited.Add(new Tuple<int, int>(6, 3), 42);
        preflopOddsSuited.Add(new Tuple<int, int>(6, 2), 40);
        preflopOddsSuited.Add(new Tuple<int, int>(6, 1), 62);

        preflopOddsSuited.Add(new Tuple<int, int>(5, 4), 44);
        preflopOddsSuited.Add(new Tuple<int, int>(5, 3), 43);
        preflopOddsSuited.Add(new Tuple<int, int>(5, 2), 41);
        preflopOddsSuited.Add(new Tuple<int, int>(5, 1), 62);

        preflopOddsSuited.Add(new Tuple<int, int>(4, 3), 42);
        preflopOddsSuited.Add(new Tuple<int, int>(4, 2), 40);
        preflopOddsSuited.Add(new Tuple<int, int>(4, 1), 61);

        preflopOddsSuited.Add(new Tuple<int, int>(3, 2), 39);
        preflopOddsSuited.Add(new Tuple<int, int>(3, 1), 60);

        // Last suited key. The suited table ends with 12+11+...+1 = 78 entries, one for each pair
        // of different numbers from 1 to 13.
        preflopOddsSuited.Add(new Tuple<int, int>(2, 1), 59);



        //offsuit


        preflopOddsOff.Add(new Tuple<int, int>(13, 12), 62);

        // The offsuit blocks repeat the suited layout key for key, so a hand's suit only chooses
        // the table and never the key.
        preflopOddsOff.Add(new Tuple<int, int>(13, 11), 62);

        preflopOddsOff.Add(new Tuple<int, int>(13, 10), 61);

        preflopOddsOff.Add(new Tuple<int, int>(13, 9), 59);

        preflopOddsOff.Add(new Tuple<int, int>(13, 8), 58);

        preflopOddsOff.Add(new Tuple<int, int>(13, 7), 57);

        preflopOddsOff.Add(new Tuple<int, int>(13, 6), 56);

        preflopOddsOff.Add(new Tuple<int, int>(13, 5), 55);

        preflopOddsOff.Add(new Tuple<int, int>(13, 4), 54);

        preflopOddsOff.Add(new Tuple<int, int>(13, 3), 54);

        preflopOddsOff.Add(new Tuple<int, int>(13, 2), 53);

        preflopOddsOff.Add(new Tuple<int, int>(13, 1), 66);


        preflopOddsOff.Add(new Tuple<int, int>(12, 11), 59);

        preflopOddsOff.Add(new Tuple<int, int>(12, 10), 59);

        preflopOddsOff.Add(new Tuple<int, int>(12, 9), 57);

        preflopOddsOff.Add(new Tuple<int, int>(12, 8), 55);

        preflopOddsOff.Add(new Tuple<int, int>(12, 7), 54);

        preflopOddsOff.Add(new Tuple<int, int>(12, 6), 53);

        preflopOddsOff.Add(new Tuple<int, int>(12, 5), 52);

        preflopOddsOff.Add(new Tuple<int, int>(12, 4), 51);

        preflopOddsOff.Add(new Tuple<int, int>(12, 3), 50);

        preflopOddsOff.Add(new Tuple<int, int>(12, 2), 49);

        preflopOddsOff.Add(new Tuple<int, int>(12, 1), 65);

        preflopOddsOff.Add(new Tuple<int, int>(11, 10), 57);

        preflopOddsOff.Add(new Tuple<int, int>(11, 9), 55);

        preflopOddsOff.Add(new Tuple<int, int>(11, 8), 53);

        preflopOddsOff.Add(new Tuple<int, int>(11, 7), 52);

        preflopOddsOff.Add(new Tuple<int, int>(11, 6), 50);

        preflopOddsOff.Add(new Tuple<int, int>(11, 5), 49);

        preflopOddsOff.Add(new Tuple<int, int>(11, 4), 48);

        preflopOddsOff.Add(new Tuple<int, int>(11, 3), 48);

        preflopOddsOff.Add(new Tuple<int, int>(11, 2), 47);

        preflopOddsOff.Add(new Tuple<int, int>(11, 1), 65);


        preflopOddsOff.Add(new Tuple<int, int>(10, 9), 53);

        preflopOddsOff.Add(new Tuple<int, int>(10, 8), 52);

        preflopOddsOff.Add(new Tuple<int, int>(10, 7), 50);

        preflopOddsOff.Add(new Tuple<int, int>(10, 6), 48);

        preflopOddsOff.Add(new Tuple<int, int>(10, 5), 47);

        preflopOddsOff.Add(new Tuple<int, int>(10, 4), 46);

        preflopOddsOff.Add(new Tuple<int, int>(10, 3), 45);

        preflopOddsOff.Add(new Tuple<int, int>(10, 2), 44);

        preflopOddsOff.Add(new Tuple<int, int>(10, 1), 64);


        preflopOddsOff.Add(new Tuple<int, int>(9, 8), 50);

        preflopOddsOff.Add(new Tuple<int, int>(9, 7), 48);

        preflopOddsOff.Add(new Tuple<int, int>(9, 6), 47);

        preflopOddsOff.Add(new Tuple<int, int>(9, 5), 45);

        preflopOddsOff.Add(new Tuple<int, int>(9, 4), 43);

        preflopOddsOff.Add(new Tuple<int, int>(9, 3), 43);

        preflopOddsOff.Add(new Tuple<int, int>(9, 2), 42);

        preflopOddsOff.Add(new Tuple<int, int>(9, 1), 62);


        preflopOddsOff.Add(new Tuple<int, int>(8, 7), 47);

        preflopOddsOff.Add(new Tuple<int, int>(8, 6), 46);

        preflopOddsOff.Add(new Tuple<int, int>(8, 5), 44);

        preflopOddsOff.Add(new Tuple<int, int>(8, 4), 42);

        preflopOddsOff.Add(new Tuple<int, int>(8, 3), 40);

        preflopOddsOff.Add(new Tuple<int, int>(8, 2), 40);

        preflopOddsOff.Add(new Tuple<int, int>(8, 1), 61);


        preflopOddsOff.Add(new Tuple<int, int>(7, 6), 45);

        preflopOddsOff.Add(new Tuple<int, int>(7, 5), 43);

        preflopOddsOff.Add(new Tuple<int, int>(7, 4), 41);

        preflopOddsOff.Add(new Tuple<int, int>(7, 3), 39);

        preflopOddsOff.Add(new Tuple<int, int>(7, 2), 37);

        preflopOddsOff.Add(new Tuple<int, int>(7, 1), 60);

        preflopOddsOff.Add(new Tuple<int, int>(6, 5), 43);

        preflopOddsOff.Add(new Tuple<int, int>(6, 4), 41);

        preflopOddsOff.Add(new Tuple<int, int>(6, 3), 39);

        preflopOddsOff.Add(new Tuple<int, int>(6, 2), 37);

        preflopOddsOff.Add(new Tuple<int, int>(6, 1), 59);


        preflopOddsOff.Add(new Tuple<int, int>(5, 4), 41);

        preflopOddsOff.Add(new Tuple<int, int>(5, 3), 39);

        preflopOddsOff.Add(new Tuple<int, int>(5, 2), 37);

        preflopOddsOff.Add(new Tuple<int, int>(5, 1), 60);

        preflopOddsOff.Add(new Tuple<int, int>(4, 3), 38);

        preflopOddsOff.Add(new Tuple<int, int>(4, 2), 36);

        preflopOddsOff.Add(new Tuple<int, int>(4, 1), 59);

        preflopOddsOff.Add(new Tuple<int, int>(3, 2), 35);

        preflopOddsOff.Add(new Tuple<int, int>(3, 1), 58);

        // Last offsuit key, also 78 in all, so any two different numbers from 1 to 13 find an
        // entry.
        preflopOddsOff.Add(new Tuple<int, int>(2, 1), 57);

        //paired hands:
        preflopOddsPairs.Add(new Tuple<int, int>(1, 1), 85);

        // Aces go in first as (1, 1) with the top value, 85. The remaining pairs follow from 13
        // down to 2, and their values fall with rank.
        preflopOddsPairs.Add(new Tuple<int, int>(13, 13), 83);

        preflopOddsPairs.Add(new Tuple<int, int>(12, 12), 80);

        preflopOddsPairs.Add(new Tuple<int, int>(11, 11), 78);


        preflopOddsPairs.Add(new Tuple<int, int>(10, 10), 75);


        preflopOddsPairs.Add(new Tuple<int, int>(9, 9), 72);


        preflopOddsPairs.Add(new Tuple<int, int>(8, 8), 69);


        preflopOddsPairs.Add(new Tuple<int, int>(7, 7), 67);


        preflopOddsPairs.Add(new Tuple<int, int>(6, 6), 64);

        preflopOddsPairs.Add(new Tuple<int, int>(5, 5), 61);

        preflopOddsPairs.Add(new Tuple<int, int>(4, 4), 58);

        preflopOddsPairs.Add(new Tuple<int, int>(3, 3), 55);


        // Lowest pair, 2 and 2. The pairs table holds 13 entries, and no pair has an entry in the
        // suited or offsuit tables.
        preflopOddsPairs.Add(new Tuple<int, int>(2, 2), 51);
    }


    /// <summary>
    /// Reads only cards[0] and cards[1], so the list needs at least two cards. Example: a suited
    /// king (13) and ace (1) give key (13, 1) and return 68. An offsuit 5 and 9 give (9, 5) from
    /// the offsuit table and return 45.
    /// </summary>
    public int PreflopOdds(List<CardData> cards)
    {
        // Holds 0 only until one of the three lookups below assigns it. A key that is not found
        // throws rather than leaving 0.
        int odds = 0;
        // Placeholder key. One of the two branches below always replaces it.
        var cardPair = new Tuple<int, int>(0, 0);

        bool suited;
        // Suit only matters for non-pairs, because the pair check below is tested first and
        // ignores this flag.
        if (cards[0].suit == cards[1].suit)
        {
            suited = true;
        }
        else
        {
            suited = false;
        }

        // Puts the higher number first to match how the tables are keyed. With equal numbers the
        // else branch builds (n, n), which is the pair key.
        if (cards[0].number > cards[1].number)
        {
            cardPair = new Tuple<int, int>(cards[0].number, cards[1].number);
        }
        else if (cards[0].number <= cards[1].number)
        {
            cardPair = new Tuple<int, int>(cards[1].number, cards[0].number);
        }

        // Pairs are checked before suit, so two cards with the same number always read the pairs
        // table.
        if (cards[0].number == cards[1].number)
        {
            // A number outside 1 to 13 has no entry here or in the tables below, and the indexer
            // throws KeyNotFoundException.
            odds = preflopOddsPairs[cardPair];
        }
        else if (suited)
        {
            // Key (13, 12) for a suited king-queen returns 64.
            odds = preflopOddsSuited[cardPair];
        }
        else
        {
            // The same key (13, 12) offsuit returns 62, two points under the suited entry.
            odds = preflopOddsOff[cardPair];
        }

        return odds;
    }
}
