/*
 * Contract for objects that receive a swipe direction; the enum adds noSwipe alongside the four
 * directions.
 */
namespace PelsaDex.JumpyTetris
{
    public interface ISwipeListener
    {
        void GetSwipe(SwipeDirection swipeDirection);
    }

    public enum SwipeDirection { up, down, left, right, noSwipe }
}
