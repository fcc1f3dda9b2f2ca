/*
 * Records each character's world position on Start, storing startPosition[i] for Characters[i] in
 * the same order.
 */
using UnityEngine;


public class TweenPathManager : MonoBehaviour
{
    public Transform[] Characters;
    public Transform[] Points;
    [HideInInspector]
    public Vector3[] startPosition;

    private void Start()
    {
        startPosition = new Vector3[Characters.Length];
        for (int i = 0; i < Characters.Length; i++)
        {
            startPosition[i] = Characters[i].position;
        }

    }
}
