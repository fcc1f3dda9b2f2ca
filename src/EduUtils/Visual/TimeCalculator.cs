using UnityEngine;

namespace EduUtils.Visual
{
    /// <summary>
    /// Turns a distance into a duration at a given speed.
    /// </summary>
    public class TimeCalculator
    {
        private readonly float speed;
        private readonly float minTime;

        public TimeCalculator(float speed, float minTime = 0f)
        {
            this.speed = speed;
            this.minTime = minTime;
        }

        /// <summary>
        /// Distance from a to b over the speed, never below the minimum time.
        /// </summary>
        public float calcTime(Vector3 a, Vector3 b)
        {
            return Mathf.Max(Vector3.Distance(a, b) / speed, minTime);
        }
    }
}
