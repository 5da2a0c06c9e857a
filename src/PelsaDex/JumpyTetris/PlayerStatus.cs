/*
 * Enumerates the three player states: alive, die and reincarnating.
 */
namespace PelsaDex.JumpyTetris
{
    public enum PlayerStatus { alive,die, reincarnating}
}
