using UnityEngine;
using UnityEngine.Events;
using EduUtils.Visual;

namespace EduUtils.Events
{
    /// <summary>
    /// What MouseEventProccessor raises mouse events on, whatever their target type.
    /// </summary>
    public abstract class MouseEventReceiver : MonoBehaviour
    {
        /// <summary>
        /// Makes sure the scene has the processor that reads the mouse.
        /// </summary>
        private void Awake()
        {
            _ = MouseEventProccessor.Instance;
        }

        internal abstract void Raise(MouseEventType type);
    }

    /// <summary>
    /// Raises MouseEvent with its target, the component T on its object; handlers run in the
    /// order they were added.
    /// </summary>
    public class GenericMouseEvent<T> : MouseEventReceiver
    {
        public event UnityAction<T, MouseEventType> MouseEvent;

        protected virtual T Target
        {
            get { return GetComponent<T>(); }
        }

        internal override void Raise(MouseEventType type)
        {
            if (MouseEvent != null)
            {
                MouseEvent(Target, type);
            }
        }
    }

    /// <summary>
    /// Mouse events whose target is the object itself.
    /// </summary>
    public class MouseEventSystem : GenericMouseEvent<GameObject>
    {
        protected override GameObject Target
        {
            get { return gameObject; }
        }
    }

    /// <summary>
    /// Mouse events typed to the ObjectSequence on the object.
    /// </summary>
    public class SequenceMouseEvent : GenericMouseEvent<ObjectSequence>
    {
    }
}
