/*
 * Runs one ball-sorting level: it fills randomly drawn tubes with groups of four same-kind balls,
 * scrambles them with random moves, then lets the player lift a ball from one tube and drop it
 * into another. A first click stores the lifted ball in currentFlyingBall, and a second click
 * sends it through doBallMoveAnim to the target tube. canClick blocks input while a ball moves.
 * After each drop the tubes are checked, and LevelComplete is raised once every one reports
 * IsCorrect.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using EduUtils.Visual;
using EduUtils.GameUtil;
using UnityEngine.Events;
using EduUtils.Events;

public class BallPuzzleLevel : MonoBehaviour {

    #region public params

    public Sprite EprubetaClick;
    public Sprite EprubetaBack;

    public BallPuzzleEprubeta[] Eprobete;

    public int InitialBallCount = 12;
    public int EmptyEprubete = 2;

    public int MaxNumberOfMixes=30;

    public const float BALLMAXY = 4.7f;

    public  ObjectSequence BallPrefab;

    #endregion

    #region public monobehaviour events

    public event UnityAction LevelComplete;
    

    #endregion

    #region privates

    private TimeCalculator FlySpeedCalculator = new TimeCalculator(1.5f, 0.1f);

    /// <summary>
    /// Ball held above the tubes; null means the next click chooses a source tube. The level
    /// manager reads this and canClick to pick its sounds.
    /// </summary>
    public ObjectSequence currentFlyingBall;
    public bool canClick = false;
    #endregion

    #region monobehaviour events

    void Start()
    {
        CreateLevel();
        MixBalls();

        foreach (BallPuzzleEprubeta eprobeta in Eprobete)
        {
            eprobeta.gameObject.GetOrAddComponent<EprobutaMouseEvent>().MouseEvent += doEprobetaClick;
        }
        // Input stays off until the level has been built and scrambled.
        canClick = true;
        CheckIfLevelIsComplete();
    }


    

    #endregion

    void doEprobetaClick(BallPuzzleEprubeta target, MouseEventType type)
    {
        if(type == MouseEventType.LeftClickUp)
        {
            if (canClick)
            {
                if (currentFlyingBall == null)
                {
                    if (target.BallCount > 0)
                    {
                        currentFlyingBall = target.RemoveBall();
                        float timeToJump = FlySpeedCalculator.calcTime(currentFlyingBall.transform.position, new Vector3(currentFlyingBall.transform.position.x, BALLMAXY, 0));
                        // canClick comes back only when the rise to BALLMAXY completes, so no
                        // destination can be chosen mid-rise.
                        currentFlyingBall.transform.DOMoveY(BALLMAXY, timeToJump).SetEase(Ease.Linear).OnComplete(()=>canClick=true);
                        canClick = false;
                        currentFlyingBall.transform.SetParent(this.gameObject.transform);
                        target.GetComponent<SpriteRenderer>().sprite = EprubetaClick;

                    }
                }
                else if (target.CanAddBall(currentFlyingBall))
                {
                    // A tube that cannot take the held ball is ignored here; the level manager
                    // plays the error sound for that case.
                    canClick = false;
                    StartCoroutine(doBallMoveAnim(target));
                    target.GetComponent<SpriteRenderer>().sprite = EprubetaClick;

                }
            }
        }
        
    }

    /// <summary>
    /// Slides the held ball sideways at its current height to above the target, then lowers it into
    /// the slot AddBall returns. Each wait equals its tween's duration, so a step starts when the
    /// previous move ends.
    /// </summary>
    IEnumerator doBallMoveAnim(BallPuzzleEprubeta target)
    {

        float timeMoveLat = FlySpeedCalculator.calcTime(currentFlyingBall.transform.position, new Vector3(target.transform.position.x, currentFlyingBall.transform.position.y, 0));
        currentFlyingBall.transform.DOMoveX(target.transform.position.x, timeMoveLat).SetEase(Ease.Linear);
        yield return new WaitForSeconds(timeMoveLat);
        // The tube takes the ball only after the sideways move, and returns the position the ball
        // should land at.
        Vector3 targetPos = target.AddBall(currentFlyingBall);
        float timeLower = FlySpeedCalculator.calcTime(currentFlyingBall.transform.position, targetPos);
        currentFlyingBall.transform.DOMove(targetPos , timeLower).SetEase(Ease.Linear);
        yield return new WaitForSeconds(timeLower);
        // Input is re-enabled before the completion check so that a solved level can switch it off
        // again.
        currentFlyingBall = null;
        canClick = true;
        ResetEprobete();
        CheckIfLevelIsComplete();
    }

    void CheckIfLevelIsComplete()
    {
        if (CheckLevel())
        {
            canClick = false;
            Debug.Log("level complete!");
            if (LevelComplete != null)
            {
                LevelComplete.Invoke();
            }
        }

    }

    /// <summary>
    /// True only if every tube reports IsCorrect; an empty Eprobete array counts as complete.
    /// </summary>
    public bool CheckLevel()
    {
        bool levelIsComplete = true;

        foreach (BallPuzzleEprubeta eprobeta in Eprobete)
        {
            if (!eprobeta.IsCorrect)
            {
                levelIsComplete = false;
            }
        }
        return levelIsComplete;
    }

    /// <summary>
    /// i counts every ball made and j moves to the next kind after each fourth. With
    /// InitialBallCount 12 the balls come as ballKinds[0], [1] and [2] in groups of four, and each
    /// drawn tube is filled up to four before the next one is used.
    /// </summary>
    void CreateLevel()
    {
        int numObjects = Eprobete.Length - EmptyEprubete;  
        int[] ballKinds = new int[numObjects];

        List<BallPuzzleEprubeta> selectedObjects = new List<BallPuzzleEprubeta>() ;

        Randomizer selector = new Randomizer(Eprobete);

        #region init count positions

        int i = 0;
        int j = 0;

        #endregion

        Randomizer objRand = new Randomizer(BallPrefab.children);
        for (int k = 0; k < numObjects; k++)
        {
            ballKinds[k] = objRand.getRandom();
        }

        for (int k = 0; k < numObjects; k++)
        {
            selectedObjects.Add(Eprobete[selector.getRandom()]);
        }

        foreach (BallPuzzleEprubeta item in selectedObjects)
        {
            while(item.BallCount<4 && i < InitialBallCount)
            {
                ObjectSequence ball = Instantiate( BallPrefab);
                ball.setCurrentChildIndex(ballKinds[j]);
                ball.transform.position = item.AddBall(ball);
                i++;
                //computing next object
                if (i % 4 == 0)
                {
                    j += 1;
                 }

            }
        }


    }

    /// <summary>
    /// Makes MaxNumberOfMixes random moves, each from a tube holding a ball to one holding fewer
    /// than four, and starts over if the result already counts as solved.
    /// </summary>
    void MixBalls()
    {
        Randomizer random = new Randomizer(Eprobete);
        for (int i = 0; i < MaxNumberOfMixes; i++)
        {
            BallPuzzleEprubeta initialSelected = null;
            while(initialSelected==null)
            {
                int index = random.getRandom(true);
                initialSelected = Eprobete[index].BallCount > 0 ? Eprobete[index] : null;
            }

            BallPuzzleEprubeta finalSelected = null;
            while(finalSelected==null)
            {
                int index = random.getRandom(true);
                finalSelected = Eprobete[index].BallCount < 4 ? Eprobete[index]:null;                
            }

            ObjectSequence foundBall = initialSelected.RemoveBall();
            foundBall.transform.position = finalSelected.AddBall(foundBall);
            // Clears every tube's lastRemovedBall and sprite after each setup move.
            ResetEprobete();
        }

        if (CheckLevel())
            MixBalls();
    }


    void ResetEprobete()
    {
        foreach(BallPuzzleEprubeta eprobeta in Eprobete)
        {
            eprobeta.lastRemovedBall = null;
            eprobeta.GetComponent<SpriteRenderer>().sprite = EprubetaBack;
        }
    }
}
