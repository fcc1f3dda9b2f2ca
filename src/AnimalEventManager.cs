/*
 * Runs one animal's care requests. When its BarrManager reports an empty bar, it opens a request
 * for that bar index, resets the props for that bar and enables clicks. Bowl and door clicks are
 * judged by comparing the target's sibling index with the requested index. The garbage request is
 * met once every piece has been clicked away. Results go out through AnimalEvent, and a met
 * request refills that bar to 100 and closes clicking until the next request.
 */
using UnityEngine;
using EduUtils.Visual;
using UnityEngine.Events;
using EduUtils.Events;
using System;
using System.Collections.Generic;

public class AnimalEventManager : MonoBehaviour {

	public BarrManager animalBar;

	public Transform foodBol;
	public ObjectSequence sleepDoor;
	public ObjectSequence Trash;
	public Transform[] Garbages;


	public bool canClick;
	private int currentBarrIndex;
	private int garbageIndex = 0;
	private List<Transform> BadTargets;
	public event UnityAction<AnimalEventManager, EventType> AnimalEvent;

	void Start(){
		foodBol.SetSiblingIndex(1);
		sleepDoor.transform.SetSiblingIndex(0);
		foodBol.gameObject.AddComponent<MouseEventSystem>().MouseEvent += BowlClickEvent;
		sleepDoor.gameObject.AddComponent<SequenceMouseEvent>().MouseEvent += DoorClickEvent;
		foreach (Transform garbage in Garbages) {
			garbage.gameObject.AddComponent<MouseEventSystem>().MouseEvent += GarbageEventClick;
		}

		animalBar.BarIsEmpty += AnimalBar_BarIsEmpty;
	}

	private void AnimalBar_BarIsEmpty(int index)
	{
		// Wrong targets are collected per request, so a second click on the same wrong target is
		// ignored instead of being reported again.
		BadTargets = new List<Transform>();
		GetComponent<SpriteRenderer>().color = Color.white;

		// The door is put in its state 1 for every request; a correct door answer on bar 0
		// switches it to child 0.
		sleepDoor.setCurrentChildIndex(1);

		currentBarrIndex = index;
		if(index == 2)
			foodBol.transform.GetChild(0).gameObject.SetActive(false);
		if (index ==1) 
		{
			foreach (Transform item in Garbages) {
				item.localScale = Vector3.one;
			}
			// Restores every garbage piece and the counter, so a new garbage request starts from
			// zero.
			garbageIndex = 0;
				Trash.setCurrentChildIndex(0);
		}
		
		if(AnimalEvent != null){
			AnimalEvent(this, EventType.ASKING);
		}
		canClick = true;

	}

	private void GarbageEventClick(UnityEngine.GameObject target, MouseEventType type)
	{
		if(type == MouseEventType.CLICK && canClick){
			if(AnimalEvent != null){
				AnimalEvent(this, EventType.CLICK);
			}
			target.transform.localScale = Vector3.zero;
			garbageIndex++;
			CheckGarbageCount();
		}
	}

	private void DoorClickEvent(ObjectSequence target, MouseEventType type){
		if(type == MouseEventType.CLICK && canClick){
			CheckAnswer(sleepDoor.transform);
		}

	}

	private void BowlClickEvent(GameObject target, MouseEventType type){
		if(type == MouseEventType.CLICK && canClick){
			target.transform.GetChild(0).gameObject.SetActive(true);
			CheckAnswer(foodBol);
		}
	}

	void CheckGarbageCount ()
	{
		// With three pieces in Garbages, the third click makes garbageIndex 3 and completes the
		// request.
		if(garbageIndex >= Garbages.Length){
			Trash.setCurrentChildIndex(1);
			if(AnimalEvent != null){
				AnimalEvent(this, EventType.GOOD);
			}
			FillBar();
		}
	}

	public enum EventType
	{
		CLICK,
		GOOD,
		BAD,
		ASKING
	}

	void CheckAnswer(Transform target){
		if(BadTargets.Contains(target)){
			return;
		}
		// Start sets these sibling indices, so a target's sibling index stands for the bar index
		// it answers.
		if(currentBarrIndex == target.GetSiblingIndex()){
			if(currentBarrIndex == 0)
			{
				target.GetComponent<ObjectSequence>().setCurrentChildIndex(0);
				// An alpha of 0 makes this animal's sprite transparent; the next request restores
				// white.
				gameObject.GetComponent<SpriteRenderer>().color = new Color(255, 255, 255, 0);

			}
			Debug.Log("Good!");
			if(AnimalEvent != null){
				AnimalEvent(this, EventType.GOOD);
			}
			FillBar();
		}
		else{
			if(AnimalEvent != null){
				AnimalEvent(this, EventType.BAD);
			}
			BadTargets.Add(target);
			Debug.Log("Bad!");
		}
	}



	void FillBar ()
	{
		animalBar.scalingBars[currentBarrIndex].GetComponent<ScalingBar>().precentage = 100f;
		canClick = false;
	}

}
