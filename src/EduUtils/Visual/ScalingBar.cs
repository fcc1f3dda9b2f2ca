using UnityEngine;

namespace EduUtils.Visual
{
    /// <summary>
    /// A bar filled from 0 to 100 percent, shown by scaling its object on x.
    /// </summary>
    public class ScalingBar : MonoBehaviour
    {
        [SerializeField]
        private float value;

        /// <summary>
        /// Clamped to 0..100, so a bar running down stops at exactly 0.
        /// </summary>
        public float precentage
        {
            get { return value; }
            set
            {
                this.value = Mathf.Clamp(value, 0f, 100f);
                Vector3 scale = transform.localScale;
                scale.x = this.value / 100f;
                transform.localScale = scale;
            }
        }

        /// <summary>
        /// done as a percentage of required, at most 100.
        /// </summary>
        public static float calculatePrecentage(int done, int required)
        {
            return Mathf.Min(done * 100f / required, 100f);
        }
    }
}
