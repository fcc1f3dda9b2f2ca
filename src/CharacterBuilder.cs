/*
 * Runs a character-building game: the player picks the category button for the current question,
 * then the element whose variant the voice names, and that variant appears on the character. One
 * category index ties together the CurrentVoices entry, the Elements child and the BodyParts
 * child. DoStart picks the category, SetElementIndexs randomizes the variants, and PutQ picks the
 * asked element and plays its voice. CheckButtonEvent and ElementClickEvent judge clicks, and
 * DoNext slides the panels back and calls DoStart again. The first round is a tutorial that walks
 * the categories in order and dims the other choices.
 */
using System;
using System.Collections.Generic;
using EduUtils.Characters;
using EduUtils.Events;
using EduUtils.GameUtil;
using UnityEngine;
using DG.Tweening;
using EduUtils.Interface;
using EduUtils.Sound;
using EduUtils.Visual;

public class CharacterBuilder : MainGameScript
{
	public LifeHUD lifeHud;

	public AudioClip GoodFX;
	public AudioClip BadFX;
	public AudioClip ClickFX;

	public AudioClip[] hairClips;
	public AudioClip[] eyesClips;
	public AudioClip[] mouthClips;
	public AudioClip[] earClips;
	public AudioClip[] noseClips;

	/// <summary>
	/// Voice arrays in category order; entry i is used when currentButtonIndex is i, so its order
	/// must match the buttons' child indexes, the Elements children and the BodyParts children.
	/// </summary>
	List<AudioClip[]> CurrentVoices;

	public bool isTutorial = true;
	/// <summary>
	/// Starts at -1 so the tutorial's first increment selects category 0.
	/// </summary>
	int currentButtonIndex = -1;

	public ObjectSequence[] ButtonsSequence;
	public ObjectSequence Elements;
	public Transform ListenButton;
	public ParticleSystemCleaner StarsSFX;
	public Transform BodyParts;
	public SpriteRenderer Render;

	public bool canClick = false;
	public bool elementClick = false;
	public bool canListen = false;

	[ReadOnly]
	public int Asked = 0;
	public int ToAsk;

	public int maxRounds;
	[ReadOnly]
	public int currentRoundIndex = 0;

	ObjectSequence[] ElementsSequence;
	Randomizer elementRandom;
	Randomizer buttonRandom;

	void Start()
	{
		SoundManager.reset();
		sManager = SoundManager.getInstance();

		GoodFXClip = sManager.addSound(GoodFX, "SFX");
		BadFXClip = sManager.addSound(BadFX, "SFX");
		ClickFXClip = sManager.addSound(ClickFX, "SFX");

		CurrentVoices = new List<AudioClip[]>() { hairClips, eyesClips, mouthClips, earClips, noseClips };
		foreach (var item in ButtonsSequence)
		{
			item.gameObject.AddComponent<SequenceMouseEvent>().MouseEvent += CheckButtonEvent;
		}
		ListenButton.gameObject.AddComponent<MouseEventSystem>().MouseEvent += DoSound;

		Render.gameObject.SetActive(true);

		buttonRandom = new Randomizer(ButtonsSequence, true);

		DoStart();
	}

	void DoSound(GameObject target, MouseEventType type)
	{
		if (type == MouseEventType.CLICK)
		{
			if(canListen)
				MakeSound();
		}
	}

	void DoStart()
    {
		// Round finished. Example with ToAsk 3 and maxRounds 2: questions 1 to 3 form the tutorial
		// round, currentRoundIndex becomes 1 and a second round starts; after question 6 it
		// becomes 2 and the game is won.
		if (Asked >= ToAsk)
		{
			if (isTutorial)
			{
				isTutorial = false;
				Debug.Log("End tutorial...!");
			}

			currentRoundIndex++;

			if (currentRoundIndex >= maxRounds)
			{
				Debug.Log("END GAME GOOD!");
				die(1);
				return;
			}
			Asked = 0;
			// Fades Render in, then hides every body part and restores colliders and colours
			// before the recursive DoStart, which now takes the question branch because Asked is
			// 0.
			Render.DOFade(1, 0.3f).OnComplete(() =>
			{
				for (int i = 0; i < BodyParts.transform.childCount; i++)
				{
					BodyParts.transform.GetChild(i).gameObject.SetActive(false);
				}

				ResetElements();
				DoStart();
			});
			return;
		}

		canClick = true;
		elementClick = false;
		// A fresh list per question, shared by buttons and elements, so wrong picks are blocked
		// only within this question.
		BadTargets = new List<ObjectSequence>();
		if (isTutorial)
		{
			// The tutorial takes categories in order, one per question, and disables and
			// half-fades every other button.
			currentButtonIndex = currentButtonIndex + 1;
			for (int i = 0; i < ButtonsSequence.Length; i++)
			{
				if (i != currentButtonIndex)
				{
					ButtonsSequence[i].GetComponent<BoxCollider2D>().enabled = false;
					foreach (var item in ButtonsSequence[i].GetComponentsInChildren<SpriteRenderer>())
					{
						item.DOFade(0.5f, 0.2f);
					}
				}
			}
		} else
        {
			currentButtonIndex = buttonRandom.getRandom();
		}

		SetElementIndexs();

		Render.DOFade(0, 0.3f).OnComplete(PutQ);
	}

	void SetElementIndexs()
    {
		Elements.setCurrentChildIndex(currentButtonIndex);
		ElementsSequence = Elements.CurrentChild.GetComponentsInChildren<ObjectSequence>();

		// All element sequences draw from the first one's child count, so each element needs the
		// same number of variants.
		elementRandom = new Randomizer(ElementsSequence[0].children, true);
		foreach (var item in ElementsSequence)
		{
			// GetOrAdd keeps one component per element; the handler is taken off before it is
			// added again, so ElementClickEvent fires once per click.
			SequenceMouseEvent mouseEvent = item.gameObject.GetOrAddComponent<SequenceMouseEvent>();
			mouseEvent.MouseEvent -= ElementClickEvent;
			mouseEvent.MouseEvent += ElementClickEvent;
			item.setCurrentChildIndex(elementRandom.getRandom());
		}
	}

	void PutQ()
    {
		Asked++;

		elementClick = true;
		// askedElementIndex indexes ElementsSequence, while MakeSound reads the same index as a
		// transform child of Elements.CurrentChild, so the two orders must agree.
		askedElementIndex = new Randomizer(ElementsSequence).getRandom();
		if (isTutorial)
		{
			for (int i = 0; i < ElementsSequence.Length; i++)
			{
				if (i != askedElementIndex)
				{
					ElementsSequence[i].GetComponent<Collider2D>().enabled = false;
					ElementsSequence[i].CurrentChild.GetComponent<SpriteRenderer>().DOFade(0.3f, 0.2f);
				}
			}
		}

		ClipsFX = sManager.addSounds(CurrentVoices[currentButtonIndex], "VOICE").ToArray();
		canListen = true;
		MakeSound();
	}

	void MakeSound()
    {
		int variantIndex = (int)Elements.CurrentChild.transform.GetChild(askedElementIndex).GetComponentInChildren<ObjectSequence>().CurrentChildIndex;

		Debug.Log(Elements.CurrentChild.transform.GetChild(askedElementIndex).GetComponentInChildren<ObjectSequence>().CurrentChild.name);

		// Skips replay while the clip is still playing, so repeated Listen clicks don't stack.
		if (!sManager.IsPlaying(ClipsFX[variantIndex]))
		{
			sManager.Play(ClipsFX[variantIndex]);
		}
	}

	void ResetElements()
	{
		for (int i = 0; i < ButtonsSequence.Length; i++)
		{
			ButtonsSequence[i].GetComponent<BoxCollider2D>().enabled = true;
			foreach (var item in ButtonsSequence[i].GetComponentsInChildren<SpriteRenderer>())
			{
				item.color = Color.white;
			}

			if (i < ElementsSequence.Length)
			{
				ElementsSequence[i].GetComponent<Collider2D>().enabled = true;
				ElementsSequence[i].CurrentChild.GetComponent<SpriteRenderer>().color = Color.white;
			}
		}
	}

	List<ObjectSequence> BadTargets;

	SoundManager sManager;
	SoundClip[] ClipsFX;
	SoundClip GoodFXClip;
	SoundClip BadFXClip;
	SoundClip ClickFXClip;

	void CheckButtonEvent(ObjectSequence target, MouseEventType type)
	{
		if (type == MouseEventType.CLICK)
		{
			if (canClick)
			{
				if (BadTargets.Contains(target))
					return;

				sManager.Play(ClickFXClip);

				// A button is identified by its shown child index, which must equal the category
				// index.
				if (target.CurrentChildIndex == currentButtonIndex)
				{
					canClick = false;
					for (int i = 0; i < ButtonsSequence.Length; i++)
					{
						ButtonsSequence[i].transform.DOMoveX(5.5f, 0.5f);
					}

					// Outside the tutorial the solved button stays disabled and faded until
					// ResetElements runs at the end of the round.
					if (!isTutorial)
					{
						target.GetComponent<BoxCollider2D>().enabled = false;
						target.CurrentChild.GetComponent<SpriteRenderer>().DOFade(0.3f, 0.2f);
					}

					Elements.transform.DOMoveX(8.05f, 0.5f);
				}
				else
				{
					TakeLife(target);
				}
			}
		}
	}

	int askedElementIndex;

	void ElementClickEvent(ObjectSequence target, MouseEventType type)
	{
		if(type == MouseEventType.CLICK)
		{
			if (elementClick)
			{
				var index = Array.IndexOf(ElementsSequence, target);

				if (BadTargets.Contains(target))
					return;

				if (index == askedElementIndex)
				{
					Debug.Log("Good!");
					sManager.Play(GoodFXClip);
					elementClick = false;
					canListen = false;

					BodyParts.transform.GetChild(currentButtonIndex).gameObject.SetActive(true);
					BodyParts.transform.GetChild(currentButtonIndex).GetComponent<ObjectSequence>().setCurrentChildIndex(target.CurrentChildIndex);
					Instantiate(StarsSFX, Vector3.zero, Quaternion.identity).ParticleSystemDone += DoNext;
				}
				else
				{
					TakeLife(target);
				}
			}
		}
	}

	void TakeLife(ObjectSequence target)
	{
		if (lifeHud.decreaseLifes() <= 0)
		{
			elementClick = false;
			canClick = false;
			Debug.Log("END BAD!");
			die(0);
		}
		else
		{
			sManager.Play(BadFXClip);
			BadTargets.Add(target);
			Debug.Log("Bad!");
		}
	}

	void DoNext(ParticleSystemEvent target)
	{
		if (isTutorial)
		{
			// In the tutorial the dimming is undone after every question, because DoStart dims
			// again for the next category.
			ResetElements();
		}

		for (int i = 0; i < ButtonsSequence.Length; i++)
		{
			ButtonsSequence[i].transform.DOMoveX(8.651f, 0.5f);
		}
		Elements.transform.DOMoveX(11.167f, 0.5f).OnComplete(DoStart);
	}
}
