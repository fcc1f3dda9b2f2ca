/*
 * Holds a station's mask transform and whether the station is correct.
 */
using UnityEngine;
using DG.Tweening;

public class MaskSwitcher : MonoBehaviour
{
    public Transform mask;
    public bool correct;
}
