/*
 * Runs the four-level balloon game by playing each level in turn and voicing the current question.
 * Start loads the sound effects and subscribes to every level's LevelComplete and MakeSound
 * events, then shows level 0 under a black screen. A level calls MakeSound when it draws a
 * question, which plays the voice clip for the asked color and count. The same handler also serves
 * the on-screen sound button. LevelComplete hides the level, fades the screen to black, then
 * activates and starts the next level, or ends the game with die(1) after the fourth.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using EduUtils.Events;
using EduUtils.Sound;
using EduUtils.Interface;
using EduUtils.GameUtil;
public class PelicanFall : MainGameScript
{
    public AudioClip[] blueVoicesFX;
    public AudioClip[] greenVoicesFX;
    public AudioClip[] redVoicesFX;
    public AudioClip[] yellowVoicesFX;


    string[] colorNames = new string[4] {"blue","green","red","yellow" };


    public LifeHUD lifeHud;
    public AudioClip goodFX;
    public AudioClip badFX;
    public SpriteRenderer blackScreen;
    public PelicanFallLevel[] levels;

    int nrLevel;

    [HideInInspector]
    public SoundManager sManager;

    SoundClip[] currentClips;
    [HideInInspector]
    public SoundClip goodFXClip;
    [HideInInspector]
    public SoundClip badFXClip;

    public GameObject soundButton;

    public bool canListen = true;
    List<AudioClip[]> VoicesFXArrays;
    // Start is called before the first frame update
    void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");
        // The list order matches colorNames and the level's color indices 0 to 3, so
        // getQuestionColor selects the clip array directly.
        VoicesFXArrays = new List<AudioClip[]>() { blueVoicesFX, greenVoicesFX, redVoicesFX, yellowVoicesFX };
        foreach (PelicanFallLevel level in levels)
        {
            level.LevelComplete += NewLevel;
            level.MakeSound += SoundButtonClicked;
        }

        blackScreen.gameObject.SetActive(true);

        soundButton.AddComponent<MouseEventSystem>().MouseEvent += SoundButtonClicked;

        levels[nrLevel].gameObject.SetActive(true);
        levels[nrLevel].Init();
    }

    private void SoundButtonClicked(GameObject target, MouseEventType type)
    {
        // Before the level's first question is drawn its count is 0: there is nothing to say yet.
        if (type==MouseEventType.CLICK && levels[nrLevel].getQuestionNr > 0)
        {
            if (canListen)
            {
                // Clips are added only once per question; the level sets canListen back to true
                // before asking a new one, so repeated button clicks replay the loaded clips.
                currentClips = sManager.addSounds(VoicesFXArrays[levels[nrLevel].getQuestionColor], "VOICE").ToArray();
            }
            canListen = false;
            Debug.Log("level " + nrLevel +": "+levels[nrLevel].getQuestionNr + " nr of "+ colorNames[levels[nrLevel].getQuestionColor]);
            // Question counts start at 2, so count 2 plays clip 0, count 3 plays clip 1, and so
            // on; a clip that is still playing is not restarted.
            if (!sManager.IsPlaying(currentClips[levels[nrLevel].getQuestionNr-2]))
            {
                currentClips[levels[nrLevel].getQuestionNr-2].Play();
            }
        }
    }

    private void NewLevel()
    {
        levels[nrLevel].gameObject.SetActive(false);
        // Level index 3 is the last, so finishing it ends the game as a win instead of advancing.
        if (nrLevel==3)
        {
            Debug.Log("end game good");
            die(1);return;
        }
        sManager.StopAll();

        // The index is advanced only after the fade to black finishes; the next level's Init then
        // fades the screen back in.
        blackScreen.DOFade(1, 0.5f).OnComplete(()=> {
            nrLevel++;
            levels[nrLevel].gameObject.SetActive(true);
            levels[nrLevel].Init();
        });
    }
}
