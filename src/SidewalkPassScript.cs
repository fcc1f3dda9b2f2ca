/*
 * Runs a listening game over rows of stones: each row shows the face named by a voice clip among
 * neighbouring faces, and clicking that stone advances the game. SetLevelRowNumber fills the next
 * row of the current level, plays the voice for the correct stone and unlocks clicks after 0.3
 * seconds. A correct click hides the row, moves the paw onto the stone and spawns stars, and when
 * the stars finish, ParticleDone continues the game. A wrong click costs a life and disables that
 * stone; running out of lives ends with die(0), and passing the last level ends with die(1).
 */
using System;
using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using EduUtils.Common;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Sound;
using EduUtils.Visual;
using UnityEngine;
using EduUtils.Interface;

public class SidewalkPassScript : MainGameScript
{

    public bool canClick = true;
    public AudioClip[] VoicesFX;
    public AudioClip GoodFX;
    public AudioClip BadFX;
    public LifeHUD lifeHUD;
    public GameObject[] Levels;
    public ObjectSequence[] SideObjects;
    public GameObject RelistenButton;
    public Transform Level;
    public ParticleSystemCleaner StarsFX;
    public GameObject Paw;

    private DalaNumberManager[] SidewalkStones;
    private int currentLevel = 0;
    private int currentRow = -1;
    private Randomizer sideObjectRandom;
    private Randomizer correctRandom;

    private int goodStone;
    public int currentStoneNumber;


    private SoundManager sManager;

    private SoundClip[] VoicesFXClips;
    private SoundClip goodFXClip, badFXClip;
    // Use this for initialization
    void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        VoicesFXClips = sManager.addSounds(VoicesFX, "VOICE").ToArray();
        goodFXClip = sManager.addSound(GoodFX, "SFX");
        badFXClip = sManager.addSound(BadFX, "SFX");

        correctRandom = new Randomizer(1, 8, false);
        sideObjectRandom = new Randomizer(SideObjects[0].children, true);
        foreach (var obj in SideObjects)
        {
            obj.setCurrentChildIndex(sideObjectRandom.getRandom());
        }
        RelistenButton.AddComponent<MouseEventSystem>().MouseEvent += MakeSoundEvent;
        SetLevelRowNumber();
    }

    void MakeSoundEvent(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.CLICK)
        {
            if (canClick)
            {
                MakeSound();
            }
        }
    }

    void SetLevelRowNumber()
    {
        // The number of children under Level bounds the levels, and going past it means the game
        // is won.
        if (currentLevel >= Level.transform.childCount)
        {
            Debug.Log("END GAME GOOD!!!");
            die(1);
            return;
        }
        Randomizer errorRandomizer = new Randomizer(0, 9, false);

        // currentRow starts at -1, so the first call fills row 0.
        currentRow++;
        SidewalkStones = Levels[currentLevel].GetComponentsInChildren<DalaNumberManager>();

        List<int> stoneIndexes = new List<int>();

        currentStoneNumber++;

        // On the first two levels the correct face follows the row: row 2 asks for face 2 on level
        // 0 and face 7 on level 1. Later levels draw it from correctRandom.
        int stoneControl = currentLevel < 2 ? currentRow + 5 * currentLevel : correctRandom.getRandom();
        // The two distractors are the correct face's neighbours, shifted inward at the ends: 4
        // gives {4, 3, 5}, 0 gives {0, 2, 1} and 9 gives {9, 8, 7}.
        int[] stoneControlArray = new int[] { stoneControl, stoneControl > 0 ? stoneControl - 1 : stoneControl + 2, stoneControl < 9 ? stoneControl + 1 : stoneControl - 2 };
        
        stoneIndexes.AddRange(stoneControlArray);

        // Rows whose parity matches the level's parity get a fourth face from errorRandomizer,
        // with the three used faces blocked; for example, row 0 of level 0 gets four. The loop
        // below needs no more stones than faces in the list.
        if (currentRow % 2 == currentLevel % 2)
        {
            foreach (var index in stoneControlArray)
            {
                errorRandomizer.randomRule.addBlock(index);
            }
            stoneIndexes.Add(errorRandomizer.getRandom());
        }
        ArrayUtils.randomizeList(ref stoneIndexes);
        // stoneIndexes was shuffled, so goodStone is found by value rather than by position.
        for (int i = 0; i < SidewalkStones[currentRow].Stones.Length; i++)
        {
            ObjectSequence stone = SidewalkStones[currentRow].Stones[i];
            stone.setCurrentChildIndex(stoneIndexes[i]);
            stone.CurrentChild.transform.DOScale(1f, .35f).SetEase(Ease.OutBack);

            // A handler is added on every fill, and a correct click removes it from every stone in
            // the row.
            SidewalkStones[currentRow].Stones[i].gameObject.AddComponent<SequenceMouseEvent>().MouseEvent +=
                StoneMouseClickEvent;
            if (stoneIndexes[i] == stoneControl) goodStone = i;
        }
        MakeSound();
        StartCoroutine(SetInteractable());
    }

    IEnumerator SetInteractable()
    {
        yield return new WaitForSeconds(.3f);
        canClick = true;
    }

    void MakeSound()
    {
        Debug.Log("Asking for: " + SidewalkStones[currentRow].Stones[goodStone].CurrentChild.name);
        // The correct stone's child index selects the voice clip, so VoicesFX must follow the same
        // order as the stone faces.
        int index = (int)SidewalkStones[currentRow].Stones[goodStone].CurrentChildIndex;
        if (!sManager.IsPlaying(VoicesFXClips[index])) sManager.Play(VoicesFXClips[index]);
    }

    //MOUSE EVENTS
    void StoneMouseClickEvent(ObjectSequence target, MouseEventType type)
    {
        if (type == MouseEventType.CLICK && canClick)
        {
            if (Array.IndexOf(SidewalkStones[currentRow].Stones, target) == goodStone)
            {
                Debug.Log("Good!");
                for (int i = 0; i < SidewalkStones[currentRow].Stones.Length; i++)
                {
                    Destroy(
                        SidewalkStones[currentRow].Stones[i].gameObject.GetComponent<SequenceMouseEvent>());
                }
                sManager.Play(goodFXClip);
                // Clicks stay off until SetInteractable runs for the next row.
                canClick = false;
                for (int i = 0; i < SidewalkStones[currentRow].Stones.Length; i++)
                {
                    SidewalkStones[currentRow].Stones[i].CurrentChild.transform.localScale = Vector3.zero;
                    Destroy(SidewalkStones[currentRow].Stones[i].GetComponent<MouseEventSystem>());
                }
                Instantiate(StarsFX, target.transform.position, transform.rotation).ParticleSystemDone += ParticleDone;
                
                //PATINHA
                Paw.transform.position = target.transform.position;
                // Parenting the paw makes it follow the chosen stone's transform.
                Paw.transform.parent = target.transform;
            }
            else
            {
                // decreaseLifes returns the lives left, and reaching zero ends the game before the
                // stone is disabled.
                if (lifeHUD.decreaseLifes() <= 0)
                {
                    Debug.Log("END BAD!");
                    die(0);
                    return;
                }
                target.GetComponent<BoxCollider2D>().enabled = false;
                Debug.Log("Bad!");
                sManager.Play(badFXClip);
            }
        }
    }


    void ParticleDone(ParticleSystemEvent target)
    {
        // After a level's last row, the Level container slides to y = -11 for level 1 or y = -21.8
        // beyond that, and the next row fills only when the slide ends.
        if (currentRow >= SidewalkStones.Length - 1)
        {
            currentRow = -1;
            currentLevel++;

            float yPos = currentLevel == 1 ? -11f : -21.8f;
            Level.transform.DOMoveY(yPos, .5f, false).SetEase(Ease.Linear).OnComplete(SetLevelRowNumber);
        }
        else SetLevelRowNumber();
    }
}
