/*
 * Contract for UI buttons, whose implementers act when Clicked is called.
 */
namespace PelsaDex.JumpyTetris
{
    public interface IUiButton
    {
        void Clicked();
    }
}
