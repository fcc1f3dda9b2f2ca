/*
 * Runs a listen-and-find game. Each row puts the asked object on one randomly chosen window and
 * other objects on the rest, and a voice clip names it. PutQ builds the row and plays the voice,
 * and windowClickEvent compares the clicked window with the chosen one. DoRowTransform then clears
 * the row and calls PutQ again. A wrong window costs a life and is ignored afterwards. Running out
 * of lives ends with die(0), and finishing maxRows rows ends with die(1).
 */
using System.Collections.Generic;
using UnityEngine;
using EduUtils.GameUtil;
using EduUtils.Events;
using EduUtils.Visual;
using DG.Tweening;
using EduUtils.Sound;
using EduUtils.Interface;

public class WindowWordDetect : MainGameScript {

    #region public params
    public AudioClip goodFX;
    public AudioClip badFX;
    public AudioClip[] VoicesFX;

    public LifeHUD lifeHud;

    public Transform Elina; 

    public Transform Row;

    public Transform listenButton;


    [ReadOnly]
    public int currentRow=0;

    public int maxRows;

    
    public bool canClick=false;
    #endregion


    #region privates
    Randomizer goodObjRandom;//random object
    Randomizer goodWindowRandom;//random window

    WindowManager window;

    int askedIndex;//the index of the curent object that has to be clicked

    /// <summary>
    /// Windows already clicked wrongly in this row; further clicks on them cost nothing.
    /// </summary>
    List<int> BadTargets;


    SoundManager sManager;

    SoundClip goodFXClip;
    SoundClip badFXClip;
    SoundClip[] VoicesFXClips;

    #endregion


    void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        goodFXClip = sManager.addSound(goodFX, SoundTypes.SFX);
        badFXClip = sManager.addSound(badFX, SoundTypes.SFX);
        // VoicesFXClips is indexed by askedIndex, so it needs a clip for every value goodObjRandom
        // can return.
        VoicesFXClips = sManager.addSounds(VoicesFX, SoundTypes.VOICE).ToArray();
        goodObjRandom = new Randomizer(0, 5);
        listenButton.gameObject.AddComponent<MouseEventSystem>().MouseEvent += DoSound;
        PutQ();
    }

    void DoSound(GameObject target, MouseEventType type)//do mouse event
    {
        if (type == MouseEventType.LeftClickUp)
        {
            if (canClick)
            {
                MakeSound();
            }
        }

    }

    void PutQ()
    {
        // currentRow counts rows asked so far, so this runs after maxRows correct answers.
        if (currentRow >= maxRows)
        {

            Debug.Log("END GAME GOOD!");
            die(1);
            return;
        }

        currentRow++;
        BadTargets = new List<int>();
        // The counter is raised first, so the first question uses child 1 of Row.
        window = Row.transform.GetChild(currentRow).GetComponent<WindowManager>();
        Randomizer rowObjectRandom = new Randomizer(window.rowObjects[0].children);
        goodWindowRandom = new Randomizer(window.windowArr);

        askedIndex = goodObjRandom.getRandom();
        // Blocks the asked object in rowObjectRandom's rule before the other windows draw their
        // objects.
        rowObjectRandom.randomRule.addBlock(askedIndex);

        // The drawn value is not stored; the chosen window index is read back through
        // randomRule.getLastBlock() everywhere below.
        goodWindowRandom.getRandom();

        // Indexes windowArr with rowObjects' length here, and DoRowTransform does the reverse, so
        // both arrays must have the same length.
        for (int i = 0; i < window.rowObjects.Length; i++)
        {
            window.windowArr[i].gameObject.AddComponent<SequenceMouseEvent>().MouseEvent += windowClickEvent;
            if (i == goodWindowRandom.randomRule.getLastBlock())
                window.rowObjects[i].setCurrentChildIndex(askedIndex);
            else if (i != goodWindowRandom.randomRule.getLastBlock())
                window.rowObjects[i].setCurrentChildIndex(rowObjectRandom.getRandom());


        }
        canClick = true;

        MakeSound();
    }

    void MakeSound()
    {
        if (!sManager.IsPlaying(VoicesFXClips[askedIndex]))
        {
            sManager.Play(VoicesFXClips[askedIndex]);
        }
        Debug.Log("Asking for " + window.rowObjects[goodWindowRandom.randomRule.getLastBlock()].CurrentChild.name);
    }

    void windowClickEvent(ObjectSequence target, MouseEventType type)
    {
        if (type == MouseEventType.LeftClickUp)
        {
            if (canClick)
            {
                int FoundIndex = System.Array.IndexOf(window.windowArr, target);
                if (BadTargets.Contains(FoundIndex)) return;
                if (FoundIndex == goodWindowRandom.randomRule.getLastBlock())
                {
                    Debug.Log("Good!");
                    sManager.Play(goodFXClip);
                    canClick = false;
                    // Input stays off until Elina reaches the window and DoRowTransform builds the
                    // next row.
                    Elina.transform.DOMove(target.transform.position, 0.5f).SetEase(Ease.Linear).OnComplete(DoRowTransform);
                }
                else
                {
                    if (lifeHud.decreaseLifes()<=0)
                    {
                        canClick = false;
                        Debug.Log("END GAME BAD!!!");
                        // The losing click plays no bad sound and is not added to BadTargets.
                        die(0);
                        
                    }
                    else
                    {
                        sManager.Play(badFXClip);
                        BadTargets.Add(FoundIndex);

                        Debug.Log("Bad!");
                    }
                }
            }
        }

    }

    void DoRowTransform()
    {
        for (int i = 0; i < window.windowArr.Length; i++)
        {
            window.rowObjects[i].gameObject.SetActive(false);
            // Removing the click component stops the finished row's windows from answering; PutQ
            // adds new ones for the next row.
            Destroy(window.windowArr[i].GetComponent<SequenceMouseEvent>());
            if (i != goodWindowRandom.randomRule.getLastBlock())
            {
                // Wrong windows switch to child 1; the correct window keeps its current child.
                window.windowArr[i].setCurrentChildIndex(1);
            }
        }
        PutQ();
    }
}
