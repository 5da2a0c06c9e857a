/*
 * Rotation for the line brick. Each call turns the piece 90 degrees about z and applies small
 * 0.8-unit corrections per orientation.
 */
using UnityEngine;

namespace PelsaDex.JumpyTetris
{
    public class LineShapeTile : PuzzleTile
    {

        public override void RotateTile()
        {
            transform.Rotate(new Vector3(0, 0, 90));
            // Net shifts: at 0, one down; at 1, none; at 2, one right; at 3, one up and one left.
            // These cancel out over a full cycle.
            switch (orientation)
            {
                case 0:
                    //rotate once
                    ShiftTileDown();
                    orientation++;
                    break;
                case 1:
                    //rotate twice
                    orientation++;
                    break;
                case 2:
                    //rotate thrice
                    ShiftTileRight();
                    orientation++;
                    break;
                case 3:
                    //rotate four
                    ShiftTileUp();
                    ShiftTileLeft();
                    orientation = 0;

                    break;
            }
        }
    }
}
