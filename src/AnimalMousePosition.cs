/*
 * Every frame, moves this object to the mouse pointer's world X, keeping Y at 0 and Z at -10.
 */
using UnityEngine;

public class AnimalMousePosition : MonoBehaviour
{

    float MouseX;

    void Start()
    {
        
    }

    void Update()
    {
        MouseX = Camera.main.ScreenToWorldPoint(Input.mousePosition).x;
        gameObject.transform.position = new Vector3(MouseX, 0, -10);
    }
}
