/*
 * Contract for objects that can be paused and later resumed by calling Unpause.
 */
namespace PelsaDex.JumpyTetris
{
    public interface IPausableObject
    {
        void Pause();
        void Unpause();

    }
}
