/*
 * Holds one player's hand and picks which card position to play in a trick-taking game with a
 * trump suit. suitCardCalculator tallies suits from card index ranges. The card-choice methods
 * assume the hand is sorted by index, as InsertionSorting does, so that each suit forms one
 * contiguous block: clubs, then diamonds, hearts and spades. checkGreaterCardAvailable returns a
 * position in cards and sets isPlayerSenior when that card beats the led card or is trump.
 * SetScores adds to a coin total kept in PlayerPrefs.
 */
using System.Collections.Generic;
using UnityEngine;

public class Player
{
    /// <summary>
    /// The position arithmetic in checkGreaterCardAvailable only holds while this list is sorted by
    /// index and the suit counters match it.
    /// </summary>
    public  List<Card> cards = new List<Card>();
    public string name;
    public int playerId;
    public int partnerId;
    public int HeartCount;
    public int SpadesCount;
    public int ClubCount;
    public int DiamondCount;
    public int leastSuitNo;
    public GamePlay gamePlayObj;
    public bool isPlayerSenior;
    public bool isTrickSenior;
    bool login_for_first_time;
    public int consecutive_sir=0;
    public int tricks_won=0;
    public Player(string n, int id, int PID)
    {
        name = n;
        playerId = id;
        partnerId = PID;
        HeartCount = 0;
        SpadesCount = 0;
        ClubCount = 0;
        DiamondCount = 0;
        isPlayerSenior = false;
        cards.Clear();
        leastSuitNo = 0;
        consecutive_sir = 0;
        tricks_won = 0;

    }
    /// <summary>
    /// Adds one to a suit counter per card: indices 0-12 are clubs, 13-25 diamonds, 26-38 hearts
    /// and 39-51 spades, and other indices are not counted. It adds to the current totals, which
    /// the constructor starts at zero.
    /// </summary>
    public void suitCardCalculator()
    {
        for (int i = 0; i < cards.Count; i++)
        {
            if (cards[i].index <= 12 && cards[i].index >= 0)
            {
                ClubCount++;
            }
            else if (cards[i].index <= 25 && cards[i].index >= 13)
            {
                DiamondCount++;
            }
            else if (cards[i].index <= 38 && cards[i].index >= 26)
            {
                HeartCount++;
            }
            else if (cards[i].index <= 51 && cards[i].index >= 39)
            {
                SpadesCount++;
            }
        }
    }
    /// <summary>
    /// Suit numbers 1, 2 and 3 give clubs, diamonds and hearts; any other value, 0 included,
    /// returns the spade count.
    /// </summary>
    public int getSuitCount(int suitNo)
    {
        if (suitNo == 1)
        {
            return ClubCount;
        }
        else if (suitNo == 2)
        {
            return DiamondCount;
        }
        else if (suitNo == 3)
        {
            return HeartCount;
        }
        return SpadesCount;
    }
    /// <summary>
    /// Sorts the first size entries ascending by index in place and returns the same list, e.g.
    /// indices 30, 5, 12 become 5, 12, 30. Each element moves left by adjacent swaps until its left
    /// neighbour is not larger.
    /// </summary>
    public List<Card> InsertionSorting(List<Card> cards, int size)
    {
        for (int i = 1; i < size; i++)
        {
            int j = i;
            while (j > 0)
            {
                if (cards[j - 1].index > cards[j].index)
                {
                    Card temp = new Card(cards[j - 1].suit, cards[j - 1].number, cards[j - 1].status, cards[j - 1].index);
                    cards[j - 1] = cards[j];
                    cards[j] = temp;
                    j = j - 1;
                }
                else
                    break;
            }
        }
        return cards;
    }
    /// <summary>
    /// Reads the counters rather than the cards, so it is only correct after suitCardCalculator has
    /// run.
    /// </summary>
    public bool checkSimilarSuit(Card c)
    {
        if (c.suit == 1)
        {
            if (ClubCount > 0)
            {
                return true;
            }
        }
        else if (c.suit == 2)
        {
            if (DiamondCount > 0)
            {
                return true;
            }
        }
        else if (c.suit == 3)
        {
            if (HeartCount > 0)
            {
                return true;
            }
        }
        else if (c.suit == 4 && SpadesCount > 0)
        {
            return true;
        }
        return false;
    }
    /// <summary>
    /// Returns the first position from start to count-1 whose index exceeds the led card's, which
    /// in a sorted block is the lowest winning card. If none wins, it returns start, the block's
    /// lowest card, and leaves isPlayerSenior as it was.
    /// </summary>
    public int checkLeastGreaterCard(Card previousCardThrown, int start, int count)
    {
        for (int i = start; i < count; i++)
        {
            Debug.Log(cards[i].index);
            if (previousCardThrown.index < cards[i].index)
            {
                isPlayerSenior = true;
                return i;
            }
        }
        return start;
    }
    /// <summary>
    /// When following suit, the block bounds come from the counters; e.g. with 3 clubs and 2
    /// diamonds, a led diamond searches positions 3 and 4. Otherwise the shortest suit's first
    /// position is returned, and the player is marked senior if that suit equals
    /// CardsLogic.selectedRung.
    /// </summary>
    public int checkGreaterCardAvailable(Card previousCardThrown)
    {
        if (checkSimilarSuit(previousCardThrown))
        {
            if (previousCardThrown.suit == 1)
            {
                return checkLeastGreaterCard(previousCardThrown, 0, ClubCount);
            }
            else if (previousCardThrown.suit == 2)
            {
                return checkLeastGreaterCard(previousCardThrown, ClubCount, DiamondCount + ClubCount);
            }
            else if (previousCardThrown.suit == 3)
            {
                return checkLeastGreaterCard(previousCardThrown, DiamondCount + ClubCount, DiamondCount + ClubCount + HeartCount);
            }
            else if (previousCardThrown.suit == 4)
            {
                return checkLeastGreaterCard(previousCardThrown, DiamondCount + ClubCount + HeartCount, DiamondCount + ClubCount + HeartCount + SpadesCount);
            }
        }
        else
        {
            // A result of 0 matches no branch and falls through to return position 0.
            int minCount = getMinimumCountSuit();
            if (minCount == 1)
            {
                if(CardsLogic.selectedRung==1)
                {
                    isPlayerSenior = true;
                }
                return 0;
            }
            else if (minCount == 2)
            {
                if (CardsLogic.selectedRung == 2)
                {
                    isPlayerSenior = true;
                }
                return ClubCount;
            }
            else if (minCount == 3)
            {
                if (CardsLogic.selectedRung == 3)
                {
                    isPlayerSenior = true;
                }
                return ClubCount + DiamondCount;
            }
            else if (minCount == 4)
            {
                if (CardsLogic.selectedRung == 4)
                {
                    isPlayerSenior = true;
                }
                return DiamondCount + ClubCount + HeartCount;
            }
        }
        Debug.Log(isPlayerSenior);
        return 0;
    }
    public int getMinimumCountSuit()
    {
        // This local shadows the field of the same name, so the field keeps its constructor value
        // of 0.
        int leastSuitNo = 0;
        Debug.Log(ClubCount + "   " + DiamondCount + "   " + HeartCount + "   " + SpadesCount + "   ");
        // Ties go to the first suit in club, diamond, heart, spade order. Each test needs the suit
        // to be nonzero and no larger than every other count, so any empty suit makes all four
        // tests fail and 0 is returned; e.g. counts 3, 0, 5, 5 give 0.
        if (ClubCount <= HeartCount && ClubCount <= DiamondCount && ClubCount <= SpadesCount && ClubCount != 0)
        {
            leastSuitNo = 1;
        }
        else if (DiamondCount <= ClubCount && DiamondCount <= HeartCount && DiamondCount <= SpadesCount && DiamondCount != 0)
        {
            leastSuitNo = 2;
        }
        else if (HeartCount <= ClubCount && HeartCount <= DiamondCount && HeartCount <= SpadesCount && HeartCount != 0)
        {
            leastSuitNo = 3;
        }
        else if (SpadesCount <= ClubCount && SpadesCount <= DiamondCount && SpadesCount <= HeartCount && SpadesCount != 0)
        {
            leastSuitNo = 4;
        }
        return leastSuitNo;
    }
    public void SetScores(int scores)
    {
        // The int under coins reads as 0 when unset; scores is added, negative values included,
        // and the sum is written back.
        int score = PlayerPrefs.GetInt("coins");
        score = score + scores;
        PlayerPrefs.SetInt("coins", score);
    }
}
