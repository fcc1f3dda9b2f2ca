using UnityEngine;
using System;
using EduUtils.Common;
using EduUtils.GameUtil;
using EduUtils.Visual;
using EduUtils.Events;
using DG.Tweening;
using EduUtils.Sound;

/// <summary>
/// A tube holding up to 4 balls stacked in ballPositions order; it is solved when empty or when
/// holding 4 balls of one colour index.
/// </summary>
public class BallPuzzleEprubeta : MonoBehaviour
{
    public Transform[] ballPositions; // 4 poziții pentru ball-uri
    public ObjectSequence lastRemovedBall;

    // Array to keep track of balls placed in this test tube
    private ObjectSequence[] Balls = new ObjectSequence[4];
    private int _BallCount = 0;

    public int BallCount
    {
        get { return _BallCount; }
    }

    // Property to check if all balls have the same CurrentChildIndex
    public bool IsCorrect
    {
        get
        {
            // An empty tube counts as correct, so the puzzle can be won with spare empty tubes.
            if (_BallCount == 0) // No balls
                return true;
            if (_BallCount != 4) // Need all 4 balls to check for correctness
                return false;

            bool correct = true;
            int firstChildIndex = -1;

            foreach (ObjectSequence ball in Balls)
            {
                if (firstChildIndex == -1)
                {
                    firstChildIndex = (int)ball.CurrentChildIndex;
                }
                else if (firstChildIndex != (int)ball.CurrentChildIndex)
                {
                    correct = false;
                    break;
                }
            }

            return correct;
        }
    }

    // Method to add a ball to the test tube
    public Vector3 AddBall(ObjectSequence ball)
    {
        if (_BallCount < 4)
        {
            Balls[_BallCount] = ball;
            _BallCount++;
            ball.transform.parent = this.transform;
            // Returns the world slot for the new top ball; the caller does the move.
            return ballPositions[_BallCount - 1].position;
        }
        else
        {
            Debug.LogError("Cannot add ball!");
            return Vector3.zero;
        }
    }

    // Method to remove a ball from the test tube
    public ObjectSequence RemoveBall()
    {
        if (_BallCount > 0)
        {
            _BallCount--;
            // Remembered so the same ball can be put straight back even onto a ball of a different
            // colour.
            lastRemovedBall = Balls[_BallCount];
            
            ObjectSequence ball = Balls[_BallCount];
            Balls[_BallCount] = null;
            ball.transform.parent = null;
            return ball;
        }
        else
        {
            Debug.LogError("Cannot remove ball!");
            return null;
        }
    }

    // Method to check if a ball can be added
    public bool CanAddBall(ObjectSequence ball)
    {
        if (_BallCount >= 4)
            return false;

        if (_BallCount == 0)
            return true;
        // Allows undoing the last removal without the colour match applying.
        if(lastRemovedBall==ball)
            return true;

        // Check if the CurrentChildIndex matches the last added ball's CurrentChildIndex
        return ball.CurrentChildIndex == Balls[_BallCount - 1].CurrentChildIndex;
    }
}
