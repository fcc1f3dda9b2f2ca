/*
 * Runs a driving game in which the camera follows the current vehicle. Each pass takes the next
 * two Stations, marks one as correct through MaskSwitcher and gives both a symbol. When the
 * vehicle comes within 30 units of the correct station, bubbles slide in beside both stations and
 * the voice for the asked symbol plays. SetTarget starts each pass, and TakeLife and MakeGoodSound
 * are public entry points for the result sounds and lives.
 */
using System;
using System.Linq;
using UnityEngine;
using EduUtils.GameUtil;
using DG.Tweening;
using EduUtils.Events;
using EduUtils.Visual;
using EduUtils.Sound;
using EduUtils.Interface;

public class RunnerGame : MainGameScript {

	//SOUND
	public AudioClip[] VoicesFX;
	public AudioClip goodFX;
	public AudioClip badFX;
	//GAME
	public LifeHUD lifeHud;
	public Transform listenButton;

	public Transform target;
	public Transform ferma;
	public Transform plane;

	public Transform[] ResetPoints;
	public ParticleSystemCleaner poofFX;
	public ParticleSystemCleaner starsFX;
	public ObjectSequence[] Bubbles;
	public ObjectSequence Vehicles;
	public Transform VehicleSequence;
	private FollowerCam cam;
	public Transform[] Stations;

	[HideInInspector]
	public bool hasStations = true;
	public int stationIndex = 0;
	public bool arrived = true;
	public Transform[] ActivedStations;

	Randomizer badCarRandom;
	Randomizer carRandom;
	[ReadOnly] public int pastStations =0;
	[ReadOnly] public int goodStationIndex;

	private	int askedIndex;

	private bool showBubble = false;
	public float carDistance = 0f;
	SoundManager sManager;

	SoundClip[] VoicesFXClips;
	SoundClip goodFXClip;
	SoundClip badFXClip;


	void Start () {
		SoundManager.reset();
		sManager = SoundManager.getInstance();
		VoicesFXClips = sManager.addSounds(VoicesFX, "VOICE").ToArray();
		goodFXClip = sManager.addSound(goodFX, "SFX");
		badFXClip = sManager.addSound(badFX, "SFX");
		target.gameObject.AddComponent<FollowerCam>();
		listenButton.gameObject.AddComponent<MouseEventSystem>().MouseEvent += MakeSound;
		cam = target.GetComponent<FollowerCam>();
		// Symbols for the first three passes come from this randomizer; from the fourth pass on,
		// the asked symbol is fixed at 4.
		carRandom = new Randomizer(1,3,false);
		SetTarget();
	}

	void MakeSound (UnityEngine.GameObject target, MouseEventType type){
		if(type == MouseEventType.CLICK)
			if(showBubble) DoSound();
	}

	void SetStationSymbol(){
		pastStations++;
		ActivedStations = new Transform[2];

		// Built fresh for each pass. askedIndex is added to its rule below before the wrong
		// station's symbol is drawn.
		badCarRandom = new Randomizer(0,4,false);

		// Stations are used two per pass, in order: the third call takes Stations[4] and
		// Stations[5], so Stations needs two entries for each pass.
		for (int i = 0; i < 2; i++) {
			ActivedStations[i] = Stations[stationIndex];
			stationIndex++;
		}
		// Unity's integer Range excludes its maximum, so this picks 0 or 1.
		goodStationIndex = UnityEngine.Random.Range(0,2);
		ObjectSequence stationSeq = ActivedStations[goodStationIndex].transform.GetChild(0).GetComponent<ObjectSequence>();
		if(pastStations <= 3)
			stationSeq.setCurrentChildIndex(carRandom.getRandom(false));
		else
			stationSeq.setCurrentChildIndex(4);
		
		askedIndex = pastStations <= 3 ? carRandom.randomRule.getLastBlock() : 4;
		badCarRandom.randomRule.addBlock(askedIndex);

		for (int i = 0; i < ActivedStations.Length; i++) {
			if(i != goodStationIndex){
				ObjectSequence badStationSeq = ActivedStations[i].transform.GetChild(0).GetComponent<ObjectSequence>();
				badStationSeq.setCurrentChildIndex(badCarRandom.getRandom(false));
			}
		}
		ActivedStations[goodStationIndex].GetComponent<MaskSwitcher>().correct = true;

		// Each bubble waits at local x 11, at the height of the station with the same index;
		// ShowBubble slides it to 8.35 and back.
		Bubbles[goodStationIndex].transform.localPosition = new Vector3(11,ActivedStations[goodStationIndex].position.y,10);
		if(goodStationIndex == 0)
			Bubbles[goodStationIndex+1].transform.localPosition = new Vector3(11,ActivedStations[goodStationIndex+1].position.y,10);
		else
			Bubbles[goodStationIndex-1].transform.localPosition = new Vector3(11,ActivedStations[goodStationIndex-1].position.y,10);
		// Re-arms Update so the bubbles show once per pass.
		showBubble = false;
	}

	public void SetTarget(){
		cam.target = Vehicles.GetComponent<ObjectSequence>().CurrentChild.transform;
		cam.followOnX = true;
		if(hasStations)
			SetStationSymbol();
		carDistance = 0f;
		arrived = true;
	}

	public void TakeLife(){
		sManager.Play(badFXClip);
		// The bad sound plays before the check, so it is heard on the last life too.
		if(lifeHud.decreaseLifes() <= 0){
			Debug.Log ("END GAME BAD!");
			this.die(0);
			return;
		}
	}

	public void MakeGoodSound(){
		sManager.Play(goodFXClip);
	}

	void Update () {
		// SetTarget resets carDistance to 0 but also sets arrived, so this recomputes the distance
		// before the check below. The bubble therefore waits until the vehicle is within 30 units.
		if(arrived)
			if(hasStations)
				carDistance = Vector3.Distance(Vehicles.CurrentChild.transform.position, ActivedStations[goodStationIndex].position);
		if(carDistance < 30 && !showBubble && hasStations){
			ShowBubble();
			showBubble = true;
		}
	}

	public void ShowBubble(){
		DoSound();
		listenButton.gameObject.SetActive(true);
		Bubbles[goodStationIndex].setCurrentChildIndex(askedIndex);
		if(goodStationIndex == 0){
			Bubbles[goodStationIndex+1].setCurrentChildIndex(badCarRandom.randomRule.getLastBlock());
		}
		else{
			Bubbles[goodStationIndex-1].setCurrentChildIndex(badCarRandom.randomRule.getLastBlock());
		}
		for (int i = 0; i < Bubbles.Length; i++) {
			Bubbles[i].transform.DOLocalMoveX(8.35f,0.5f);
			// Waits 2.5 s after the slide-in starts, then slides back out; each bubble's tween
			// hides the listen button when it completes.
			Bubbles[i].transform.DOLocalMoveX(11,0.5f).SetDelay(2.5f).OnComplete(() => 	listenButton.gameObject.SetActive(false));
		}
	}

	void DoSound ()
	{
		// Skips the call while the same clip is still playing, so repeated listen clicks don't
		// overlap.
		if(!sManager.IsPlaying(VoicesFXClips[askedIndex]))
			sManager.Play(VoicesFXClips[askedIndex]);
	}
}
