/*
 * Scene holder for the two side walls and the lava, which gameplay code reads.
 */
using UnityEngine;

namespace PelsaDex.JumpyTetris
{
    public class Environment : MonoBehaviour
    {
        public Wall wallLeft;
        public Wall wallRight;
        public Lava lava;
    }
}
