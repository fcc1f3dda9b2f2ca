/*
 * Runs an animal-finding round: every animal slot shows a random picture, a voice names one, and
 * the player clicks the match. Start registers sounds and click handlers, then PutQuestion copies
 * the asked slot's child index into Sfera and plays its voice; MakeSound re-enables clicks once
 * the clip's length has passed. A correct click locks input, and ShowAnimal removes the picture
 * and asks again. A wrong click costs a life, and that picture is ignored until the next question.
 */
using System.Collections;
using System.Collections.Generic;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Visual;
using UnityEngine;
using EduUtils.Interface;
using EduUtils.Sound;

public class AnimalChooseManager : MainGameScript
{
	public AudioClip[] VoiceFX;
	public AudioClip GoodFX;
	public AudioClip BadFX;
	public LifeHUD LifeHud;
	public ObjectSequence[] Animals;
	public ObjectSequence Sfera;
	public GameObject ListenButton;

	public bool CanClick = true;

	/// <summary>
	/// Count of correct picks; the round is won when it equals Animals.Length.
	/// </summary>
	int AnimalHit = 0;

	List<GameObject> AnimalHitBads = new List<GameObject>();

	float PutQuestionTime;

	Randomizer AnimalRandom;

	int askedAnimalIndex;

	SoundManager sManager;
	/// <summary>
	/// Indexed by child index: clip i voices the picture at child index i of the animal sequences.
	/// </summary>
	SoundClip[] VoiceFXClips;
	SoundClip GoodFXClip;
	SoundClip BadFXClip;

	void Start()
	{
		SoundManager.reset();
		sManager = SoundManager.getInstance();

		VoiceFXClips = sManager.addSounds(VoiceFX, "VOICE").ToArray();
		GoodFXClip = sManager.addSound(GoodFX, "SFX");
		BadFXClip = sManager.addSound(BadFX, "SFX");

		Randomizer randomObjects = new Randomizer(Animals[0].children);
		AnimalRandom = new Randomizer(Animals);
		foreach (var item in Animals)
		{
			item.setCurrentChildIndex(randomObjects.getRandom());
			item.CurrentChild.gameObject.AddComponent<MouseEventSystem>().MouseEvent += doAnimalClick;
			Sfera.CurrentChildIndex = item.CurrentChildIndex;
		}
		ListenButton.AddComponent<MouseEventSystem>().MouseEvent += doListen;

		PutQuestion();
	}

	private void doListen(GameObject target, MouseEventType type)
	{
		if(type == MouseEventType.CLICK)
		{
			if (CanClick)
			{
				CanClick = false;
				StartCoroutine(MakeSound());
			}
		}
	}

	private void doAnimalClick(GameObject target, MouseEventType type)
	{
		if (type == MouseEventType.CLICK)
		{
			if(CanClick)
			{
				if (AnimalHitBads.Contains(target))
					return;

				// Matching is by child index, not by object, so a click counts as correct for any
				// slot showing the same picture as Sfera.
				if (target.GetComponentInParent<ObjectSequence>().CurrentChildIndex == Sfera.CurrentChildIndex)
				{
					sManager.Play(GoodFXClip);
					CanClick = false;
					Debug.Log("Good");
					StartCoroutine(ShowAnimal(target));
					AnimalHit += 1;
					if (AnimalHit == Animals.Length)
					{
						Debug.Log("END GAME GOOD");
						die(1);
					}
				}
				else
				{
					if (LifeHud.decreaseLifes() <= 0)
					{
						Debug.Log("END BAD");
						CanClick = false;
						die(0);
					}
					else
					{
						AnimalHitBads.Add(target);
						sManager.Play(BadFXClip);
						Debug.Log("Bad");
					}
				}
			}
		}
		
	}

	IEnumerator ShowAnimal(GameObject target)
	{
		target.GetComponent<SpriteRenderer>().sortingLayerName = "foreground5";
		yield return new WaitForSeconds(0.8f);
		Destroy(target);
		// No further question is asked after the last correct pick.
		if (AnimalHit != Animals.Length)
			PutQuestion();
	}

	void PutQuestion()
	{
		AnimalHitBads.Clear();

		askedAnimalIndex = AnimalRandom.getRandom();
		Sfera.CurrentChildIndex = Animals[askedAnimalIndex].CurrentChildIndex;

		PutQuestionTime = VoiceFXClips[(int)Animals[askedAnimalIndex].CurrentChildIndex].Length;
		StartCoroutine(MakeSound());
	}

	IEnumerator MakeSound()
	{
		sManager.Play(VoiceFXClips[(int)Animals[askedAnimalIndex].CurrentChildIndex]);
		yield return new WaitForSeconds(PutQuestionTime);
		CanClick = true;
	}
}
