/*
 * Enumerates the two causes of death a game can record: lava or brick.
 */
namespace PelsaDex.JumpyTetris
{
    public enum CauseOfDeath { dieByLava,dieByBrick}
}
