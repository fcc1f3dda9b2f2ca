/*
 * Runs rounds where the player hears one or two animal voices, clicks the boxes holding those
 * animals, then drives a car carrying them to a finish wall. PutQ sets up each round and plays the
 * voices. Correct clicks load boxes through SetBoxPropierties, BoxGoesToCar and MakeDynamic, and
 * driving starts when none remain. Reaching the finish, or a box falling onto the road, leads
 * through Refresh and a particle callback to DoResset, which restores the scene and calls PutQ
 * again.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using EduUtils.Events;
using EduUtils.Visual;
using EduUtils.Interface;
using EduUtils.GameUtil;
using EduUtils.Sound;

public class BoxesMainController : MainGameScript
{
    public AudioClip[] VoicesFX;
    public AudioClip goodFX, badFX;
    public LifeHUD lifeHud;
    public ObjectSequence[] Boxes;
    public Transform stopWall, listenButton;
    public ObjectSequence ObstacleSequence;
    public SpriteRenderer render;
    public ParticleSystemCleaner starFX, poofFX;
    public CarMovement carMain;
    public Transform[] CarBoxesPositions;
    public int ToAsk = 5, levelIndex = 0;
    bool isFell = false;
    public bool canClick = true;
    public Transform Car;
    /// <summary>
    /// Animal indexes asked this round; kept after a fall so PutQ asks the same animals again,
    /// cleared only when the car reaches the finish.
    /// </summary>
    List<int> AnimalIndexes = new List<int>();
    /// <summary>
    /// This round's correct box transforms, one or two; Refresh and DoResset fade and restore
    /// exactly these.
    /// </summary>
    Transform[] selectedBox;
    Transform currentBox;
    Randomizer boxesRandom, animalRandom;
    int askedAnimalIndex, correctBoxIndex;
    /// <summary>
    /// Wrong boxes already clicked this round, so each costs at most one life.
    /// </summary>
    List<ObjectSequence> BadClicks;
    /// <summary>
    /// Boxes indexes still to be loaded; clicks remove them, so DoSound replays only what remains
    /// and MakeDynamic enables driving once it is empty.
    /// </summary>
    List<int> CorrectBoxes;
    ObjectSequence[] BoxesSequence;
    int targetIndex, boxPositionIndex = 0;
    Vector3[] BoxesInitPositions, AnimalsInitPositions;
    Vector3 carInitPosition;
    SoundManager sManager;
    SoundClip[] VoicesFXClips;
    SoundClip goodFXClip, badFXClip;

    void Start()
    {
        // The manager is reset before adding clips, so VoicesFXClips follows VoicesFX order and is
        // indexed by an animal's child index.
        SoundManager.reset();
        sManager = SoundManager.getInstance();
        VoicesFXClips = sManager.addSounds(VoicesFX, "VOICE").ToArray();
        goodFXClip = sManager.addSound(goodFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");

        // Animals come from the first box's inner sequence only, so every box is expected to hold
        // its animals in the same child order.
        animalRandom = new Randomizer(Boxes[0].CurrentChild.GetComponentInChildren<ObjectSequence>().children, true);
        listenButton.gameObject.AddComponent<MouseEventSystem>().MouseEvent += DoListenEventClick;

        foreach (var target in Boxes)
            target.gameObject.GetOrAddComponent<SequenceMouseEvent>().MouseEvent += BoxEventTarget;

        Car.gameObject.GetOrAddComponent<ColliderEventSystem>().ColliderEntered += FinishEvent;

        BoxesInitPositions = new Vector3[Boxes.Length];
        carInitPosition = Car.transform.position;

        for (int i = 0; i < Boxes.Length; i++)
            BoxesInitPositions[i] = Boxes[i].transform.position;

        render.gameObject.SetActive(true);
        PutQ();
    }

    void DoListenEventClick(GameObject target, MouseEventType type)
    {
        if(type == MouseEventType.DOWN && canClick)
            StartCoroutine(DoSound());
    }

    void FinishEvent(ColliderEventSystem eventTarget, Collider2D other)
    {
        if (other.tag.Contains("finishWall"))
        {
            goodFXClip.Play();
            // Clearing here makes the next PutQ draw new animals; only a fall keeps them.
            AnimalIndexes.Clear();
            Refresh();
            Instantiate(starFX, Car.position, Quaternion.identity).ParticleSystemDone += DoResset;
        }
    }

    /// <summary>
    /// Destroying the box listener stops later road contacts from counting as a fall; the car stays
    /// static until PutQ makes it dynamic.
    /// </summary>
    void Refresh()
    {
        foreach (Transform target in selectedBox)
        {
            Destroy(target.gameObject.GetComponent<ColliderEventSystem>());
            foreach(SpriteRenderer render in target.GetComponentsInChildren<SpriteRenderer>())
                render.DOFade(0, 0.5f);
        }

        carMain.canDrive = false;
        carMain.CarBody.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Static;
    }

    void DoResset(ParticleSystemEvent target)
    {
        // After a fall isFell is still true, so the round repeats. With ToAsk 5 the game ends
        // after five successful rounds.
        if(!isFell)
            levelIndex++;

        if (levelIndex >= ToAsk)
        {
            Debug.Log("END GAME GOOD!");
            die(1);
        }
        else
        {
            stopWall.gameObject.SetActive(true);
            listenButton.gameObject.SetActive(true);

            render.DOFade(1, 0.3f).OnComplete(() =>
            {
                boxPositionIndex = 0;
                for (int i = 0; i < Boxes.Length; i++)
                {
                    Boxes[i].transform.position = BoxesInitPositions[i];
                    // Restores the positions PutQ recorded; this must precede the next PutQ, or an
                    // animal still lowered by the 0.7 drop would be saved as its rest position.
                    BoxesSequence[i].CurrentChild.transform.localPosition = AnimalsInitPositions[i];
                    Rigidbody2D boxRb = Boxes[i].GetComponent<Rigidbody2D>();
                    Boxes[i].GetComponent<BoxCollider2D>().enabled = true;
                    boxRb.freezeRotation = true;
                    boxRb.gravityScale = 0;
                    boxRb.bodyType = RigidbodyType2D.Kinematic;
                    boxRb.velocity = Vector2.zero;
                    BoxesSequence[i].CurrentChild.transform.localScale = Vector3.one;
                    foreach (var boxCollider in Boxes[i].GetComponents<BoxCollider2D>())
                        boxCollider.enabled = true;
                
                }
                // Undoes Refresh's fade and any tilt or 0.85 scale the boxes got on the car.
                foreach (Transform target in selectedBox)
                {
                    foreach (SpriteRenderer render in target.GetComponentsInChildren<SpriteRenderer>())
                        render.color = Color.white;

                    target.transform.rotation = Quaternion.identity;
                    target.transform.localScale = Vector3.one;
                }

                Car.transform.rotation = Quaternion.identity;
                Car.transform.position = carInitPosition;
                carMain.speed = 500;
                
                PutQ();
            });
        }
    }

    /// <summary>
    /// Each box gets a random child, correct boxes get the asked animals, the rest get distractors,
    /// and animal positions are saved for DoResset.
    /// </summary>
    void PutQ()
    {
        render.DOFade(0, 0.3f);

        ObstacleSequence.setCurrentChildIndex(levelIndex);

        boxesRandom = new Randomizer(Boxes, true);
        BadClicks = new List<ObjectSequence>();
        CorrectBoxes = new List<int>();
        BoxesSequence = new ObjectSequence[Boxes.Length];

        for (int i = 0; i < Boxes.Length; i++)
        {
            Boxes[i].setCurrentChildIndex(boxesRandom.getRandom(false));
            BoxesSequence[i] = Boxes[i].CurrentChild.GetComponentInChildren<ObjectSequence>();
        }

        carMain.CarBody.gameObject.GetComponent<Rigidbody2D>().bodyType = RigidbodyType2D.Dynamic;

        // The last two levels ask for two boxes: with ToAsk 5, levels 3 and 4 use two, levels 0 to
        // 2 use one.
        if (levelIndex >= ToAsk - 2)
            selectedBox = new Transform[2];
        else
            selectedBox = new Transform[1];

        Randomizer distractorRandom = new Randomizer(0, 10, false);

        for (int i = 0; i < selectedBox.Length; i++)
        {
            correctBoxIndex = boxesRandom.getRandom(false);

            // After a fall the stored animals are reused in order, though the boxes holding them
            // are drawn anew.
            if (!isFell)
            {
                BoxesSequence[correctBoxIndex].setCurrentChildIndex(animalRandom.getRandom(false));
                AnimalIndexes.Add(animalRandom.randomRule.getLastBlock());
                // Each asked animal is passed to distractorRandom's rule through addBlock before
                // any distractor is drawn below.
                distractorRandom.randomRule.addBlock(animalRandom.randomRule.getLastBlock());
            }
            else
            {
                BoxesSequence[correctBoxIndex].setCurrentChildIndex(AnimalIndexes[i]);
                distractorRandom.randomRule.addBlock(AnimalIndexes[i]);
            }

            CorrectBoxes.Add(correctBoxIndex);
            selectedBox[i] = Boxes[correctBoxIndex].transform;
        }

        for (int i = 0; i < Boxes.Length; i++)
        {
            if(!CorrectBoxes.Contains(i))
                BoxesSequence[i].setCurrentChildIndex(distractorRandom.getRandom(false));
        }

        AnimalsInitPositions = new Vector3[BoxesSequence.Length];

        for (int i = 0; i < BoxesSequence.Length; i++)
            AnimalsInitPositions[i] = BoxesSequence[i].CurrentChild.transform.localPosition;

        isFell = false;

        MakeSound();
    }

    void MakeSound()
    {
        if (levelIndex >= ToAsk - 2)
        {
            for (int i = 0; i < CorrectBoxes.Count; i++)
                Debug.Log("Asking for: " + (BoxesSequence[CorrectBoxes[i]].CurrentChild).name);
        }
        else
        {
            Debug.Log("Asking for: " + (BoxesSequence[CorrectBoxes[0]].CurrentChild).name);
        }
        StartCoroutine(DoSound());
    }

    /// <summary>
    /// Plays each remaining asked voice in turn, waiting its clip length, and blocks clicks until
    /// 0.1 s after the last.
    /// </summary>
    IEnumerator DoSound()
    {
        canClick = false;
        for (int j = 0; j < CorrectBoxes.Count; j++)
        {
            int AnimalIndex = (int)BoxesSequence[CorrectBoxes[j]].CurrentChildIndex;
            float SoundTime = VoicesFXClips[AnimalIndex].Length;
            sManager.Play(VoicesFXClips[AnimalIndex]);
            yield return new WaitForSeconds(SoundTime);
        }
        yield return new WaitForSeconds(0.1f);
        canClick = true;
    }

    void NextSound(AudibleSound sound)
    {
        if (levelIndex >= ToAsk - 2 && CorrectBoxes.Count > 1)
        {
            int AnimalIndex = (int)BoxesSequence[CorrectBoxes[1]].CurrentChildIndex;

            if(!sManager.IsPlaying(VoicesFXClips[AnimalIndex]))
                sManager.Play(VoicesFXClips[AnimalIndex]);
        }
    }

    void BoxEventTarget(ObjectSequence target, MouseEventType type)
    {
        if(type == MouseEventType.DOWN && canClick)
        {
            targetIndex = System.Array.IndexOf(Boxes, target);

            if (BadClicks.Contains(target))
                return;

            if (CorrectBoxes.Contains(targetIndex))
            {
                // Removing the index at once means a second click on this box is no longer correct
                // and goes to the check below.
                CorrectBoxes.Remove(targetIndex);
                SetBoxPropierties(target);
            }
            // A box already loaded this round is still one of the selected boxes: no life for it.
            else if (System.Array.IndexOf(selectedBox, target.transform) < 0)
                TakeLife(target);
        }
    }

    /// <summary>
    /// Blocks clicks, adds a listener so a later road contact counts as a fall, and drops the
    /// animal 0.7 units in 0.5 s before BoxGoesToCar.
    /// </summary>
    void SetBoxPropierties(ObjectSequence target)
    {
        sManager.Play(goodFXClip);
        Debug.Log("Good!");
        canClick = false;
        currentBox = target.transform;
        currentBox.gameObject.AddComponent<ColliderEventSystem>().ColliderEntered += DestroyIfFell;

        BoxesSequence[targetIndex].CurrentChild.transform.DOLocalMoveY(-0.7f, 0.5f).OnComplete(BoxGoesToCar);
    }

    void TakeLife(ObjectSequence target)
    {
        // Zero or fewer lives left ends the game with die(0).
        if (lifeHud.decreaseLifes() <= 0)
        {
            Debug.Log("END BAD!");
            die(0);
        }
        else 
        {
            sManager.Play(badFXClip);
            BadClicks.Add(target);
            Debug.Log("Bad!");
        }
    }

    void DestroyIfFell(ColliderEventSystem eventTarget, Collider2D other)
    {
        // Setting canClick true right away makes further contacts fail this check, so one fall
        // costs one life.
        if(other.tag == "upRoad" && !canClick)
        {
            canClick = true;
            isFell = true;

            if (lifeHud.decreaseLifes() <= 0)
            {
                Debug.Log("END BAD!");
                die(0);
            }
            else
            {
                sManager.Play(badFXClip);
                Refresh();
                Instantiate(poofFX, eventTarget.transform.position, Quaternion.identity).ParticleSystemDone += DoResset;
            }
        }
    }

    void BoxGoesToCar()
    {
        BoxesSequence[targetIndex].CurrentChild.transform.localScale = Vector3.zero;
        currentBox.GetComponent<DOTweenPath>().DORestart();
    }

    public void MakeDynamic()
    {
        BoxCollider2D boxCol = currentBox.GetComponent<BoxCollider2D>();
        boxCol.enabled = true;
        Rigidbody2D boxRb = currentBox.GetComponent<Rigidbody2D>();
        boxRb.bodyType = RigidbodyType2D.Dynamic;
        boxRb.gravityScale = 1;
        boxRb.freezeRotation = false;

        stopWall.gameObject.SetActive(false);
        
        // In two-box rounds the first loaded box goes over CarBoxesPositions[0], the second over
        // [1], keeping its height; clicks reopen for the other box.
        if(levelIndex >= ToAsk - 2 && CorrectBoxes.Count >= 0)
        {
            currentBox.transform.position = boxPositionIndex == 0 ?
                new Vector3(CarBoxesPositions[0].position.x, currentBox.position.y) : new Vector3(CarBoxesPositions[1].position.x, currentBox.position.y);
            currentBox.transform.DOScale(0.85f, 0.5f);
            canClick = true;
            boxPositionIndex++;
        }

        // Once the last asked box is loaded, box trigger colliders go off, the listen button
        // hides, voice playback stops and driving starts.
        if (CorrectBoxes.Count > 0)
        {
            carMain.canDrive = false;
        }
        else
        {
            for (int i = 0; i < Boxes.Length; i++)
            {
                BoxCollider2D[] boxColliders = Boxes[i].GetComponents<BoxCollider2D>();

                for (int j = 0; j < boxColliders.Length; j++)
                    if (boxColliders[j].isTrigger)
                        boxColliders[j].enabled = false;

            }

            listenButton.gameObject.SetActive(false);
            canClick = false;
            StopAllCoroutines();
            carMain.canDrive = true;
        }

    }

}
