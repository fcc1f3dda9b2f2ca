using UnityEngine;
using EduUtils.Visual;

/// <summary>
/// One row of stepping stones; each stone shows the number it stands for.
/// </summary>
public class DalaNumberManager : MonoBehaviour
{
    public ObjectSequence[] Stones;
}
