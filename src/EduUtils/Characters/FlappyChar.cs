using UnityEngine;

namespace EduUtils.Characters
{
    /// <summary>
    /// Each left click, unless dead, sets the Rigidbody2D's upward velocity to flapVelocity.
    /// </summary>
    public class FlappyChar : MonoBehaviour
    {
        public float flapVelocity;
        public bool dead;

        private void Update()
        {
            if (!dead && Input.GetMouseButtonDown(0))
            {
                Rigidbody2D body = GetComponent<Rigidbody2D>();
                Vector2 velocity = body.velocity;
                velocity.y = flapVelocity;
                body.velocity = velocity;
            }
        }
    }
}
