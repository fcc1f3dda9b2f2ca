using System.Collections.Generic;
using UnityEngine;

namespace EduUtils.Visual
{
    /// <summary>
    /// Shows exactly one of its direct children: the current one.
    /// </summary>
    public class ObjectSequence : MonoBehaviour
    {
        [SerializeField]
        private uint currentChildIndex;

        /// <summary>
        /// The direct children's objects in order, read from the transform on each call.
        /// </summary>
        public List<GameObject> children
        {
            get
            {
                List<GameObject> result = new List<GameObject>();
                for (int i = 0; i < transform.childCount; i++)
                {
                    result.Add(transform.GetChild(i).gameObject);
                }
                return result;
            }
        }

        public GameObject CurrentChild
        {
            get { return transform.GetChild((int)currentChildIndex).gameObject; }
        }

        public uint CurrentChildIndex
        {
            get { return currentChildIndex; }
            set { setCurrentChildIndex(value); }
        }

        private void Awake()
        {
            setCurrentChildIndex(currentChildIndex);
        }

        public void setCurrentChildIndex(int index)
        {
            setCurrentChildIndex((uint)index);
        }

        /// <summary>
        /// Activates child index and deactivates the others.
        /// </summary>
        public void setCurrentChildIndex(uint index)
        {
            currentChildIndex = index;
            for (int i = 0; i < transform.childCount; i++)
            {
                transform.GetChild(i).gameObject.SetActive(i == index);
            }
        }

        public void setRandomCurrentChildIndex()
        {
            setCurrentChildIndex(Random.Range(0, transform.childCount));
        }
    }
}
