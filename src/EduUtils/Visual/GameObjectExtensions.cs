using UnityEngine;

namespace EduUtils.Visual
{
    public static class GameObjectExtensions
    {
        /// <summary>
        /// The T already on the object, or a new one added to it.
        /// </summary>
        public static T GetOrAddComponent<T>(this GameObject gameObject) where T : Component
        {
            T component = gameObject.GetComponent<T>();
            if (component == null)
            {
                component = gameObject.AddComponent<T>();
            }
            return component;
        }
    }
}
