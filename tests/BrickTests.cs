using System.Linq;
using System.Reflection;
using PelsaDex.JumpyTetris;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class BrickTests : SceneTest
    {
        /// <summary>
        /// Offsets are taken from the spawner's position, so the assertions compare how far the
        /// brick moved and not its world coordinates.
        /// </summary>
        Vector3 OnSpawner()
        {
            return brick.transform.position - scene.brickSpawner.transform.position;
        }

        [Fact]
        public void SwipesShiftTheHeldBrickAndDropItAfterWhichSwipesDoNothing()
        {
            Play(3.1f);
            Vector3 start = OnSpawner();
            scene.Command("left");
            // One left command shifts the held brick 0.8 units left; the third argument compares
            // to three decimal places.
            Assert.Equal(-0.8f, OnSpawner().x - start.x, 3);
            scene.Command("right");
            // After right undoes the left, the Swipe(5, -5) must leave x where it started, and the
            // brick must still have a parent, which marks it as held.
            scene.Swipe(5, -5);
            Assert.Equal(start.x, OnSpawner().x, 3);
            Assert.NotNull(brick.transform.parent);

            scene.Command("down");
            Vector3 dropped = brick.transform.position;
            // Once dropped the brick has no parent, and a later left and up must neither move it
            // sideways nor turn it.
            scene.Command("left");
            scene.Command("up");
            Assert.Null(brick.transform.parent);
            Assert.Equal(dropped.x, brick.transform.position.x);
            Assert.Equal(0, brick.transform.eulerAngles.z);
        }

        [Theory]
        [InlineData(0, 0, -0.8f)]
        [InlineData(1, 0, 0)]
        [InlineData(2, -1.6f, 0.8f)]
        [InlineData(3, 0.8f, -1.6f)]
        [InlineData(4, -1.6f, 0.8f)]
        [InlineData(5, -1.6f, 0.8f)]
        [InlineData(6, -2.4f, 0.8f)]
        public void EachShapeTurnsByItsRotateTileAndFourTurnsBringItBack(int shape, float x, float y)
        {
            Play(3.1f);
            // Reflection writes the theory's shape index into the spawner's private nextBrickIndex
            // field, then SpawnBrick is invoked and one Host.Step is run before the start offset
            // is read.
            typeof(BrickSpawner).GetField("nextBrickIndex", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(scene.brickSpawner, shape);
            scene.brickSpawner.Invoke("SpawnBrick", 0);
            Host.Step();
            Vector3 start = OnSpawner();
            scene.Command("up");
            // The x and y data give the shift caused by one up command for that shape, for example
            // shape 3 moves 0.8 right and 1.6 down.
            Assert.Equal(x, OnSpawner().x - start.x, 3);
            Assert.Equal(y, OnSpawner().y - start.y, 3);

            scene.Command("up");
            scene.Command("up");
            scene.Command("up");
            // Three more turns make four in all, so the brick must be back at its starting offset.
            Assert.Equal(start.x, OnSpawner().x, 3);
            Assert.Equal(start.y, OnSpawner().y, 3);
        }

        [Fact]
        public void AHeldBrickPushedPastAWallComesBackInside()
        {
            Play(3.1f);
            for (int i = 0; i < 6; i++)
                scene.Command("left");
            // Six left commands would carry the brick well past the wall, yet its sprite's left
            // edge must stay between -4 and -3.2.
            Assert.InRange(brick.GetComponent<SpriteRenderer>().bounds.min.x, -4, -3.2f);
        }

        [Fact]
        public void ASidewaysSwipeLeavesFourShadowsBehindTheBrickFor0Point3Seconds()
        {
            Play(3.1f);
            scene.Command("right");
            // Shadows are found as mesh renderers whose material name starts with "Transparent";
            // after a right move all four lie left of the brick's model.
            MeshRenderer[] shadows = Object.FindObjectsOfType<MeshRenderer>().Where(r => r.material.name.StartsWith("Transparent")).ToArray();
            Assert.Equal(4, shadows.Length);
            Assert.All(shadows, s => Assert.True(s.transform.position.x < brick.model.position.x));

            Host.Run(0.3f);
            // After 0.3 seconds every shadow renderer must be gone.
            Assert.DoesNotContain(Object.FindObjectsOfType<MeshRenderer>(), r => r.material.name.StartsWith("Transparent"));
        }

        [Fact]
        public void TheHelpLineHangsUnderTheCurrentBrick()
        {
            Play(3.1f);
            scene.Command("left");
            Bounds brickBounds = brick.GetComponent<SpriteRenderer>().bounds;
            Bounds line = scene.helpLine.GetComponent<SpriteRenderer>().bounds;
            // The line must be centred under the brick, as wide as it, with its top edge on the
            // brick's bottom edge.
            Assert.Equal(brickBounds.center.x, line.center.x, 3);
            Assert.Equal(brickBounds.size.x, line.size.x, 3);
            Assert.Equal(brickBounds.min.y, line.max.y, 3);
        }

        [Fact]
        public void ThePreviewShowsTheNextBrick()
        {
            // Seed 0 starts 5, 5, 5, 3: two draws earlier, the first brick and the next differ.
            Random.Range(0, 7);
            Random.Range(0, 7);
            Play(3.1f);
            // The preview sprite's name is compared with the brick's type name, so the two must
            // share a name for each shape.
            string next = scene.brickPreview.sprite.name;
            Assert.NotEqual(next, brick.GetType().Name);
            scene.Command("left");
            scene.Command("down");
            Host.Run(2);
            Assert.Equal(next, brick.GetType().Name);
        }

        [Fact]
        public void ADroppedBrickFallsStraightLocksWithAShakeAndASoundAndTheNextAppearsAboveIt()
        {
            Play(3.1f);
            scene.Command("left");
            scene.Command("left");
            PuzzleTile dropped = brick;
            float x = dropped.transform.position.x;
            scene.Command("down");
            Log();
            // The Log call before the run clears what was logged so far, so the later log holds
            // only what the drop caused.
            Host.Run(2);

            Assert.True(dropped.brickTouchGround && dropped.GetComponent<Rigidbody>().isKinematic);
            Assert.Equal(x, dropped.transform.position.x);
            // The brick lands with its sprite bottom between -0.3 and 0; a new brick must already
            // be held at the dropped brick's x.
            Assert.InRange(dropped.GetComponent<SpriteRenderer>().bounds.min.y, -0.3f, 0);
            string log = Log();
            Assert.Contains("shake: BrickDrop", log);
            Assert.Contains("sound: drop", log);
            Assert.NotSame(dropped, brick);
            Assert.Equal(x, brick.transform.position.x);
        }

        [Fact]
        public void AGroundPieceLocksOnTheGroundAndBuildNewBasePutsOneBelowTheSpawner()
        {
            Place(character.transform, 0, 50);
            // A copy of the spawner's ground piece is dropped from y 3.
            GameObject piece = Object.Instantiate(scene.brickSpawner.deployableGround.gameObject, new Vector3(0, 3, 0), Quaternion.identity);
            Host.Run(1.5f);
            float y = piece.transform.position.y;
            Host.Run(1);
            // The height read after 1.5 seconds must not change over the next second, so the piece
            // has settled by then.
            Assert.Equal(y, piece.transform.position.y);
            Assert.InRange(y, 0.1f, 0.4f);
            Assert.True(piece.GetComponent<Rigidbody>().isKinematic);
            string log = Log();
            Assert.Contains("shake: GroundDrop", log);
            Assert.Contains("sound: groundDrop", log);

            scene.brickSpawner.BuildNewBase();
            // BuildNewBase must leave a ground piece exactly one unit below the spawner.
            Assert.Contains(Object.FindObjectsOfType<DeployableGround>(), g => g.transform.position.y == scene.brickSpawner.transform.position.y - 1);
        }
    }
}
