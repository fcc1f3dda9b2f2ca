using UnityEngine;

namespace EduUtils.Visual
{
    /// <summary>
    /// Keeps its object level with the target on x when followOnX is set.
    /// </summary>
    public class FollowerCam : MonoBehaviour
    {
        public Transform target;
        public bool followOnX;

        /// <summary>
        /// A destroyed target is no longer followed.
        /// </summary>
        private void LateUpdate()
        {
            if (followOnX && target != null)
            {
                Vector3 position = transform.position;
                position.x = target.position.x;
                transform.position = position;
            }
        }
    }
}
