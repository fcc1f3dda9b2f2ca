using System.Collections;
using System.Collections.Generic;
using DG.Tweening;
using UnityEngine;
using EduUtils.Events;
using EduUtils.Visual;
using EduUtils.GameUtil;
using EduUtils.Sound;
using EduUtils.Interface;

/*
    Family Member Crush
    A match-three grid where every candy is a family member, with a 'spuf' animation when a match is removed
    and progress tracking for every member of the family, which is represented by a sign with a progress bar
 */
public class FamilyMemberCrush : MainGameScript
{
    /// <summary>
    /// Prefab cloned for each new candy in the top row; it must carry an ObjectSequence, which
    /// receives a random child index.
    /// </summary>
    public GameObject familyMember;
    public CandyCrushGrid gameGrid;
    /// <summary>
    /// Indexed by candy child index, so its order must follow the candy children and spuf_names.
    /// </summary>
    public GameObject[] spufuri;
    /*  SpufPlay -- actively playing a 'spuf' animation, that activates when a matched candy is removed
        CellsMoving -- cells(candy sequences) are moving
        Stabil -- game is ready for input
        Pause -- game is blocked
     */
    public State gameState;
    /*  Scalebars indicate precentage te which the familiy member has been explored
     */
    public ScalingBar[] scalingBars;
    /// <summary>
    /// Allocated in Start with one slot per scaling bar.
    /// </summary>
    public int[] oldValues;
    /*  correct Matches show how many matches of the same candy type has happened during the course of the gameplay. 
        It is connected with the requiredCorrectMatches value, and with the corresponding scalebar.
     */
    [ReadOnly]
    public int[] correctMatches;
    //establishes how many matches of the same candy type are required to end the game correctly.
    public int requiredCorrectMatch = 16;
    /// <summary>
    /// Seconds for every swap, fall and spawn tween, so it also sets how long the grid stays in
    /// CellsMoving.
    /// </summary>
    public float cellMoveDuration = 2f;
    /* All sound clips are added in the SoundManager at the start of this script */
    public AudioClip[] familyMemebers;
    public AudioClip clickFX;
    public AudioClip badFX;
    public GameObject[] listenButtons;
    /// <summary>
    /// Animator state names indexed by candy child index, so the order must follow spufuri and the
    /// candy children.
    /// </summary>
    private string[] spuf_names = {"spuf_father","spuf_mother","spuf_sister","spuf_brother","spuf_grandmother"};
    //prevents input once the game is over
    private bool canClick = true;

    private int col;
    private int row;
    private CandyCrushCell clickedFirst;
    /// <summary>
    /// Set once the end routine starts, so FinishGame is started only once and grid processing
    /// stops.
    /// </summary>
    private bool end;

    //Sound
    private SoundManager sManager;
    private SoundClip[] familySounds;
    private SoundClip clickFXClip;
    private SoundClip badFXClip;
    private AudibleSound currentFamilySound; 

    /// <summary>
    /// Cells get their click handlers here, so the grid must be fully built before Start runs.
    /// </summary>
    private void Start()
    {
        //Add sounds to the Sound manager
        sManager = SoundManager.getInstance();
        // Indexed by the position of the clicked sign in listenButtons, so both arrays need the
        // same order and length.
        familySounds = sManager.addSounds(familyMemebers, "VOICE").ToArray();

        clickFXClip = sManager.addSound(clickFX, "SFX");
        badFXClip = sManager.addSound(badFX, "SFX");
        
        //add listeners on sounds for the signs
        foreach(GameObject g in listenButtons)
            g.AddComponent<MouseEventSystem>().MouseEvent += doPlayFamilySound;
        
        //determine grid and initial game state
        col = gameGrid[0].Length;
        // Rows are the outer index and columns the inner one; column count is read from row 0,
        // which assumes every row has the same length.
        row = gameGrid.Length;
        gameState = State.Stabil;
        
        //the number of matches made by the player for every family member
        correctMatches = new int[scalingBars.Length];
        // Both arrays are indexed by candy child index, so there must be at least one scaling bar
        // per candy kind or MatchFound goes out of range.
        oldValues = new int[scalingBars.Length];

        //go trough all of the grid and assign mouse events to every cell
        foreach (CandyCrushCell cc in gameGrid)
            cc.gameObject.AddComponent<CandyCrushCellMouseEvent>().MouseEvent += CellClicked;

    }


    /// <summary>
    /// The sound already playing is stopped first, so voices never overlap.
    /// </summary>
    private void doPlayFamilySound (GameObject target, MouseEventType type)
    {
        if(type == MouseEventType.MOUSE_DOWN)
        {
            if(currentFamilySound != null)
                currentFamilySound.Stop();

            //the current sound sonresponds with the index of the pressed sign
            currentFamilySound = familySounds[System.Array.IndexOf(listenButtons, target)].Play();
        }
    }

    /*
        Looks for empty cells, matches, and decides what to do with the cells that have been matched, and whether the game should end
     */
    private void Update()
    {
        // Filling and match clearing happen only in Stabil, so a swap, fall or spuf in progress
        // holds back the next pass.
        if( !end && gameState == State.Stabil )
        {
            //if there are emptycells, it means cells have been deleted, and the grid must be filled
            if(isEmptyCell())
                FillTheGrid();
            else
            {
                //CleanGRid functions return a list of candy cells, that are in a match
                HashSet<CandyCrushCell> toDelete = CleanGameGridRows();
                // A cell in both a row match and a column match counts once in the set, but
                // MatchFound has already run once per line.
                toDelete.UnionWith(CleanGameGridCols());
                //remove the candies
                deleteCells(toDelete);
            }
        }
        //if game is over, input is blocked and the end routine is started once the grid is stable
        if ( !end && isOver())
        {
            // Input is blocked at once, while the end routine waits until the grid has settled
            // into Stabil.
            canClick = false;
            if ( gameState == State.Stabil )
            {
                end = true;
                StartCoroutine(FinishGame());
            }     
        }  
    }

    /*
        End of game, the grid is moved away and after waiting, the MainGameScript.die method is called
     */
    private IEnumerator FinishGame()
    {
        // Moves the grid down and out of view; the 3 s wait that follows outlasts the 1 s tween
        // before die is called.
        gameGrid.gameObject.transform.DOMoveY(-7f, 1f);
        yield return new WaitForSeconds(3f);
        Debug.Log("end game");
        die(MainManager.GAME_RESULT.SUCCESS);
    }
    /*
        target -- cell which has been clicked
        type -- MosueEvent

        Logic for candy clicking: first, if first value is null (which means that candy is the first clicked), it is scaled to indicate that it is the first.
        If first value has been determined, it means the clicked candy is the second in order of the sequence of candies to switch
            if the second candy is neighbor to the first, clicked one, the candy sequences switch positions, i.e. their transform parents
            and the CandyCrushCell they are assigned to.
            Then checks if after switching there are matches and if not, switches back the first and second.
        Clicking the first candy again deselects it; clicking any other candy selects that one instead.
     */
    private void CellClicked( CandyCrushCell target, MouseEventType type)
    {
        // No cell is taken while one is empty and waiting to be refilled: isMatch reads every
        // neighbour's candy, and the first cell's candy may have gone since it was selected.
        if( type == MouseEventType.MOUSE_DOWN && canClick && !isEmptyCell() )
        {
           
            //clicked first
            if(clickedFirst == null)
            {
                clickedFirst = target;
                //indicate by scaling the candy selected
                clickedFirst.transform.DOPunchScale(new Vector3(0.1f,0.1f,0f), 0.6f, 0).SetLoops(-1, LoopType.Yoyo).SetEase(Ease.Linear);
                // The yoyo loop runs until DOKill is called on deselect, swap or reselect.
                clickFXClip.Play();
            }
            else
            {
                //if the second candy is neighbor
                if( isNeighbor(target) )
                {
                    //Makes the candy not getting bounced
                    clickedFirst.transform.DOKill(false);
                    //clears any distortion made by the bounce activation
                    clickedFirst.transform.localScale = Vector3.one;
                    
                    //switches the candies
                    switchPositions( clickedFirst, target );
                    
                    //if switching doesnt find any matches, switches back candies
                    if(isMatch(clickedFirst) || isMatch(target))
                    {
                        // The swap is kept; Update removes the match on the next Stabil frame.
                        Debug.Log("ok");
                        clickFXClip.Play();
                    }
                    else
                    {
                        badFXClip.Play();
                        // Calling the swap a second time undoes it, because switchPositions
                        // exchanges both parents and candy references.
                        switchPositions( clickedFirst, target );
                    }

                    // Cleared after either outcome, so the next click starts a fresh selection.
                    clickedFirst = null;

                }

                else
                    //clicking on the first clicked candy twice
                    if(clickedFirst == target) 
                    {
                        clickedFirst.transform.DOKill(false);
                        clickedFirst.transform.localScale = Vector3.one;
                        clickedFirst = null;
                    }
                    //Switching 
                    else
                    {
                        
                        // Always true here, since this branch is only reached once a first cell is
                        // set.
                        if(clickedFirst != null) 
                        {
                            clickedFirst.transform.DOKill(false);
                            clickedFirst.transform.localScale = Vector3.one;
                        }
                        
                        // The new cell is selected without its own pulse tween or click sound.
                        clickedFirst = target;

                    }
            }
        }

    }

    //Both target of this method have a candy, need to be checked before calling this
    private void switchPositions(CandyCrushCell target1, CandyCrushCell target2)
    {
        // Does nothing if either cell is empty, so a swap against a cell that is still refilling
        // is ignored.
        if(target1.candySequence != null && target2.candySequence != null)
        {

            //switching parents
            target1.candySequence.gameObject.transform.SetParent( target2.gameObject.transform );

            target2.candySequence.gameObject.transform.SetParent( target1.gameObject.transform );
            
            //swithing candy cells association
            ObjectSequence temp = target1.candySequence;
            // The candies swap references at once, so isMatch sees the new layout before the move
            // tween finishes.
            target1.candySequence = target2.candySequence;
            target2.candySequence = temp;
            
            //animation of the candies into their new cells
            target1.candySequence.gameObject.transform.DOLocalMove(Vector3.zero, cellMoveDuration).SetEase(Ease.Linear);
            target2.candySequence.gameObject.transform.DOLocalMove(Vector3.zero, cellMoveDuration).SetEase(Ease.Linear);
        }
    }

    //this method is meant to see if after a switching there is a match. the paramater target is a part of that new saquece
    private bool isMatch(CandyCrushCell target)
    {
        // Counts the target plus equal candies on both sides, so a run of 1 + 1 + 1 is a match
        // even when the target sits in the middle.
        int countX = 1;
        CandyCrushCell currentStep = target;

        //right
        while(gameGrid.hasToRight(currentStep) && gameGrid.getToRight(currentStep).candySequence.CurrentChildIndex == target.candySequence.CurrentChildIndex)
        {
            currentStep = gameGrid.getToRight(currentStep);
            countX++;
        }
        //left
        currentStep = target;
        // Neighbor cells are read without a null check, which relies on the grid having no empty
        // cells while the player can swap.
        while(gameGrid.hasToLeft(currentStep) && gameGrid.getToLeft(currentStep).candySequence.CurrentChildIndex == target.candySequence.CurrentChildIndex)
        {
            currentStep = gameGrid.getToLeft(currentStep);
            countX++;
        }
        // Rows and columns are counted separately, so an L shape of 2 + 2 does not match.
        if(countX >= 3)
            return true;


        int countY = 1;
        currentStep = target;
        
        //up
        while(gameGrid.hasAbove(currentStep) && gameGrid.getAbove(currentStep).candySequence.CurrentChildIndex == target.candySequence.CurrentChildIndex)
        {
            currentStep = gameGrid.getAbove(currentStep);
            countY++;
        }
        currentStep = target;
        //down
        while(gameGrid.hasBelow(currentStep) && gameGrid.getBelow(currentStep).candySequence.CurrentChildIndex == target.candySequence.CurrentChildIndex)
        {
            currentStep = gameGrid.getBelow(currentStep);
            countY++;
        }
        if(countY >= 3)
            return true;

        return false;

    }

    /*
        Lootkin for candies in matches in the rows. Checks out for each candy sequnce neighbors trough out
        the grid, and uses a custom gameplay variable -- correctMatches, to calculat the matches of a particular family member (candy sequence)
     */
    private HashSet<CandyCrushCell> CleanGameGridRows()
    {
        HashSet<CandyCrushCell> toDelete = new HashSet<CandyCrushCell>();
        for(int i = 0; i < row; i++)
        {
            // Each row starts at column 0; the scan runs until no cell is left to the right.
            CandyCrushCell currentCell = gameGrid[i][0];
            while(gameGrid.hasToRight(currentCell))
            {
                HashSet<CandyCrushCell> foundSequence = new HashSet<CandyCrushCell>();
                int count = 1;
                foundSequence.Add(currentCell);

                // currentCell moves to the end of the run, so the next run starts just past it and
                // runs never overlap.
                while(gameGrid.hasToRight(currentCell) && gameGrid.getToRight(currentCell).candySequence.CurrentChildIndex == currentCell.candySequence.CurrentChildIndex)
                {
                    foundSequence.Add(gameGrid.getToRight(currentCell));
                    currentCell = gameGrid.getToRight(currentCell);
                    count++;
                }
                
                // A run of 4 or 5 counts as one match for its member, but every candy in it is
                // deleted.
                if(count >= 3)
                {
                    MatchFound(currentCell);
                    toDelete.UnionWith(foundSequence);
                }

                // The last cell of a row is never the start of a run, which is fine, since one
                // cell cannot make 3.
                if(gameGrid.hasToRight(currentCell))
                    currentCell = gameGrid.getToRight(currentCell);
            }

        }
        return toDelete;
    }
    /*
        The same thing as CleanGameGridRows, but with the columns
     */
    private HashSet<CandyCrushCell> CleanGameGridCols()
    {
        HashSet<CandyCrushCell> toDelete = new HashSet<CandyCrushCell> ();
        for(int i = 0; i < col; i++)
        {
            // Same as the row scan, starting at row 0 and moving down each column.
            CandyCrushCell currentCell = gameGrid[0][i];
            while(gameGrid.hasBelow(currentCell))
            {
                HashSet<CandyCrushCell> foundSequence = new HashSet<CandyCrushCell>();
                int count = 1;
                foundSequence.Add(currentCell);
                while(gameGrid.hasBelow(currentCell) && gameGrid.getBelow(currentCell).candySequence.CurrentChildIndex == currentCell.candySequence.CurrentChildIndex)
                {
                    foundSequence.Add(gameGrid.getBelow(currentCell));
                    currentCell = gameGrid.getBelow(currentCell);
                    count++;
                }
                
                if(count >= 3)
                {
                    MatchFound(currentCell);
                    toDelete.UnionWith(foundSequence);
                }

                if(gameGrid.hasBelow(currentCell))
                    currentCell = gameGrid.getBelow(currentCell);
            }
        }
        // Candies found here are not deleted yet; deleteCells does that after both scans.
        return toDelete;
    }

    /*
        This method updates the precentage of the scaling bar of the matched family member
     */
    public void MatchFound(CandyCrushCell target)
    {
        //the match correctMatches is an array that is the same value as the scalingbars; in the current context of the game, each member represent a family member
        //and is matched with the corresponding scaling bar

        //the scaling correct match number is incremented
        correctMatches[(int)target.candySequence.CurrentChildIndex]++;
        //the precentage of the bar is calculated from the matches made and the required matches
        scalingBars[(int)target.candySequence.CurrentChildIndex].precentage = ScalingBar.calculatePrecentage(correctMatches[(int)target.candySequence.CurrentChildIndex], requiredCorrectMatch);

    }
    //the game is over when every scaling bar is full
    private bool isOver()
    {
        // Every bar must reach 100, so the player must match each member requiredCorrectMatch
        // times.
        foreach(ScalingBar sbar in scalingBars)
        {
            if(sbar.precentage < 100f)
                return false;
        }
        return true;
    }

    /* similar to delete cells from candycrush grid, but triggers spuf animation*/
    private void deleteCells(HashSet<CandyCrushCell> toDelete)
    {

        //delete each cell
        foreach(CandyCrushCell cell in toDelete)
        {
            if(cell.candySequence != null)
            {
                // The spuf coroutine reads the candy's child index right away, before the scale
                // tween below destroys it.
                StartCoroutine( MakePufAnimation(cell ));
            
                cell.candySequence.transform.DOScale(0f, 0.5f).SetEase(Ease.Linear).OnComplete(()=>
                {
                    // The cell becomes empty only when the tween ends, so isEmptyCell then starts
                    // a refill on a later Stabil frame.
                    Destroy(cell.candySequence.gameObject);
                    cell.candySequence = null;
                });
            }

        }
       
    }

    /* Adjusting animations on the spuf gameobject */
    private IEnumerator MakePufAnimation(CandyCrushCell cell)
    {

        // Each match holds SpufPlay for 0.5 s; with several spufs, the first to finish sets Stabil
        // again.
        gameState = State.SpufPlay;
        // The spuf prefab and its animation name are picked by candy child index, so both arrays
        // need an entry for every kind.
        GameObject spuf = Instantiate(spufuri[(int)cell.candySequence.CurrentChildIndex]);
        spuf.transform.parent = cell.transform;
        spuf.transform.localPosition = Vector3.zero;
        spuf.SetActive(true);
        spuf.GetComponent<Animator>().Play(spuf_names[(int)cell.candySequence.CurrentChildIndex]);
        yield return new WaitForSeconds(0.5f);
        Destroy(spuf);
        gameState = State.Stabil;

    }

    /*
        Class methods to check neighbor candies; checking neighbors happens in gamegrid
         Grid class keeps track of indices and placement trough out the grid, using a logical int2 point - 'GridPoint'
    */
    private bool isNeighbor( CandyCrushCell target )
    {
        if(clickedFirst != null)
        {
            // getNeighbors is called with false; clicking the same cell fails this test and falls
            // through to the deselect branch.
            GridPoint[] points = gameGrid.getNeighbors( gameGrid.getPositionOfDirectChild(clickedFirst), false );
            GridPoint targetPoint = gameGrid.getPositionOfDirectChild(target);
            foreach(GridPoint p in points)
            {
                if(targetPoint == p)
                    return true;
            }

            return false;
        }
        return false;
    }
    /*
        moving candies are animated using Dotween, with the class variable ::cellMoveDuration:: setting the time it takes for a candy to reach it's linear
        destination
     */
    private void FillTheGrid()
    {//starts from the bottom row and moves row by row upwards
        // The loop stops at i > 0, so row 0 is never filled from above; the loop below handles it.
        for(int i = row - 1; i > 0; i--)
        {
            for(int j = 0; j < col; j++)
            {
                //moves the cell above one row down, if this cell is empty
                if(gameGrid[i][j].candySequence == null && gameGrid[i-1][j].candySequence != null && !gameGrid[i-1][j].animating)
                {

                    //lock the game and cells that are moving
                    gameState = State.CellsMoving;
                    
                    //graphical part of the emptying the cell -- switching it's parent and putting the candy in the new cell
                    gameGrid[i-1][j].candySequence.gameObject.transform.SetParent(gameGrid[i][j].transform);

                    gameGrid[i][j].candySequence= gameGrid[i-1][j].candySequence;
                    
                    //associatively empties the cell
                    gameGrid[i-1][j].candySequence = null;
                    
                    // Stops any tween already on this candy, so an older move cannot fight the new
                    // fall.
                    gameGrid[i][j].candySequence.gameObject.transform.DOKill(false);

                    //registering unregistering cell stops the game from filling in more cells untill this one got into place
                    int indexI = i;
                    // Copies of the loop variables, so the callback marks the right cell, not the
                    // last values of the loop.
                    int indexJ = j;
                    gameGrid[i][j].animating = true;
                    
                    gameGrid[i][j].candySequence.gameObject.transform.DOLocalMoveY(0, cellMoveDuration).SetEase(Ease.Linear).OnComplete(()=>
                    {
                        // Sets Stabil on every tween end, even if other cells are still moving;
                        // the animating flags block a second move of those.
                        gameGrid[indexI][indexJ].animating = false;
                        //reset the game state -- unlocked the potential for finding maches and deleting them
                        gameState = State.Stabil;
                    });
                }
                    
            }
        }

        //same as above, just that here is the top row, and the new candy must be generated
        for(int j = 0; j < col; j++)
        {
            // The animating flag keeps a second candy from spawning while one is still dropping
            // into this cell.
            if(gameGrid[0][j].candySequence == null && !gameGrid[0][j].animating)
            {
                gameState = State.CellsMoving;
                GameObject newFamilyMember = Instantiate(familyMember);
                newFamilyMember.transform.SetParent(gameGrid[0][j].transform);
                // Spawns 1.33 units above the cell and slides down to local 0.
                newFamilyMember.transform.localPosition = new Vector3(0, 1.33f, 0);
                newFamilyMember.GetComponent<ObjectSequence>().setRandomCurrentChildIndex();
                gameGrid[0][j].animating = true;
                newFamilyMember.SetActive(true);
                int indexJ = j;
                newFamilyMember.transform.DOLocalMoveY( 0, cellMoveDuration ).SetEase(Ease.Linear).OnComplete(()=>
                {
                    // The cell gets its candy only at the end of the drop, so isEmptyCell keeps
                    // returning true until every spawn has landed.
                    gameGrid[0][indexJ].candySequence = newFamilyMember.GetComponent<ObjectSequence>();
                    gameGrid[0][indexJ].animating = false;
                    gameState = State.Stabil;
                });
            }
        }
    }
    //looks if any cell is empty
    private bool isEmptyCell()
    {
        for(int i = 0; i < row; i++)
        {
            for(int j = 0; j < col; j++)
            {
                if(gameGrid[i][j].candySequence == null)
                    return true;
            }
        }
        return false;
    }

    //game states
    public enum State {SpufPlay, CellsMoving, Stabil, Pause};
}
