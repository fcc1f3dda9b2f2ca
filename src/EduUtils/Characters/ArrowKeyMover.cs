using UnityEngine;

namespace EduUtils.Characters
{
    /// <summary>
    /// While canMove, moves its object by the Horizontal and Vertical axes times speed per second.
    /// </summary>
    public class ArrowKeyMover : MonoBehaviour
    {
        public bool canMove = true;
        public float speed;

        private void Update()
        {
            if (canMove)
            {
                Vector3 direction = new Vector3(Input.GetAxis("Horizontal"), Input.GetAxis("Vertical"), 0f);
                transform.Translate(direction * speed * Time.deltaTime);
            }
        }
    }
}
