/*
 * Moves this wall sprite by two of its own heights toward the main camera. Every three seconds it
 * compares the camera's height with the sprite's vertical bounds and its pivot.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace PelsaDex.JumpyTetris
{
    public class Wall : MonoBehaviour
    {
        [HideInInspector]
        public SpriteRenderer renderer;

        float wallHeight;

        float repositionWallInterval;

        void Start()
        {
            renderer = GetComponent<SpriteRenderer>();
            // The height is read once from the sprite's drawn size, so later changes to that size
            // do not change how far the wall jumps.
            wallHeight = renderer.size.y;

            repositionWallInterval = 3f;

            StartCoroutine(RepositionWall());
        }

        private IEnumerator RepositionWall()
        {
            while (true)
            {
                var cameraPosY = Camera.main.transform.position.y;
                var selfPosY = transform.position.y;

                // The wall moves only when the camera is outside the sprite's vertical bounds.
                if (cameraPosY >= renderer.bounds.max.y || cameraPosY <= renderer.bounds.min.y)
                {
                    if (selfPosY > cameraPosY)
                    {
                        // Example: wallHeight 10, wall at y 50, camera at 40; 40 <= 40, so the
                        // wall moves down to 30.
                        if (cameraPosY <= selfPosY - wallHeight)
                            ShiftWallDown();
                    }
                    else if (cameraPosY > selfPosY + wallHeight)
                    {
                        ShiftWallUp();
                    }
                }

                // The check runs only once per interval, so the camera can move some way between
                // checks.
                yield return new WaitForSeconds(repositionWallInterval);
            }
        }

        private void ShiftWallUp()
        {
            transform.Translate(new Vector3(0, wallHeight * 2, 0));
        }

        private void ShiftWallDown()
        {
            transform.Translate(new Vector3(0, -wallHeight * 2, 0));
        }
    }
}
