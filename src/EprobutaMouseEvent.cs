/*
 * Mouse event component whose events carry the clicked BallPuzzleEprubeta.
 */
using UnityEngine;
using EduUtils.Events;

public class EprobutaMouseEvent : GenericMouseEvent<BallPuzzleEprubeta>
{



}
