/*
 * Plain data holder for one card: suit, face number, a status flag and deck index.
 */
using UnityEngine;

public class Card

{

	public int  number;

	public int suit;

	public bool status;

	public int index;


	public  Card()

	{


	}

	public Card(int deckSuit,int deckValue, bool cardsStatus,int index1)

	{



		suit=deckSuit;

		number=deckValue;

		status=cardsStatus;

		index = index1;



	}

}
