/*
 * Fires BaloonHitTheCut on every physics step while the object's height is below -6.9.
 */
using UnityEngine;
using UnityEngine.Events;

public class Baloon : MonoBehaviour
{
    public event UnityAction BaloonHitTheCut;
    private float cut = -6.9f;
    private void FixedUpdate()
    {
        if (gameObject.transform.position.y<cut)
        {
            if (BaloonHitTheCut!=null)
            {
                BaloonHitTheCut();
            }
        }
    }
}
