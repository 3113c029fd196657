/*
 * Maps the game's current players onto six fixed UI seats, gives each player a random play style,
 * and builds dealer-rotated lists of players and images. Awake fixes the seat order with the human
 * seat first. SetUpPlayers fills that order from gc.currentPlayers, and the dealer methods rotate
 * the same order so that it starts at the dealer.
 */
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class PlayerController : MonoBehaviour
{
    public GameController gc;

    public List<Player> allPlayers = new List<Player>();
    public List<Player> availablePlayers = new List<Player>();
    public List<Player> dealerList = new List<Player>();
    public int dealer;

    public Image playerOneImage;
    public Image playerTwoImage;
    public Image playerThreeImage;
    public Image playerFourImage;
    public Image playerFiveImage;
    public Image youImage;
    public Image[] images;
    public List<Image> imagesList;

    public Text playerOneName;
    public Text playerTwoName;
    public Text playerThreeName;
    public Text playerFourName;
    public Text playerFiveName;
    public Text youName;
    public Text[] names;

    public Player you;
    public Player player1;
    public Player player2;
    public Player player3;
    public Player player4;
    public Player player5;

    /// <summary>
    /// images, names and imagesList all follow the order you, then players one to five; other
    /// methods index them by that seat order.
    /// </summary>
    private void Awake()
    {
        availablePlayers = new List<Player> (allPlayers);
        images = new Image[] { youImage, playerOneImage, playerTwoImage, playerThreeImage, playerFourImage, playerFiveImage };
        names = new Text[] { youName, playerOneName, playerTwoName, playerThreeName, playerFourName, playerFiveName };
        imagesList = new List<Image>(images);
    }
    /// <summary>
    /// Needs at least six entries in gc.currentPlayers, since indexes 0 to 5 are read, and no more
    /// than six, since images and names hold six each.
    /// </summary>
    public void SetUpPlayers()
    {
        for (int i = 0; i < gc.currentPlayers.Count; i++)
        {
            images[i].sprite = gc.currentPlayers[i].face;
            names[i].text = gc.currentPlayers[i].playerName;
        }
        you = gc.currentPlayers[0];
        player1 = gc.currentPlayers[1];
        player2 = gc.currentPlayers[2];
        player3 = gc.currentPlayers[3];
        player4 = gc.currentPlayers[4];
        player5 = gc.currentPlayers[5];

        foreach (var item in gc.currentPlayers)
        {
            // Range with int arguments excludes the maximum, so x runs from 0 to 8. A roll of 8
            // gives Crazy, 6-7 Regular, 4-5 Reserved and 2-3 Aggressive; 0-1 leaves the type and
            // offset unchanged.
            int x = UnityEngine.Random.Range(0, 9);
            if (x >= 8)
            {
                item.playerType = PlayerType.Crazy;
                item.playTypeOffset = 0;
            }
            else if (x >= 6)
            {
                item.playerType = PlayerType.Regular;
                item.playTypeOffset = 0;
            }
            else if (x >= 4)
            {
                item.playerType = PlayerType.Reserved;
                item.playTypeOffset = -3;
            }
            else if (x >= 2)
            {
                item.playerType = PlayerType.Aggressive;
                item.playTypeOffset = 3;
            }

        }

    }
    /// <summary>
    /// Rotates currentPlayers to start at dealerNo, wrapping with the modulo; with six players and
    /// dealerNo 2, the order is 2,3,4,5,0,1.
    /// </summary>
    public List<Player> PlayerListWithDealer(int dealerNo)
    {
        List<Player> temp = new List<Player>();

        for (int i = 0; i < gc.currentPlayers.Count; i++)
        {
            temp.Add(gc.currentPlayers[(dealerNo + i) % gc.currentPlayers.Count]);
        }
        return temp;
    }
    public void SetupDealerList()
    {
        dealerList = PlayerListWithDealer(dealer);
        

    }
    /// <summary>
    /// Rotates the seat images the same way, then dims to alpha 0.33 every image whose sprite
    /// equals the face of a player marked outOfGame. The color change applies to the shared Image
    /// components, and nothing here restores the alpha.
    /// </summary>
    public void SetupImagesList()
    {
        imagesList = ImagesListForDealer(dealer);
        foreach (Player Item in allPlayers)
        {
            if (Item.outOfGame)
            {
                foreach (var Img in imagesList)
                {
                    if (Img.sprite == Item.face)
                    {
                        Color color = Img.color;
                        color.a = 0.33f;
                        Img.color = color;
                    }
                }
            }
        }


    }
    /// <summary>
    /// The same rotation as PlayerListWithDealer, but over the six-image array, so dealerNo counts
    /// seats in the order set in Awake.
    /// </summary>
    public List<Image> ImagesListForDealer(int dealerNo)
    {
        List<Image> temp = new List<Image>();

        for (int i = 0; i < images.Length; i++)
        {
            temp.Add(images[(dealerNo + i) % images.Length]);
        }
        return temp;
    }

}
