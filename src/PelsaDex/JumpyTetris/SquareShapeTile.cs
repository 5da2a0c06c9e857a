/*
 * Square brick: turning it changes nothing, so RotateTile is empty.
 */
using UnityEngine;

namespace PelsaDex.JumpyTetris
{
    public class SquareShapeTile : PuzzleTile
    {

        public override void RotateTile()
        {

        }
    }
}
