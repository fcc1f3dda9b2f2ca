/*
 * Undoes any physics step that tilts the object more than about 60 degrees either way around z,
 * restoring the last accepted angles.
 */
using UnityEngine;
using UnityEngine.Events;
public class Pelican : MonoBehaviour
{
    private Vector3 oldAngles;
    // Start is called before the first frame update
    void Start()
    {
        oldAngles = gameObject.transform.localEulerAngles;
    }

    private void FixedUpdate()
    {
        // localRotation is a quaternion, so for a tilt about z its z part is sin(angle/2); a value
        // of 0.5 matches 60 degrees.
        if (gameObject.transform.localRotation.z>0.5 || gameObject.transform.localRotation.z < -0.5)
        {
            gameObject.transform.localEulerAngles = oldAngles;
        }
        else { 
        oldAngles = gameObject.transform.localEulerAngles;
        }
    }
}
