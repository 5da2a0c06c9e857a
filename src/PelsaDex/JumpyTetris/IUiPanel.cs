namespace PelsaDex.JumpyTetris
{
    /// <summary>
    /// A panel of the UI canvas. It declares no members.
    /// </summary>
    public interface IUiPanel
    {
    }
}
