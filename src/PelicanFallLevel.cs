using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using EduUtils.Events;
using EduUtils.Visual;
using EduUtils.Sound;
using EduUtils.GameUtil;

/// <summary>
/// Plays one level: balloons get colors, and the player pops the number of balloons of one color
/// that each question asks for. GenerateColorArray and SetBaloonColor fix how many balloons each
/// color has. NextQuestion then picks a color and a count, and MakeSound tells the main script to
/// voice it. A correct click pops that balloon. A wrong click costs a life and blocks that balloon
/// until the next question. The level reports LevelComplete when the pelican drops below -7.23 or
/// when a balloon fires its cut event. Init must run first because NextQuestion, reached only after
/// the fade-in, creates BadTargets.
/// </summary>
public class PelicanFallLevel : MonoBehaviour
{
    public event UnityEngine.Events.UnityAction LevelComplete;
    public ObjectSequence[] baloons;
    public GameObject[] trees;
    public Transform pelican;
    public PelicanFall main;
    Randomizer colorRandom;
    /// <summary>
    /// Holds the live number of balloons left for each color; correct pops decrement it, so later
    /// questions only ask for what remains.
    /// </summary>
    int[] colors;//blue, green red, yellow
    int baloonNumber;
    int _questionColor;

    public int getQuestionColor
    {
        get { return _questionColor; }
    }

    /// <summary>
    /// Keeps the count as first asked, while _questionNr counts down with each correct pop; the
    /// voice lookup needs the original count.
    /// </summary>
    int _questionNrConst;

    public int getQuestionNr
    {
        get { return _questionNrConst; }
    }

    public event UnityEngine.Events.UnityAction <GameObject, MouseEventType> MakeSound;
    int _questionNr;

    List<ObjectSequence> BadTargets;

    bool canClick = true;

    float bottom = -7.23f;
    public void Init()
    {
        foreach (ObjectSequence baloon in baloons)
        {
        baloon.GetComponent<Baloon>().BaloonHitTheCut += LevelComplete;

        }
        colors = new int[4];
        colorRandom = Randomizer.CreateRandomizer<RandomizerRules.SemiRandom>(colors,false);
        GenerateColorArray();
        SetBaloonColor();
        foreach (ObjectSequence baloon in baloons)
        {
          baloon.gameObject.AddComponent<SequenceMouseEvent>().MouseEvent += BaloonClicked;
        }
        baloonNumber = baloons.Length;
        main.blackScreen.DOFade(0,0.5f).OnComplete(NextQuestion);
    }

    private void Update()
    {
        if (pelican.position.y <bottom)
        {
            if (LevelComplete!=null)
            {
                LevelComplete();
            }
        }
    }

    private void BaloonClicked(ObjectSequence target, MouseEventType type)
    {
        if (type==MouseEventType.CLICK && canClick)
        {
            if (BadTargets.Contains(target))  return;
            
            if (target.CurrentChildIndex==_questionColor)
            {
                // Clicks stay blocked during the 0.3 second pop, until CheckIfQuestionDone runs on
                // the fade's completion.
                canClick = false;
                main.sManager.Play(main.goodFXClip);
                colors[_questionColor]--;
                _questionNr--;
                baloonNumber--;
                target.transform.DOScale(Vector3.zero,0.3f).SetEase(Ease.Linear);
                (target.CurrentChild.GetComponent<SpriteRenderer>()).DOFade(0, 0.3f).OnComplete(CheckIfQuestionDone);
            }
            else
            {
                if (main.lifeHud.decreaseLifes() <= 0)
                {
                    Debug.Log("END GAME BAD!");
                    main.die(0); return;
                }
               
                // A balloon clicked wrongly is ignored for the rest of this question, so it can
                // cost only one life.
                BadTargets.Add(target);
                main.sManager.Play(main.badFXClip);
                Debug.Log("Bad click");
            }
        }
    }

    private void CheckIfQuestionDone()
    {
        if (_questionNr==0)
        {
            NextQuestion();
        }
        canClick = true;
    }

    private void GenerateColorArray()
    {
        // Each color starts with 2 balloons, and the balloons beyond 8 are shared out at random;
        // with 11 balloons, 3 extras go to randomly drawn colors.
        int randomColors = baloons.Length - 8;
        for (int i=0 ;i<colors.Length;++i)
        {
            colors[i] = 2;
        }
        while (randomColors>0)
        {
            colors[colorRandom.getRandom()]++;
            randomColors--;
        }
    }

    private void SetBaloonColor()
    {
        // The copy is used up while assigning colors, so the counts in colors stay intact for the
        // questions.
        int[] coppyColorArray = new int[colors.Length];
        for (int i = 0; i < colors.Length; ++i)
        {
            coppyColorArray[i] = colors[i];
        }

        Randomizer baloonColorRandom;
        baloonColorRandom = Randomizer.CreateRandomizer<RandomizerRules.SemiRandom>(coppyColorArray,false);
        int colorIx;
        for (int i=baloons.Length-1;i>=0;i--)
        {
            colorIx = baloonColorRandom.getRandom();
            // A color whose balloons are all assigned is drawn again until one with balloons left
            // comes up.
            while(coppyColorArray[colorIx]==0)
            {
                colorIx = baloonColorRandom.getRandom();
            }
            baloons[i].setCurrentChildIndex(colorIx);
            coppyColorArray[colorIx]--;
        }

    }

    private void NextQuestion()
    {
        BadTargets = new List<ObjectSequence>();

        if (baloonNumber>0)
        {
            Randomizer questionColorRandom = Randomizer.CreateRandomizer<RandomizerRules.SemiRandom>(0, 3, false);
            bool accepted =false;
            while(!accepted)
            {
                _questionColor = colorRandom.getRandom();
                _questionNr = questionColorRandom.getRandom() + 2;//minim 2
                // A draw is accepted only if it uses up all balloons of that color or leaves at
                // least 2; with 3 left, asking for 2 would leave 1 and is rejected, while asking
                // for 3 is accepted.
                if (colors[_questionColor]-_questionNr==0 || colors[_questionColor] - _questionNr>1)
                {
                accepted = true;
                }
            }
            _questionNrConst = _questionNr;
            if (MakeSound!=null)
            {
                main.canListen = true;
                main.sManager.StopAll();
                // This raises the same handler as the sound button, so each new question is voiced
                // without a click.
                MakeSound(null, MouseEventType.CLICK);
               
            }
        }
    }


}
