/*
 * Enumerates the two reincarnation methods: ad or pay.
 */
namespace PelsaDex.JumpyTetris
{
    public enum ReincarnateMethod { ad,pay}
}
