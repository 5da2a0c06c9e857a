using UnityEngine;

namespace PelsaDex.JumpyTetris
{
    /// <summary>
    /// Hangs under the current brick, as wide as it, to show the column it falls in.
    /// </summary>
    public class HelpLine : MonoBehaviour
    {
        SpriteRenderer spriteRenderer;

        void Start()
        {
            spriteRenderer = GetComponent<SpriteRenderer>();
        }

        public void RepositionHelpLine(SpriteRenderer brick)
        {
            Bounds bounds = brick.bounds;
            spriteRenderer.size = new Vector2(bounds.size.x, spriteRenderer.size.y);
            transform.position = new Vector3(bounds.center.x, bounds.min.y - spriteRenderer.size.y / 2, transform.position.z);
        }
    }
}
