/*
 * Rotation for the L brick. Each call turns the piece 90 degrees about z, then applies a fixed
 * pattern of 0.8-unit shifts for the current orientation, cycling through orientations 0 to 3.
 */
using UnityEngine;

namespace PelsaDex.JumpyTetris
{
    public class LShapeTile : PuzzleTile
    {

        public override void RotateTile()
        {
            transform.Rotate(new Vector3(0, 0, 90));
            // Net shifts per step: at 0, one right and two down; at 1, two right and one up; at 2,
            // one left and two up; at 3, two left and one down. These sum to zero, so four
            // rotations end where they began.
            switch (orientation)
            {
                case 0:
                    //rotate once
                    ShiftTileRight();
                    ShiftTileDown();
                    ShiftTileDown();
                    orientation++;
                    break;
                case 1:
                    //rotate twice
                    ShiftTileRight();
                    ShiftTileRight();
                    ShiftTileUp();
                    orientation++;
                    break;
                case 2:
                    //rotate thrice
                    ShiftTileLeft();
                    ShiftTileUp();
                    ShiftTileUp();
                    orientation++;
                    break;
                case 3:
                    //rotate four
                    ShiftTileLeft();
                    ShiftTileLeft();
                    ShiftTileDown();
                    orientation = 0;


                    break;
            }
        }
    }
}
