/*
 * Rotation for the reversed Z brick. Each call turns the piece 90 degrees about z, then applies a
 * fixed pattern of 0.8-unit shifts for the current orientation, cycling through orientations 0 to
 * 3.
 */
using UnityEngine;

namespace PelsaDex.JumpyTetris
{
    public class ZReverseShapeTile : PuzzleTile
    {

        public override void RotateTile()
        {
            transform.Rotate(new Vector3(0, 0, 90));
            // Net shifts per step: at 0, three left and one up; at 1, three down; at 2, two right;
            // at 3, two up and one right. The totals cancel, so four rotations leave the position
            // unchanged.
            switch (orientation)
            {
                case 0:
                    ShiftTileLeft();
                    ShiftTileLeft();
                    ShiftTileLeft();
                    ShiftTileUp();
                    orientation++;
                    break;
                case 1:
                    //rotate twice
                    ShiftTileDown();
                    ShiftTileDown();
                    ShiftTileDown();

                    orientation++;
                    break;
                case 2:
                    //rotate thrice
                    ShiftTileRight();
                    ShiftTileRight();
                   
                    orientation++;
                    break;
                case 3:
                    //rotate four

                    ShiftTileUp();
                    ShiftTileUp();
                    ShiftTileRight();
                    orientation = 0;


                    break;
            }
        }
    }
}
