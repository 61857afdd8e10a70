using UnityEngine;
using System.Linq;

/// <summary>
/// The poker part of the board: every run deals a card of its piece type, and five cards make a hand.
/// </summary>
public partial class Board
{
	public void SetComboSteps(int n)
	{
		comboSteps = n;
	}

	public int GetComboSteps()
	{
		return comboSteps;
	}

	/// <summary>
	/// The share of the unblock bar a combo fills.
	/// </summary>
	public float GetUnblockValueByCombo(int type)
	{
		return type * 0.25f;
	}

	/// <summary>
	/// The five cards back at their places, opaque and blank; the hand starts over.
	/// </summary>
	public void ResetDeck()
	{
		hand.Clear();
		for (int i = 0; i < CardsForPoker.Length; i++)
		{
			CardsForPoker[i].transform.localPosition = cardPlaces[i];
			CardsForPoker[i].color = Color.white;
			CardsForPoker[i].spriteName = string.Empty;
		}
	}

	/// <summary>
	/// The fifth card ends the hand; later runs deal nothing until GameManager resets the deck.
	/// </summary>
	internal void DealCard(int type)
	{
		CardsForPoker[hand.Count].spriteName = typeNames[type];
		hand.Add(type);
		if (hand.Count == 5)
			EndHand();
	}

	/// <summary>
	/// Repeating the previous hand's combo blocks it; GameManager then plays the combo sequence.
	/// </summary>
	void EndHand()
	{
		int type = ComboType(hand.ToArray());
		comboSteps--;
		ShowSteps();
		isUnblocking = false;
		bool isBlocked = blockedCombos.Contains(type);
		isBlocking = type != 0 && !isBlocked && type == lastCombo;
		if (isBlocking)
		{
			blockedCombos.Add(type);
			blockedCombos.Sort();
			HighestBlockedCombo = blockedCombos[blockedCombos.Count - 1];
		}
		lastCombo = type;
		GUIMANAGER.ProcessFadeScreenInPoker(true);
		ShowFinalComboMethod(type, isBlocked);
	}

	/// <summary>
	/// Pieces have no suits, so five of one type is the flush; the straight is 10, J, Q, K and T.
	/// </summary>
	internal static int ComboType(int[] cards)
	{
		int[] counts = cards.GroupBy(c => c).Select(g => g.Count()).OrderByDescending(n => n).ToArray();
		if (counts[0] == 5)
			return 5;
		if (counts[0] == 4)
			return 7;
		if (counts[0] == 3)
			return counts[1] == 2 ? 6 : 3;
		if (cards.OrderBy(c => c).SequenceEqual(new[] { 1, 2, 4, 5, 7 }))
			return 4;
		if (counts[0] == 2)
			return counts[1] == 2 ? 2 : 1;
		return 0;
	}

	/// <summary>
	/// Slides in the achievement tab with achievement n's picture.
	/// </summary>
	public void Ach_Label(int n)
	{
		GameObject tab = GameObject.Find("AchievementTab");
		tab.GetComponent<UISprite>().spriteName = "achievement_" + n;
		tab.GetComponent<TweenPosition>().Play(true);
	}
}
