using UnityEngine;

namespace EduUtils.Interface
{
    /// <summary>
    /// The lives are the active child objects, one a life.
    /// </summary>
    public class LifeHUD : MonoBehaviour
    {
        /// <summary>
        /// Hides the last shown life and returns how many are still shown.
        /// </summary>
        public int decreaseLifes()
        {
            int shown = 0;
            GameObject last = null;
            for (int i = 0; i < transform.childCount; i++)
            {
                GameObject life = transform.GetChild(i).gameObject;
                if (life.activeSelf)
                {
                    shown++;
                    last = life;
                }
            }
            if (last != null)
            {
                last.SetActive(false);
                shown--;
            }
            return shown;
        }
    }
}
