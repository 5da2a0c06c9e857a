/*
 * Enumerates the four sides: top, bottom, left and right.
 */
namespace PelsaDex.JumpyTetris
{
    public enum Side4 { top,bottom,left,right}
}
