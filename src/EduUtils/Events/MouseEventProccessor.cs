using UnityEngine;

namespace EduUtils.Events
{
    /// <summary>
    /// Reads the left mouse button each frame and raises the mouse events on the object whose
    /// enabled collider is under the mouse. One per scene, made on first use.
    /// </summary>
    public class MouseEventProccessor : MonoBehaviour
    {
        private static MouseEventProccessor instance;

        /// <summary>
        /// When set, ENTER and EXIT are raised as the object under the mouse changes.
        /// </summary>
        public bool captureMouseMouveEvents;

        private GameObject pressed;
        private GameObject hovered;

        /// <summary>
        /// Made again when its object was destroyed with the scene.
        /// </summary>
        public static MouseEventProccessor Instance
        {
            get
            {
                if (instance == null)
                {
                    instance = new GameObject("MouseEventProccessor").AddComponent<MouseEventProccessor>();
                }
                return instance;
            }
        }

        private void Update()
        {
            bool down = Input.GetMouseButtonDown(0);
            bool up = Input.GetMouseButtonUp(0);
            if (!down && !up && !captureMouseMouveEvents)
            {
                return;
            }

            GameObject under = ObjectUnderMouse();
            if (down)
            {
                pressed = under;
                Raise(under, MouseEventType.DOWN);
            }
            if (up)
            {
                Raise(under, MouseEventType.LeftClickUp);
                if (under == pressed)
                {
                    Raise(under, MouseEventType.CLICK);
                }
                pressed = null;
            }
            if (captureMouseMouveEvents && under != hovered)
            {
                Raise(hovered, MouseEventType.EXIT);
                hovered = under;
                Raise(under, MouseEventType.ENTER);
            }
        }

        private static GameObject ObjectUnderMouse()
        {
            RaycastHit2D hit = Physics2D.Raycast(Camera.main.ScreenToWorldPoint(Input.mousePosition), Vector2.zero);
            return hit ? hit.collider.gameObject : null;
        }

        private static void Raise(GameObject target, MouseEventType type)
        {
            if (target == null)
            {
                return;
            }
            foreach (MouseEventReceiver receiver in target.GetComponents<MouseEventReceiver>())
            {
                receiver.Raise(type);
            }
        }
    }
}
