using UnityEngine;

namespace PelsaDex.JumpyTetris
{
    /// <summary>
    /// Sits on the trigger named "Lava"; the character reacts to that name, so this holds no logic.
    /// </summary>
    public class Lava : MonoBehaviour
    {
    }
}
