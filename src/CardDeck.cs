/*
 * Deals items from a list one at a time in the list's current order, shuffling it in place with a
 * Fisher–Yates pass on request or when the deck runs out. The list is held by reference, so
 * reshuffling reorders the caller's list. SetCards must be given a non-null list before HasCard or
 * GetNext is used.
 */
using System;
using UnityEngine;
using System.Collections.Generic;

public class CardDeck<T>
{
	private List<T> _cards;
	private int _cardIndex;
	
	public CardDeck(List<T> cards = null)
	{
		SetCards(cards);
	}

	/// <summary>
	/// Set the list of cards to be shuffled
	/// </summary>
	/// <param name="cards"></param>
	public void SetCards(List<T> cards)
	{
		_cards = cards;
		_cardIndex = 0; // Reset index pointer
	}

	/// <summary>
	/// Whether there exists any card remaining in the deck
	/// </summary>
	/// <returns></returns>
	public bool HasCard()
	{
		return _cardIndex < _cards.Count;
	}
	
	public T GetNext(bool autoshuffle = true)
	{
		if (!HasCard())
		{	// If there isn't any card left...
			if (autoshuffle)
			{
				Reshuffle(); 
			}
			else
			{
				throw new InvalidOperationException("No more card left to return. Try reshuffling the deck.");
			}
		}
	    // With an empty list, autoshuffle still leaves the index at 0, so this read throws an
	    // out-of-range exception.
	    return _cards[_cardIndex++];
	}

	public void Reshuffle()
	{
		_cardIndex = _cards.Count - 1;
		while (_cardIndex >= 0)
		{
            // The int overload of Range excludes its maximum, so the swap partner is any position
            // from 0 to _cardIndex. With 3 cards, position 2 swaps with one of 0 to 2, then
            // position 1 with 0 or 1, then position 0 with itself.
            int iSwapIndex = UnityEngine.Random.Range(0, _cardIndex + 1);
			T temp = _cards[_cardIndex];
			_cards[_cardIndex] = _cards[iSwapIndex];
			_cards[iSwapIndex] = temp;
			_cardIndex--;
		}
		_cardIndex = 0;
	}
}
