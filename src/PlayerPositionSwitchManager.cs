using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using EduUtils.GameUtil;
using DG.Tweening;
using EduUtils.Events;
using EduUtils.Sound;
using EduUtils.Visual;
using EduUtils.Interface;

/// <summary>
/// Runs a two-lane dodging game. A mouse click moves the player between the heights of
/// StartPositions[0] and [1]. Touching an obstacle costs a life. It also pauses spawning and blinks
/// the player, and clicks stay blocked until the blinking ends. When leftTimer runs out, all tweens
/// stop and the player moves to height 0. It then slides to x 14, and die(1) ends the game.
/// Colliding with the last life calls die(0) instead.
/// </summary>
public class PlayerPositionSwitchManager : MainGameScript
{

    public LifeHUD lifeHud;

    public AudioClip GoodFX;
    public AudioClip BadFX;
    public AudioClip ClickFX;

    public GameObject Player;
    public Transform []StartPositions;
    public float moveSpeed;
    public bool canClick;

    public float leftTimer = 61;
    [ReadOnly]
    public bool stopGame;

    public ObstacleSpawner spawner;
    private bool isImune;

    public ScrollingBgScript bgMover;

    public ParticleSystemCleaner PoofFX;

    private SoundManager sManager;
    SoundClip GoodFXClip;
    SoundClip BadFXClip;
    SoundClip ClickFXClip;

    private void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        GoodFXClip = sManager.addSound(GoodFX, "SFX");
        BadFXClip = sManager.addSound(BadFX, "SFX");
        ClickFXClip = sManager.addSound(ClickFX, "SFX");

        // Random.Range with integers excludes the maximum, so the player starts on lane 0 or lane
        // 1.
        Player.transform.position =new Vector3(Player.transform.position.x, StartPositions[Random.Range(0, 2)].position.y);

        Player.transform.gameObject.AddComponent<ColliderEventSystem>().TriggerEntered += triggerEnterOnPlayer;
        DoStart();
    }

    private void DoStart() {
        Player.GetComponent<BoxCollider2D>().enabled = true;
        spawner.StartSpawn();
        canClick = true;
    }

    private void triggerEnterOnPlayer(ColliderEventSystem eventTarget, Collider2D other) {
        canClick = false;
        isImune = true;
        if (lifeHud.decreaseLifes()<=0) {
            Debug.Log("END GAME BAD!");
            die(0); return;
        }
        sManager.Play(BadFXClip);
        Instantiate(PoofFX, Player.transform.position,Quaternion.identity);
        // The collider is turned off so the player cannot be hit again while blinking; DoStart
        // turns it back on.
        Player.GetComponent<BoxCollider2D>().enabled = false;
        spawner.StopSpawn();
        StartCoroutine(PlayerCrashAnimation());
    }

    private IEnumerator PlayerCrashAnimation() {
        // Twelve off/on cycles of 0.1 seconds each make the blink last 2.4 seconds, plus 0.1
        // seconds before control returns.
        for (int i = 0; i < 12; ++i) {
            Player.SetActive(false);
            yield return new WaitForSeconds(0.1f);
            Player.SetActive(true);
            yield return new WaitForSeconds(0.1f);
        }

        Player.SetActive(true);
        yield return new WaitForSeconds(0.1f);
        isImune = false;

        DoStart();

        yield break;
    }

    private void Update()
    {
        if (Input.GetMouseButtonDown(0) && canClick && !isImune)
        {
            sManager.Play(ClickFXClip);
            canClick = false;
            Vector3 newPos= new Vector3();
            // An exact comparison works here because clicks are blocked until the move tween ends,
            // and it leaves the player exactly on a lane height.
            if (Player.transform.position.y == StartPositions[0].position.y)
            {
                newPos = new Vector3(Player.transform.position.x, StartPositions[1].position.y);

            }
            else {
                newPos = new Vector3(Player.transform.position.x, StartPositions[0].position.y);
            }
            Player.transform.DOMove(newPos, moveSpeed).SetEase(Ease.Linear).OnComplete(Interactable);
        }
        if (!stopGame)
        {
            leftTimer -= Time.deltaTime;
        }
        if (leftTimer<=0 && !stopGame)
        {
            canClick = false;
            stopGame = true;
            // Killing all tweens stops a move in progress without running its Interactable
            // callback, so clicks cannot re-enable after the game stops.
            DOTween.KillAll();
            spawner.canSpawn = false;
            DoStop();
        }
    }

    private void DoStop() {
        spawner.StopSpawn();
        canClick = false;
        Player.GetComponent<BoxCollider2D>().enabled = false;
        // Stops a blink that may be in progress, and the next line makes sure the player is left
        // visible.
        StopAllCoroutines();
        Player.SetActive(true);
        Debug.Log("Center");
        Player.transform.DOMoveY(0, 0.5f).SetEase(Ease.Linear).OnComplete(MoveToCenter);
    }

    private void MoveToCenter() {
        sManager.Play(GoodFXClip);
        Player.transform.DOMoveX(14, 2f).SetEase(Ease.Linear).OnComplete(EndGame);
    }

    private void EndGame() {
        bgMover.canMove = false;
        Debug.Log("END GAME GOOD!");
        die(1); return;
    }

    private void Interactable()
    {
        // A move that ends during a blink leaves clicks off; the crash coroutine restores them
        // through DoStart.
        if(!isImune)
        canClick = true;
    }
}
