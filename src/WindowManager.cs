/*
 * Holds one row's objects and windows as parallel arrays matched by index.
 */
using UnityEngine;
using EduUtils.Visual;

public class WindowManager : MonoBehaviour
{
    public ObjectSequence[] rowObjects;
    public ObjectSequence[] windowArr;
}
