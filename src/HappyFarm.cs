/*
 * Runs the farm game. Each animal's bars drain until one empties, and that animal's request plays
 * its voice, pauses every bar and counts toward toAsk. A met request resumes the bars, and a wrong
 * answer costs a life. The game ends with 1 after toAsk requests or with 0 when lives run out. The
 * camera moves between three x positions through the arrows or bubble clicks, and ShowBubble
 * re-enables clicks when each DOTween move completes.
 */
using UnityEngine;
using System;
using System.Collections.Generic;
using EduUtils.Common;
using EduUtils.GameUtil;
using EduUtils.Visual;
using EduUtils.Events;
using DG.Tweening;
using EduUtils.Sound;
using EduUtils.Interface;

public class HappyFarm : MainGameScript 
{

	/// <summary>
	/// Child indices for the bubble's ObjectSequences at camera positions 0, 1 and 2; entry i goes
	/// to the i-th sequence found under that bubble.
	/// </summary>
	private readonly int[] firstBubbleArr = new int[]{2,3,4,5};
	private readonly int[] secondBubbleArr = new int[]{0,1,4,5};
	private readonly int[] thirdBubbleArr = new int[]{0,1,2,3};

	public bool canClick = true;

	/// <summary>
	/// Camera x for each position index; MoveCamera keeps currentPosIndex between 0 and 2.
	/// </summary>
	private float[] xPosValues = new float[]{0f, 19.25f, 38.4f};

	//SOUND
	public AudioClip[] VoicesFX;
	public AudioClip goodFX;
	public AudioClip badFX;
	public AudioClip clickFX;

	//GAME
	public LifeHUD lifeHud;
	public Transform[] Bubbles;
	public Transform MainCam;
	public Transform[] Arrows;//Arrows pos 0 = right arrow pos 1 = left arrow
	public Transform listenButton;
	
	public AnimalEventManager[] animals; 
	/// <summary>
	/// Rows of three starting percentages, one for each bar of an animal. Start shuffles the order
	/// inside each row before any row is handed out.
	/// </summary>
	public int[][] Numbers = {
		new int[] {85,3,67},
		new int[] {92,78,25},
		new int[] {45,76,97},
		new int[] {55,100,87},
		new int[] {79,95,62},
		new int[] {100,50,70}
	};

	public int toAsk;
	public int Asked;
	public bool isPaused = false;

	public int currentPosIndex;
	public int soundIndex;

	Randomizer ArrayRandom;
	List<int[]> BubbleIndexArrays;

	SoundManager sManager;
	SoundClip goodFXClip;
	SoundClip badFXClip;
	SoundClip clickFXClip;
	SoundClip[] VoicesFXClip;

	void Start () {
		SoundManager.reset();
		sManager = SoundManager.getInstance();
		goodFXClip = sManager.addSound(goodFX, "SFX");
		badFXClip = sManager.addSound(badFX, "SFX");
		clickFXClip = sManager.addSound(clickFX, "SFX");
		VoicesFXClip =  sManager.addSounds(VoicesFX, "VOICE").ToArray();

		for (int i = 0; i < Arrows.Length; i++) {
			Arrows[i].gameObject.AddComponent<MouseEventSystem>().MouseEvent += SwitchScreenEventClick;
		}


		listenButton.gameObject.AddComponent<MouseEventSystem>().MouseEvent += MakeSound;
		
		ArrayRandom = new Randomizer(Numbers, false);
		BubbleIndexArrays = new List<int[]>()
		{
			firstBubbleArr,
			secondBubbleArr,
			thirdBubbleArr
		};
		Arrows[1].gameObject.SetActive(false);
		for (int i = 0; i < Numbers.Length; i++)
			ArrayUtils.randomize(ref Numbers[i]);
		setBarValues();
		ShowBubble();
		foreach (AnimalEventManager animal in animals)
		{
			animal.AnimalEvent += animalUserAction;
		}
	}

	private void animalUserAction(AnimalEventManager target, AnimalEventManager.EventType action)
	{
		// The animal's position in the array picks its voice clip, so VoicesFX must follow the
		// order of animals. soundIndex keeps that index for the listen button.
		int index = Array.IndexOf(animals, target);
		soundIndex = index;
		switch (action)
		{
			case AnimalEventManager.EventType.CLICK:
				clickFXClip.Play();
				break;
			case AnimalEventManager.EventType.GOOD:
				// Resumes draining on every animal's bars, which ASKING paused, so no bar drains
				// while a request is open.
				foreach (var item in animals)
				{
					item.animalBar.isPaused = false;
				}
				goodFXClip.Play();
				break;
			case AnimalEventManager.EventType.BAD:
				// Running out of lives ends the game with 0 and skips the bad sound.
				if(lifeHud.decreaseLifes() <= 0)
				{
					endGame(0);
					break;
				}
				badFXClip.Play();
				break;
			case AnimalEventManager.EventType.ASKING:
				// The check comes before the count: with toAsk 5, five requests are voiced and the
				// sixth ends the game with 1.
				if(Asked >= toAsk){
					endGame(1);
					break;
				}
				//make sound
				VoicesFXClip[index].Play();
				foreach (var item in animals)
				{
					item.animalBar.isPaused = true;
				}
				Asked++;
				break;
		}
	}

	void endGame(int value){
		foreach (var item in animals)
		{
			item.animalBar.isPaused = true;
			item.canClick = false;
		}
		die(value);
	}

	public void setBarValues(){
		for(int i = 0; i < animals.Length; i++){
			// Each animal gets a row index from ArrayRandom. nums holds three values, so no row
			// may be longer than three.
			int index = ArrayRandom.getRandom(false);
			float[] nums = new float[3];
			for(int j = 0; j < Numbers[index].Length; j++){
				nums[j] = Numbers[index][j];
			}
			animals[i].animalBar.SetPrecentage(nums);
		}
	}

	void MakeSound (UnityEngine.GameObject target, MouseEventType type)
	{
		// Replays only while a request is open, read from the first animal's paused flag, and
		// never over a clip that is already playing.
		if(!sManager.IsPlaying(VoicesFXClip[soundIndex]) && animals[0].animalBar.isPaused)
			sManager.Play(VoicesFXClip[soundIndex]);
	}

	void SwitchScreenEventClick(GameObject target, MouseEventType type){
		if(type == MouseEventType.CLICK && canClick){
			int index = Array.IndexOf(Arrows, target.transform);

			// Arrows[0] moves right; any other arrow moves left.
			MoveCamera(index == 0);
		}
	}

	void MoveCamera (bool right)
	{
		if(right)
			currentPosIndex++;
		else
			currentPosIndex--;
		
		// At an edge the index is clamped back and the method returns, so nothing moves and no
		// sound plays.
		if(currentPosIndex > xPosValues.Length-1){
			currentPosIndex = xPosValues.Length-1;
			return;
		}
		else if(currentPosIndex < 0){
			currentPosIndex = 0;
			return;
		}
		//Do Sound
		sManager.Play(clickFXClip);

		// Blocks arrow and bubble clicks until ShowBubble runs when the tween completes.
		canClick = false;

		for (int i = 0; i < Bubbles.Length; i++) {
			Bubbles[i].gameObject.SetActive(false);
		}

		// Both arrows come back here. Update then hides the one that points past the current edge,
		// for example the right arrow at position 2.
		for (int i = 0; i < Arrows.Length; i++) {
			Arrows[i].gameObject.SetActive(true);
		}

		listenButton.transform.localScale = Vector3.zero;
		MainCam.transform.DOMoveX(xPosValues[currentPosIndex], 1.5f).OnComplete(ShowBubble);
	}

	void Update ()
	{
		if(currentPosIndex >= xPosValues.Length -1)
			Arrows[0].gameObject.SetActive(false);
		if(currentPosIndex <=0)
			Arrows[1].gameObject.SetActive(false);
	}

	void ShowBubble ()
	{
		canClick = true;
		listenButton.transform.localScale = Vector3.one;
		Bubbles[currentPosIndex].gameObject.SetActive(true);

		foreach (ObjectSequence sequence in Bubbles[currentPosIndex].GetComponentsInChildren<ObjectSequence>())
			sequence.gameObject.GetOrAddComponent<SequenceMouseEvent>().MouseEvent += BubbleEventClick;
		SetBubbleCurrentChildIndex(BubbleIndexArrays[currentPosIndex], currentPosIndex);
	}

	void BubbleEventClick (ObjectSequence target, MouseEventType type)
	{
		if(type == MouseEventType.CLICK && canClick){
			switch(currentPosIndex){
				case 0:
					MoveCamera(true);
					break;
				case 1:
					// Position 1 uses {0,1,4,5}: sequences showing 0 or 1 send the camera left to
					// position 0, and those showing 4 or 5 send it right to position 2.
					if(target.CurrentChildIndex == 0 || target.CurrentChildIndex == 1)
						MoveCamera(false);
					else
						MoveCamera(true);
					break;
				case 2:
					MoveCamera(false);
					break;
			}
		}
	}

	//misc
	void SetBubbleCurrentChildIndex (int[] childIndexArr, int bubbleIndex)
	{
		ObjectSequence[] sequenceArr = Bubbles[bubbleIndex].GetComponentsInChildren<ObjectSequence>();
		for (int i = 0; i < sequenceArr.Length; i++) {
			sequenceArr[i].setCurrentChildIndex(childIndexArr[i]);
		}
	}

}
