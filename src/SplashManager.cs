/*
 * Alternates two phases: a panel where the player clicks the splash named by a voice clip, and a
 * shooting phase where BulletSpawner fires that splash at characters from CharacterSpawner.
 * ShowPanel counts a question, stops shooting and spawning, and slides the panel in; putQ then
 * draws goodSplashIndex and plays its voice. A correct click dims the other splashes, and
 * HidePanel slides the panel out, turns shooting and spawning back on and asks for a character. A
 * wrong click costs a life. CharacterSpawner calls ShowPanel again after enough hits, and once
 * asked reaches toAsk the game ends with die(1).
 */
using DG.Tweening;
using EduUtils.Events;
using EduUtils.GameUtil;
using EduUtils.Sound;
using EduUtils.Visual;
using UnityEngine;
using EduUtils.Interface;

public class SplashManager : MainGameScript
{
    public bool canClick;
    public AudioClip[] VoicesFX;
    public AudioClip goodFX;
    public AudioClip badFX;
    public LifeHUD lifeHud;
    public Transform splashPanel;
    public Transform[] SplashArray;
    public Transform listenButton;
    [ReadOnly] public int goodSplashIndex;
    private Randomizer Q_Random;
    public BulletSpawner spawner;
    public CharacterSpawner character;

    private Vector3 initPosition;
    /// <summary>
    /// Starts at -1 because the ShowPanel call in Start raises it before the first question, so
    /// exactly toAsk questions are asked.
    /// </summary>
    [ReadOnly] public int asked = -1;
    public int toAsk;
    private bool hasMouseOver = true;

    [HideInInspector] public SoundManager sManager;

    [HideInInspector] public SoundClip[] VoicesFXClips;
    [HideInInspector] public SoundClip goodFXClip, badFXClip;

    // Use this for initialization
    void Start()
    {
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        VoicesFXClips = sManager.addSounds(VoicesFX, "VOICE").ToArray();
        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");
        listenButton.gameObject.AddComponent<MouseEventSystem>().MouseEvent += MakeSoundEvent;

        foreach (var trans in SplashArray)
        {
            trans.gameObject.AddComponent<MouseEventSystem>().MouseEvent += DoSplashSelect;
        }

        MouseEventProccessor.Instance.captureMouseMouveEvents = true;

        Q_Random = new Randomizer(SplashArray);
        initPosition = splashPanel.transform.position;

        ShowPanel();
    }

    public void ShowPanel()
    {
        asked++;
        if (asked >= toAsk)
        {
            StopSpawn();
            Invoke("DoEnd", .5f);
        }
        else
        {
            StopSpawn();
            // StopSpawn destroys the listed characters; the list and their looks are then cleared so
            // none are left referenced and every look is free again.
            character.CharactersOnScene.Clear();
            character.UsedIndexes.Clear();
            character.StopAllCoroutines();
            character.CanSpawn = false;
            RestoreInitConfiguration();

            // putQ runs only after the slide ends, so clicks stay off while the panel moves.
            splashPanel.transform.DOMoveX(0f, 1f).SetEase(Ease.OutBack).OnComplete(putQ);
        }
    }

    private void StopSpawn()
    {
        foreach (var characterAI in character.CharactersOnScene)
        {
            Destroy(characterAI.gameObject);
        }

        spawner.canShoot = false;
        character.StopAllCoroutines();
        character.CanSpawn = false;
        canClick = false;
    }

    private void DoEnd()
    {
        Debug.Log("END GAME GOOD!");
        die(1);
    }



    void putQ()
    {
        // The splash index also picks the voice clip and the child shown by bullets and splashes,
        // so SplashArray, VoicesFX and those sequences must share one order.
        goodSplashIndex = Q_Random.getRandom();
        canClick = true;
        MakeSound();
    }

    void RestoreInitConfiguration()
    {
        splashPanel.transform.position = initPosition;
        for (int i = 0; i < SplashArray.Length; i++)
        {
            SplashArray[i].GetComponent<PolygonCollider2D>().enabled = true;
            // Setting the color to opaque white undoes the dimming left by earlier clicks.
            SplashArray[i].GetComponent<SpriteRenderer>().color = Vector4.one;
            SplashArray[i].transform.GetChild(0).gameObject.SetActive(false);
        }

        hasMouseOver = true;
        spawner.canShoot = false;
        spawner.target.gameObject.SetActive(false);
        spawner.GetComponent<LookAtMouse>().enabled = false;
    }

    public void MakeSound()
    {
        Debug.Log("Asking for " + SplashArray[goodSplashIndex].name);
        if (!sManager.IsPlaying(VoicesFXClips[goodSplashIndex]))
            sManager.Play(VoicesFXClips[goodSplashIndex]);
    }

    void DoSplashSelect(GameObject target, MouseEventType type)
    {
        // hasMouseOver is cleared after a correct answer, which freezes the highlights until
        // RestoreInitConfiguration sets it again.
        if (type == MouseEventType.ENTER && hasMouseOver)
        {
            target.transform.GetChild(0).gameObject.SetActive(true);
        }

        if (type == MouseEventType.EXIT && hasMouseOver)
        {
            target.transform.GetChild(0).gameObject.SetActive(false);
        }

        if (type == MouseEventType.CLICK)
        {
            if (canClick)
            {
                int clickedIndex = System.Array.IndexOf(SplashArray, target.transform);
                if (clickedIndex == goodSplashIndex)
                {
                    canClick = false;
                    hasMouseOver = false;
                    Debug.Log("Good!");
                    sManager.Play(goodFXClip);
                    for (int i = 0; i < SplashArray.Length; i++)
                    {
                        if (i != clickedIndex)
                            SplashArray[i].GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, .6f);
                    }

                    Invoke("HidePanel", .3f);
                }
                else
                {
                    // decreaseLifes returns the lives left, and reaching zero ends the game at
                    // once.
                    if (lifeHud.decreaseLifes() <= 0)
                    {
                        Debug.Log("END BAD!");
                        die(0);
                        return;
                    }

                    target.GetComponent<SpriteRenderer>().color = new Color(1, 1, 1, .6f);
                    // The wrong splash stays dimmed and cannot be clicked again for the rest of
                    // this question.
                    target.GetComponent<PolygonCollider2D>().enabled = false;
                    Debug.Log("Bad!");
                    sManager.Play(badFXClip);
                }
            }
        }
    }

    private void HidePanel()
    {
        // The panel moves out to x = 16, and only when it arrives are shooting, spawning, the
        // target and LookAtMouse enabled and the first character requested.
        splashPanel.transform.DOMoveX(16f, 1f).SetEase(Ease.InOutBack).OnComplete(
            () =>
            {
                spawner.canShoot = true;
                character.CanSpawn = true;
                spawner.target.gameObject.SetActive(true);
                spawner.GetComponent<LookAtMouse>().enabled = true;
                character.NextCharacter();
            });
    }

    void MakeSoundEvent(GameObject target, MouseEventType type)
    {
        if (type == MouseEventType.CLICK)
        {
            MakeSound();
        }
    }
}
