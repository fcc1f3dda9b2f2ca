/*
 * Runs a feeding game. A voice names one of MuzoFoods, and the player clicks the matching food. A
 * right pick flies to the mouth, is counted and leads to the next question after the eating
 * animation. A wrong pick costs a life and is ignored if clicked again during that question.
 * CanClick gates every click: it stays off while a voice plays or an animation runs. The game ends
 * with 1 when every food is eaten and with 0 when lives run out.
 */
using UnityEngine;
using EduUtils.Visual;
using System.Collections.Generic;
using System.Collections;
using EduUtils.Interface;
using EduUtils.GameUtil;
using EduUtils.Sound;
using EduUtils.Events;
using DG.Tweening;

public class MuzoEatManager : MainGameScript {

	//SOUND
	public AudioClip[] VoicesFX;
	public AudioClip goodFX;
	public AudioClip badFx;
	//GAME
	public LifeHUD lifeHud;
	public ObjectSequence[] MuzoFoods;
	public GameObject MuzoMouth;
	public GameObject MuzoHead;
	public GameObject ListenButton;
	List<GameObject> FruitHitBad = new List<GameObject>();
	Animator MuzoEat;
	Randomizer FoodNeedToEat;
	public bool CanClick = false;
	int GoodIndex;
	int FoodsEaten;
	float PutQuestionTime;
	float duration;
	TimeCalculator FlySpeedFruit = new TimeCalculator(6,0.75f);

	SoundManager sManager;

	SoundClip[] VoicesFXClips;
	SoundClip goodFXClip;
	SoundClip badFXClip;

	// Use this for initialization
	void Start () 
	{
		SoundManager.reset();
		sManager = SoundManager.getInstance();
		VoicesFXClips = sManager.addSounds(VoicesFX, "VOICE").ToArray();
		goodFXClip = sManager.addSound(goodFX, "SFX");
		badFXClip = sManager.addSound(badFx, "SFX");

		// getRandom indexes both MuzoFoods and VoicesFXClips, so the voices must be in the same
		// order as the foods.
		FoodNeedToEat = new Randomizer(MuzoFoods, false);

		foreach (ObjectSequence sequence in MuzoFoods)
		{
			sequence.CurrentChild.AddComponent<MouseEventSystem>().MouseEvent += doClickFood;
			// duration is overwritten on each pass, so every flight uses the time computed for the
			// last food in MuzoFoods.
			duration = FlySpeedFruit.calcTime(sequence.transform.position , MuzoMouth.transform.position);
		}
		ListenButton.AddComponent<MouseEventSystem>().MouseEvent += doListen;

		MuzoEat = MuzoHead.GetComponent<Animator>();

		PutQuestion();
	}

	void doListen(GameObject target, MouseEventType type)
	{
		if(type == MouseEventType.CLICK && CanClick){
			// MakeSound reopens clicks near the end of the replayed voice.
			CanClick = false;
			StartCoroutine(MakeSound());
		}	
	}

	void doClickFood(GameObject target, MouseEventType type)
	{
		if(type == MouseEventType.CLICK && CanClick){
			if(FruitHitBad.Contains(target))
				return;
			// Closed at once so no second click lands while the result plays. The wrong branch
			// reopens it after its animation, and the right branch reopens it through the next
			// question.
			CanClick = false; 
			// Click handlers sit on each food's current child, so the click is matched by name
			// against the current child of the asked food.
			if(target.name == MuzoFoods[GoodIndex].CurrentChild.name) 
			{
				target.GetComponent<SpriteRenderer>().sortingOrder = 1;
				sManager.Play(goodFXClip);
                target.transform.DOMove(MuzoMouth.transform.position, duration).SetEase(Ease.Linear);// += sprite moving to mouth
                target.transform.DOScale(0.2f, duration);
                FoodsEaten++;

                StartCoroutine(FoodToEat(target, true));

                // die(1) runs while FoodToEat is still animating; that coroutine skips PutQuestion
                // once every food is eaten.
                if(FoodsEaten == MuzoFoods.Length)
                {
                	Debug.Log("End Game good");
                	die(1);
                }

            } else {
                
                FruitHitBad.Add(target);

                if(lifeHud.decreaseLifes() <= 0)
                {
                	Debug.Log ("END BAD!");
                	this.die(0);
                	return;
                }

                sManager.Play(badFXClip);

                Debug.Log("Bad");

                StartCoroutine(FoodToEat(target, false));
            }
        }
	}

	IEnumerator FoodToEat (GameObject target, bool Good)
	{
		if(Good)
		{
			MuzoEat.Play("muzoEatGood");
			yield return new WaitForSeconds(duration);
			Destroy(target);
			MuzoEat.Play("muzoEat");
			yield return new WaitForSeconds(1.5f);
			if(FoodsEaten != MuzoFoods.Length)
				PutQuestion();
			MuzoEat.Play("muzoIdle");
		}
		else
		{
			MuzoEat.Play("muzoEatBad");
			yield return new WaitForSeconds(1.5f);
			MuzoEat.Play("muzoIdle");
			CanClick = true;
		}
	}

	private void PutQuestion()
	{
		CanClick = false;
		// Wrong picks are forgotten for each question, so a food that was wrong before can be the
		// answer now.
		FruitHitBad.Clear();
		GoodIndex = FoodNeedToEat.getRandom(false);
        PutQuestionTime = VoicesFXClips[GoodIndex].Length;
        Debug.Log(GoodIndex);
        StartCoroutine(MakeSound());
	}

    IEnumerator MakeSound ()
    {
    	sManager.Play(VoicesFXClips[GoodIndex]);
        // Clicks open one second before the voice ends: a 3.2 s clip allows clicks after 2.2 s.
        yield return new WaitForSeconds(PutQuestionTime - 1f);
        CanClick = true;
    }
}
