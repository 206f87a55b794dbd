using UnityEngine;

namespace Assets.Scripts.UI.Windows
{
    /// <summary>
    /// Scrolls the location's map sideways by dragging, when scrolling is permitted: the game
    /// camera moves against the drag.
    /// </summary>
    public class ScrollLoc : MonoBehaviour
    {
        private bool scrollperm;
        private bool pressed;

        public void SetScrollPerm(bool perm)
        {
            scrollperm = perm;
        }

        public void OnPress(bool press)
        {
            pressed = press && scrollperm;
        }

        public void OnDrag()
        {
            OnDrag(UICamera.currentTouch.delta);
        }

        void OnDrag(Vector2 delta)
        {
            if (pressed)
            {
                Main.cam.gameCamera.transform.SetLocalX(Main.cam.gameCamera.transform.localPosition.x - delta.x);
            }
        }

        public void OnDragEnd()
        {
            pressed = false;
        }
    }
}
