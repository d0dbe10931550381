using UnityEngine;

/// <summary>
/// The tier select screen's 3D tier cards (m_Cards, one per tier in tier order) in their scroll
/// view: show them all, reset their fades, animate the picked one, play the newly unlocked one.
/// </summary>
public class AnimateCards_1 : MonoBehaviour
{
	public UIScrollView scrollView;
	public GameObject[] m_Cards;

	public void EnalbleAllCard()
	{
		for (int i = 0; i < m_Cards.Length; i++)
		{
			m_Cards[i].SetActive(true);
		}
	}

	public void RestetTweenAlphaOfCards()
	{
		for (int i = 0; i < m_Cards.Length; i++)
		{
			TweenAlpha alpha = m_Cards[i].GetComponent<TweenAlpha>();
			alpha.ResetToBeginning();
			alpha.enabled = false;
		}
	}

	/// <summary>
	/// The other cards fade out; the picked one plays its move tween.
	/// </summary>
	public void BeginAnimationForCard(GameObject card)
	{
		for (int i = 0; i < m_Cards.Length; i++)
		{
			if (m_Cards[i] != card)
			{
				m_Cards[i].GetComponent<TweenAlpha>().PlayForward();
			}
		}
		card.GetComponent<TweenPosition>().PlayForward();
	}

	public void PlayUnlockAnimation()
	{
		int tier = (int)SecureData.PlayerGameData.Instance.m_UnlockedTier;
		if (tier >= 0 && tier < m_Cards.Length)
		{
			TweenScale scale = m_Cards[tier].GetComponent<TweenScale>();
			scale.ResetToBeginning();
			scale.PlayForward();
		}
	}
}
