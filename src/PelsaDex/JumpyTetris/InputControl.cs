using UnityEngine;

namespace PelsaDex.JumpyTetris
{
    /// <summary>
    /// Turns a press and release of the mouse button, which a touch also raises, into a swipe along
    /// its larger axis for swipeListener.
    /// </summary>
    public class InputControl : MonoBehaviour
    {
        [HideInInspector]
        public ISwipeListener swipeListener;
        /// <summary>
        /// A shorter move, in pixels, is noSwipe.
        /// </summary>
        public float minSwipeDistance = 20;

        Vector3 pressPosition;

        void Update()
        {
            if (Input.GetMouseButtonDown(0))
            {
                pressPosition = Input.mousePosition;
            }
            else if (Input.GetMouseButtonUp(0) && swipeListener != null)
            {
                swipeListener.GetSwipe(GetSwipeDirection(Input.mousePosition - pressPosition));
            }
        }

        SwipeDirection GetSwipeDirection(Vector2 swipe)
        {
            if (swipe.magnitude < minSwipeDistance)
                return SwipeDirection.noSwipe;
            if (Mathf.Abs(swipe.x) > Mathf.Abs(swipe.y))
                return swipe.x > 0 ? SwipeDirection.right : SwipeDirection.left;
            return swipe.y > 0 ? SwipeDirection.up : SwipeDirection.down;
        }
    }
}
