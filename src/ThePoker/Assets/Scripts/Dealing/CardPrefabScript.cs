/*
 * Holds a card's value and drives a card object's visuals: each frame it shows or hides the back
 * from the Y rotation, and TurnCard flips the card face up with DOTween.
 */
using UnityEngine;
using UnityEngine.UI;
using System;
using DG.Tweening;

/// <summary>
/// Read by SetupCard in DealingUIController: suit is 0 to 3 and number is 1 to 13, with 1 as ace.
/// </summary>
[System.Serializable]
public class CardData
{
    public int number;
    public int suit;

}

public class CardPrefabScript : MonoBehaviour
{

    public Image suit;
    public Text number;
    public bool faceDown;
    public GameObject cardBack;
    public bool sideCard;


    // Update is called once per frame
    public void Update()
    {
        // This is the quaternion's y component, not an angle in degrees: a half turn about Y gives
        // 1 and no turn gives 0.
        if(transform.rotation.y > 0.7f)
        {
            cardBack.SetActive(true);
         }
        if(transform.rotation.y <= 0.7f)
        {
            cardBack.SetActive(false);
        }
    }

    public void TurnCard(GameObject card, float endsize)
    {
        card.transform.DORotate(new Vector3(0, 0, 0), 0.5f);
        // Grows to endsize + 1 in 0.25s, then the delayed tween shrinks it back to endsize.
        card.transform.DOScale(new Vector3(endsize + 1f, endsize + 1f, endsize + 1f), 0.25f);
        card.transform.DOScale(new Vector3(endsize, endsize, endsize), 0.25f).SetDelay(0.25f);
    }


}
