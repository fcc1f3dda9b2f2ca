/*
 * Handles the pelican's trigger contacts in a flying game, choosing the outcome by the other
 * collider's tag. Food gives a good sound and stars and hides the food. An obstacle costs a life,
 * and the game is lost when none remain. The tags hartie and endgame hide HartieInceput and start
 * the closing glide, and hartieEnd wins the game.
 */
using System.Collections;
using EduUtils.Characters;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Interface;
using EduUtils.Sound;
using EduUtils.Visual;
using DG.Tweening;
using UnityEngine;

public class PelicanFlyManager : MainGameScript
{
	public AudioClip GoodFX;
	public AudioClip BadFX;
	public LifeHUD lifeHud;
	public ParticleSystemCleaner poofFX;
	public ParticleSystemCleaner starsFX;
	public Transform Pelican;
	public GameObject HartieInceput;
	public GameObject HartieFinal;
    /// <summary>
    /// Used for both closing tweens, so HartieFinal and the pelican are timed by the same rule from
    /// their own positions.
    /// </summary>
    private TimeCalculator FlyPelicanHartieEnd = new TimeCalculator(1, 0.2f);
    Animator PelicanAnimator;
	Rigidbody2D PelicanRigidbody;

	SoundManager sManager;
	SoundClip GoodFXClip;
	SoundClip BadFXClip;

	void Start()
	{
		SoundManager.reset();
		sManager = SoundManager.getInstance();

		GoodFXClip = sManager.addSound(GoodFX, "SFX");
		BadFXClip = sManager.addSound(BadFX, "SFX");

		Pelican.gameObject.AddComponent<ColliderEventSystem>().TriggerEntered += PelicanHitFoodEvent;

		PelicanAnimator = Pelican.GetComponent<Animator>();
		PelicanRigidbody = Pelican.GetComponent<Rigidbody2D>();
	}

	private void PelicanHitFoodEvent(ColliderEventSystem eventTarget, Collider2D other)
	{
		if(other.tag == "food")
		{
			sManager.Play(GoodFXClip);
			Instantiate(starsFX, Pelican.position, Quaternion.identity);
			other.gameObject.SetActive(false);
		}

		if(other.tag == "obstacle")
		{
			sManager.Play(BadFXClip);
			PelicanAnimator.Play("bird_bad");
			Instantiate(poofFX, Pelican.position, Quaternion.identity);
			Debug.Log("Bad!");
			// Disabling the obstacle's collider keeps one obstacle from costing more than one
			// life.
			other.GetComponent<Collider2D>().enabled = false;
			if (lifeHud.decreaseLifes() <= 0)
			{
				Pelican.GetComponent<FlappyChar>().dead = true;
				PelicanRigidbody.simulated = false;
				Debug.Log("END BAD");
				die(0);
			}
			else
				StartCoroutine(RessetBird());
		}

		if (other.tag == "hartie")
		{
			HartieInceput.gameObject.SetActive(false);
		}

		if(other.tag == "endgame")
        {
			Debug.Log("END GAME GOOD!");
			Pelican.GetComponent<FlappyChar>().dead = true;
			// Both HartieFinal and the pelican move linearly to (6, 0, 0), each with its own
			// duration from calcTime.
			float time = FlyPelicanHartieEnd.calcTime(HartieFinal.transform.position, new Vector3(6, 0, 0));
			HartieFinal.transform.DOMove(new Vector3(6, 0, 0), time).SetEase(Ease.Linear);

			time = FlyPelicanHartieEnd.calcTime(Pelican.transform.position, new Vector3(6, 0, 0));
			Pelican.transform.DOMove(new Vector3(6, 0, 0), time).SetEase(Ease.Linear);
		}

		if(other.tag == "hartieEnd")
        {
			die(1);
        }
	}
	/// <summary>
	/// Waits three seconds after a hit before returning the pelican to its flying animation.
	/// </summary>
	private IEnumerator RessetBird()
	{
		yield return new WaitForSeconds(3);
		PelicanAnimator.Play("pelican_flying");
	}
}
