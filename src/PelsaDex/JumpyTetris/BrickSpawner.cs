/*
 * Spawns falling puzzle bricks above the play area and hands each new brick to input.
 * StartOperation picks the first brick, records the spawner's height relative to the camera's game
 * position, and spawns that brick three seconds later. From then on LateUpdate keeps the spawner
 * at that offset from the main camera. Each brick reports its landing through
 * LastBrickTouchGround, which moves the spawner over the brick and spawns the next one, whose
 * index was already chosen and shown in the preview.
 */
using UnityEngine;

namespace PelsaDex.JumpyTetris
{
    public class BrickSpawner : MonoBehaviour, IStartableObject
    {
        public GameCamera gameCamera;
        public PuzzleTile[] bricks;
        public InputControl inputControl;
        public UiBrickPreview uiBrickPreview;
        public HelpLine helpLine;
        public DeployableGround deployableGround;
        /// <summary>
        /// Brick currently under the player's control; the help line is repositioned to it every
        /// frame.
        /// </summary>
        PuzzleTile lastBrick;

        int nextBrickIndex;

        float posCameraOffsetY;
        bool updatePosY;

        bool isOperationRunning;


        void Update()
        {
            if (lastBrick != null)
            {

                helpLine.RepositionHelpLine(lastBrick.GetComponent<SpriteRenderer>());
            }

        }
        void LateUpdate()
        {
            if (updatePosY)
            {
                transform.position = new Vector3(transform.position.x, Camera.main.transform.position.y + posCameraOffsetY, transform.position.z);
            }
        }

        public void LastBrickTouchGround()
        {
            transform.position = new Vector3(lastBrick.transform.position.x, transform.position.y, transform.position.z);
            SpawnBrick();
        }
        void SpawnBrick()
        {
            PuzzleTile newBrick = Instantiate(bricks[nextBrickIndex].gameObject, transform.position, bricks[nextBrickIndex].transform.rotation).GetComponent<PuzzleTile>();
            newBrick.transform.SetParent(transform);
            newBrick.brickSpawner = this;
            inputControl.swipeListener = newBrick;
            lastBrick = newBrick;
            // The next brick is chosen one step ahead so the preview can show it. The integer
            // overload of Random.Range excludes bricks.Length, so the index always stays in range.
            nextBrickIndex = Random.Range(0, bricks.Length);
            uiBrickPreview.SetBrickPreview(nextBrickIndex);


        }

        public void BuildNewBase()
        {
            Vector3 spawnPos = new Vector3(0, transform.position.y - 1, transform.position.z);
            DeployableGround dg = Instantiate(deployableGround.gameObject, spawnPos, deployableGround.transform.rotation).GetComponent<DeployableGround>();
            Destroy(dg);
        }

        public void StartOperation(bool reset = true)
        {
            // Guard so that a second start does not queue another delayed spawn.
            if (isOperationRunning) return;
            isOperationRunning = true;
            nextBrickIndex = Random.Range(0, bricks.Length);
            posCameraOffsetY = transform.position.y - gameCamera.gamePosition.y;
            updatePosY = true;
            Invoke("SpawnBrick", 3);
        }

        public void StopOperation()
        {
            isOperationRunning = false;
        }
    }
}
