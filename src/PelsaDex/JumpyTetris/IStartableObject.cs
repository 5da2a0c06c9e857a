/*
 * Contract for starting and stopping an object's operation; callers that omit reset pass true.
 */
namespace PelsaDex.JumpyTetris
{
    public interface IStartableObject
    {
        void StartOperation(bool reset = true);
        void StopOperation();
    }
}
