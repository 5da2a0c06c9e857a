using System.Collections.Generic;
using UnityEngine;

namespace PelsaDex.JumpyTetris
{
    /// <summary>
    /// Holds what the scripts share: the objects that pause, the environment and the second chances
    /// used.
    /// </summary>
    public class GameController : MonoBehaviour
    {
        public static GameController instance;

        public Environment environment;
        [HideInInspector]
        public List<IPausableObject> pauseableObjects = new List<IPausableObject>();
        [HideInInspector]
        public int playerChanceCount;

        void Awake()
        {
            instance = this;
        }
    }
}
