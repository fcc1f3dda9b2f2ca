/*
 * Forwards Unity's 2D trigger-enter and collision-enter callbacks on its object to C# events,
 * passing itself and the other collider, so one handler can tell many objects apart.
 */
using UnityEngine;
using UnityEngine.Events;

namespace EduUtils.Events
{
    /// <summary>
    /// Raises the trigger and collision contacts of its object with the other collider.
    /// </summary>
    public class ColliderEventSystem : MonoBehaviour
    {
        public event UnityAction<ColliderEventSystem, Collider2D> TriggerEntered;
        public event UnityAction<ColliderEventSystem, Collider2D> ColliderEntered;

        private void OnTriggerEnter2D(Collider2D other)
        {
            if (TriggerEntered != null)
            {
                TriggerEntered(this, other);
            }
        }

        private void OnCollisionEnter2D(Collision2D collision)
        {
            if (ColliderEntered != null)
            {
                // Collision2D.collider is the other object's collider, so both events hand
                // handlers the same argument type.
                ColliderEntered(this, collision.collider);
            }
        }
    }
}
