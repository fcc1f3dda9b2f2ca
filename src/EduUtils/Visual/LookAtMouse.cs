using UnityEngine;

namespace EduUtils.Visual
{
    /// <summary>
    /// Turns its object about z so that its x axis points at the mouse.
    /// </summary>
    public class LookAtMouse : MonoBehaviour
    {
        private void Update()
        {
            Vector3 mouse = Camera.main.ScreenToWorldPoint(Input.mousePosition);
            Vector3 position = transform.position;
            float angle = Mathf.Atan2(mouse.y - position.y, mouse.x - position.x) * Mathf.Rad2Deg;
            transform.rotation = Quaternion.Euler(0f, 0f, angle);
        }
    }
}
