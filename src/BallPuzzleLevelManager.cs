/*
 * Loads the level prefabs one at a time, moves to the next when a level raises LevelComplete, and
 * calls die(1) after the last. It also listens to tube clicks to play a click or error sound. When
 * a drop target cannot take the held ball, it pauses the level's input for the error clip's
 * length. A reset button rebuilds the current level from its prefab.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using EduUtils.Visual;
using DG.Tweening;
using EduUtils.Events;
using EduUtils.Sound;
using EduUtils.Interface;
using EduUtils.GameUtil;

public class BallPuzzleLevelManager : MainGameScript{

    public BallPuzzleLevel[] levels;

    public int currentLevelIndex=0;

    public GameObject resetButton;

    /// <summary>
    /// Guards the reset button; it is turned off once the last level is done.
    /// </summary>
    private bool canClick;
    
    private BallPuzzleLevel currentLevel;

    public AudioClip BadFX;
    public AudioClip ClickFX;

    SoundManager sManager;

    SoundClip BadFXClip;
    SoundClip ClickFXClip;

    void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        BadFXClip = sManager.addSound(BadFX, SoundTypes.SFX);
        ClickFXClip = sManager.addSound(ClickFX, SoundTypes.SFX);

        ShowLevel();
        resetButton.AddComponent<MouseEventSystem>().MouseEvent += doResetClick;
    }

    void doEprubetaSound(BallPuzzleEprubeta target, MouseEventType type)
    {
        if (type == MouseEventType.LeftClickUp)
        {
            if (currentLevel.canClick)
            {
                if (currentLevel.currentFlyingBall == null)
                {
                    sManager.Play(ClickFXClip);
                }
                else if (target.CanAddBall(currentLevel.currentFlyingBall))
                {
                    // No click sound while the target tube still holds a lastRemovedBall record.
                    if (!target.lastRemovedBall)
                        sManager.Play(ClickFXClip);
                }
                else
                {
                    sManager.Play(BadFXClip);
                    // Input resumes in WaitToClick after BadFXClip.Length seconds.
                    currentLevel.canClick = false;
                    StartCoroutine( WaitToClick());
                }
            }
        }

    }

    IEnumerator WaitToClick()
    {
        yield return new WaitForSeconds(BadFXClip.Length);
        currentLevel.canClick = true;
    }

    void doResetClick(GameObject target, MouseEventType type)
    {
        if(type == MouseEventType.LeftClickUp)
        {
            if (canClick)
            {
                ShowLevel();
            }
        }
    }

    void ShowLevel()
    {
        if(currentLevel!=null)
        {
            // DestroyImmediate removes the old level in the same frame, before its replacement is
            // created.
            DestroyImmediate(currentLevel.gameObject);
        }

        // LevelIsDone only calls this while currentLevelIndex is below levels.Length.
        currentLevel = Instantiate(levels[currentLevelIndex]);
        currentLevel.gameObject.SetActive(true);
        currentLevel.LevelComplete += LevelIsDone;
        if (currentLevel.CheckLevel())
        {
            foreach (BallPuzzleEprubeta eprobeta in currentLevel.Eprobete)
            {
                eprobeta.gameObject.GetOrAddComponent<EprobutaMouseEvent>().MouseEvent += doEprubetaSound;
            }
        }
        canClick = true;

    }

    void LevelIsDone()
    {
        currentLevelIndex++;
        if(currentLevelIndex< levels.Length)
        {
            ShowLevel();
        }
        else
        {
            Debug.Log("end game good!");
            die(1);
            canClick = false;
        }

    }
}
