/*
 * Runs a shopping round game: each round shows a level, dresses every clothing slot, voices the
 * garment to find, and waits for one click. The click is scored at once. A character then walks a
 * path toward the asked slot, a star or poof effect plays, and the effect's done event fades the
 * screen and calls PutQ for the next round. canClick gates input between PutQ and the click. Asked
 * reaching toAsk ends the game with success, and running out of lives ends it with failure.
 */
using DG.Tweening;
using UnityEngine;
using EduUtils.GameUtil;
using EduUtils.Events;
using EduUtils.Interface;
using EduUtils.Visual;
using EduUtils.Sound;

public class StoreMainScript : MainGameScript
{
    /// <summary>
    /// Set true at the end of PutQ and false on the first slot click, so only one answer is taken
    /// per round and the listen button stays silent in between.
    /// </summary>
    public bool canClick = true;

    public AudioClip[] VoicesFX;
    public AudioClip goodFX;
    public AudioClip badFX;

    public LifeHUD lifeHud;

    public ObjectSequence LevelSequence;
    public ObjectSequence[] Clothes;
    public SpriteRenderer FadeScreen;
    public ParticleSystemCleaner starsFX;
    public ParticleSystemCleaner poofFX;
    public Transform listenButton;
    //Min range time
    public float dist;

    [ReadOnly]
    public int Asked = 0;
    /// <summary>
    /// Number of rounds; PutQ ends the game as soon as Asked reaches it, so a value of zero ends it
    /// on the first PutQ call from Start.
    /// </summary>
    public int toAsk;
    /// <summary>
    /// Draws garment indices from the first slot's children, and those indices are applied to every
    /// slot, so all slots must list their garments in the same order.
    /// </summary>
    private Randomizer CoatRandom;
    private TweenPathManager CharacterTween;
    private TimeCalculator tCalc;
    private int levelIndex;
    private Transform currentCharacter;
    private int askedCoatIndex;
    /// <summary>
    /// Counts correct answers; it is only incremented in this class.
    /// </summary>
    private int goodAnswerIndex;
    //Sounds
    private SoundManager sManager;
    private SoundClip[] VoicesFXClips;
    private SoundClip goodFXClip;
    private SoundClip badFXClip;

    private void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        VoicesFXClips = sManager.addSounds(VoicesFX, "VOICE").ToArray();

        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");
        
        //Mouse Event-ul
        foreach (ObjectSequence coat in Clothes)
        {
            coat.gameObject.AddComponent<SequenceMouseEvent>().MouseEvent += DoCoatClickEvent;
        }
        //Add the mouse event on sound
        listenButton.gameObject.AddComponent<MouseEventSystem>().MouseEvent += MakeSound;
        // Built once so its state carries across rounds; PutQ also adds each round's look-alike
        // index to it.
        CoatRandom = new Randomizer(Clothes[0].children, true);
        tCalc = new TimeCalculator(dist);

        // The screen starts opaque, and PutQ fades it out only after the round is laid out.
        FadeScreen.gameObject.SetActive(true);
        PutQ();
    }

    private void MakeSound(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.MOUSE_DOWN)
        {
            if (canClick)
            {
                DoSound();
            }
        }
    }

    private void PutQ()
    {
        // Checked first, so the fade after the last round still calls PutQ, which then ends the
        // game with success instead of laying out another round.
        if (Asked >= toAsk)
        {
            Debug.Log("END GAME GOOD!");
            die(MainManager.GAME_RESULT.SUCCESS);
            
            return;
        }
        // OtherCoat and SlotRandom are rebuilt every round, while CoatRandom persists.
        Randomizer OtherCoat = new Randomizer(Clothes[0].children, false);
        Randomizer SlotRandom = new Randomizer(Clothes, false);
        //Set the level index
        LevelSequence.setCurrentChildIndex(levelIndex);
        // Index of the slot holding the asked garment; a second slot drawn from SlotRandom
        // below receives the paired one.
        askedCoatIndex = SlotRandom.getRandom(false);
        // The asked slot shows a garment drawn from CoatRandom, and that draw is read back with
        // getLastBlock on the next two lines.
        Clothes[askedCoatIndex].setCurrentChildIndex(CoatRandom.getRandom(false));
        OtherCoat.randomRule.addBlock(CoatRandom.randomRule.getLastBlock());
        int lookAlikeIndex = CoatRandom.randomRule.getLastBlock();
        // Garments are paired by index parity, each even index with the following odd one: a drawn
        // 4 gives 5 and a drawn 7 gives 6. The partner goes into a second slot as a near-miss
        // choice.
        lookAlikeIndex = (lookAlikeIndex % 2 == 0) ? lookAlikeIndex + 1 : lookAlikeIndex - 1;
        Clothes[SlotRandom.getRandom(false)].setCurrentChildIndex(lookAlikeIndex);
        // The look-alike is added to both rules, next to the asked garment already added to
        // OtherCoat.
        CoatRandom.randomRule.addBlock(lookAlikeIndex);
        OtherCoat.randomRule.addBlock(lookAlikeIndex);
        //Set other clothes to random
        for (int i = 0; i < Clothes.Length; i++)
        {
            Clothes[i].gameObject.SetActive(true);
            // Skips the asked slot and the distractor slot, which relies on SlotRandom having
            // handed out two different indices.
            if (i != askedCoatIndex && i != SlotRandom.randomRule.getLastBlock())
            {
                // Remaining slots are filled from OtherCoat, whose rule has had the asked garment
                // and its look-alike added.
                Clothes[i].setCurrentChildIndex(OtherCoat.getRandom(false));
            }
        }
        
        DoSound();
        canClick = true;
        FadeScreen.DOFade(0, 0.3f);
    }

    private void DoSound()
    {
        //Create the question sound
        int index = (int)Clothes[askedCoatIndex].CurrentChildIndex;
        //Make the sound only if another are not playing
        if(!sManager.IsPlaying(VoicesFXClips[index])){
            sManager.Play(VoicesFXClips[index]);
        }
        Debug.Log("Ask for " + Clothes[askedCoatIndex].CurrentChild.name);
    }

    private void DoCoatClickEvent(ObjectSequence target, MouseEventType type)
    {
        if (type == MouseEventType.MOUSE_DOWN)
        {
            if (canClick)
            {
                // The slot index is compared with askedCoatIndex, not the garment shown in it.
                int index = System.Array.IndexOf(Clothes, target);
                canClick = false;//Disable the clicks
                bool correct = (index == askedCoatIndex);
                GetPathWaypoints(correct, index);
            }
        }
    }

    private void GetPathWaypoints(bool correct, int index)
    {
        CharacterTween = LevelSequence.CurrentChild.GetComponent<TweenPathManager>();
        // Characters[1] walks for a right answer and Characters[0] for a wrong one; the other
        // character is hidden below.
        int characterIndex = correct ? 1 : 0;
        currentCharacter = CharacterTween.Characters[characterIndex];
        // The path always leads to the asked slot's point, whichever slot was clicked, and is
        // sampled from that DOTweenPath's tween.
        Vector3[] waypoints = CharacterTween.Points[askedCoatIndex]
            .GetComponent<DOTweenPath>().GetTween().PathGetDrawPoints(10);
        currentCharacter.transform.GetChild(0).GetComponent<Animator>().enabled = true;
        if (correct)
        {
            CharacterTween.Characters[0].gameObject.SetActive(false);
        }
        else
        {
            CharacterTween.Characters[1].gameObject.SetActive(false);
        }
        //reset the first point to the start, for correct animation
        waypoints[0] = currentCharacter.position;
        // The duration is summed from TimeCalculator's time for each pair of consecutive
        // waypoints; for example, three points give two segment times added together.
        float length = 0f;
        //Calculate the total length to play the animation
        for (int i = 0; i < waypoints.Length - 1; i++)
        {
            length += tCalc.calcTime(waypoints[i], waypoints[i + 1]);
        }
        // Scoring and its sound happen at click time, before the walk starts, and losing the last
        // life ends the game here.
        DoCheck(correct, index);
        currentCharacter.DOPath(waypoints, length, PathType.CatmullRom, PathMode.TopDown2D, waypoints.Length)
            .SetLookAt(0.01f, Vector3.forward, Vector3.up).SetEase(Ease.Linear).
            OnComplete(() => MakeParticleEffectClenear(correct));

    }

    private void DoCheck(bool correct, int index)
    {
        if (!correct)
        {
            // Only the wrongly clicked slot is hidden here; the asked slot is hidden when the walk
            // ends.
            Clothes[index].gameObject.SetActive(false);
            //The player has no more lifes
            if (lifeHud.decreaseLifes() <= 0)
            {
                DOTween.KillAll();
                //Finished the game
                Debug.Log("END GAME BAD!");
                die(MainManager.GAME_RESULT.FAIL);
            }
            else
            {
                sManager.Play(badFXClip);
                Debug.Log("BAD!");
            }

        }
        else
        {
            goodAnswerIndex += 1;
            Debug.Log("GOOD!");
            sManager.Play(goodFXClip);
        }
    }

    private void MakeParticleEffectClenear(bool correct)
    {
        Clothes[askedCoatIndex].gameObject.SetActive(false);
        currentCharacter.transform.GetChild(0).GetComponent<Animator>().enabled = false;
        // The effect's done event chains into GetNextLevel, which is the only way the next round
        // starts.
        Instantiate(correct ? starsFX : poofFX, currentCharacter.position, Quaternion.identity).ParticleSystemDone += GetNextLevel;
    }

    private void GetNextLevel(ParticleSystemEvent target)
    {
        Debug.Log("Load next level!!!");
        // Asked and levelIndex rise together; the fade back to opaque then calls PutQ, which
        // either lays out the next round or ends the game.
        Asked += 1;
        levelIndex += 1;
        //Set the fade screen for new level
        FadeScreen.DOFade(1, 0.3f).SetDelay(0.2f).OnComplete(PutQ);

    }
}
