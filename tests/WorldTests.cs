/*
 * These tests let the world run: the character's bounce and its calls, a brick crushing the
 * character, walls moving up past the camera, and timeline clips that add or remove camera
 * targets. Sounds are counted in the captured log with regular expressions.
 */
using System;
using System.Linq;
using System.Text.RegularExpressions;
using Com.LuisPedroFonseca.ProCamera2D;
using UnityEngine;
using UnityEngine.Timeline;
using Xunit;

namespace Tests
{
    public class WorldTests : SceneTest
    {
        [Fact]
        public void TheCharacterBouncesTurnsBackAtAWallAndCallsEvery10Seconds()
        {
            Play(4);
            float farthest = 0;
            for (int i = 0; i < 301; i++)
            {
                Host.Step();
                // Over 301 steps the farthest x must fall between 3.2 and 3.8 and the final x must
                // be at least one unit short of it, so the character turned back.
                farthest = Math.Max(farthest, character.transform.position.x);
            }
            Assert.InRange(farthest, 3.2f, 3.8f);
            Assert.True(character.transform.position.x < farthest - 1);
            string log = Log();
            // Exactly one animal call and at least six bounces must be logged over those steps.
            Assert.Single(Regex.Matches(log, "sound: animal"));
            Assert.True(Regex.Matches(log, "sound: bounce").Count >= 6);
        }

        [Fact]
        public void AFallingBrickOnTheCharactersTopEndsTheGame()
        {
            Play(3.1f);
            scene.Command("down");
            Host.Run(0.5f);
            // The lowest of the falling brick's box colliders is found, and the character is
            // placed 0.35 under that cell's bottom.
            Bounds cell = brick.GetComponents<BoxCollider>().Select(c => c.bounds).OrderBy(b => b.min.y).First();
            Place(character.transform, cell.center.x, cell.min.y - 0.35f);
            Host.Run(0.1f);

            Assert.True(ScreenIn("GameOver"));
            Assert.Equal("Crushed by a brick", scene.uiGameOver.gameOverTitle.text);
            Assert.False(character.GetComponent<SphereCollider>().enabled);
        }

        [Fact]
        public void AWallLeapfrogsOnceTheCameraHasPassedIt()
        {
            Play(3.5f);
            scene.Command("pause");
            // The pause holds the game while the camera is moved to y 20, so only the walls react.
            Place(Camera.main.transform, 0, 20);
            Host.Run(3);
            // Three seconds later wall 0 must stand at 24 and wall 2 at 14.
            Assert.Equal(24, scene.walls[0].transform.position.y, 3);
            Assert.Equal(14, scene.walls[2].transform.position.y, 3);
        }

        [Fact]
        public void TimelineClipsAddThenRemoveTheCameraTarget()
        {
            var track = (PC2DAddOrRemoveCameraTargetTrack)scene.director.playableAsset.GetOutputTracks().Single();
            TimelineClip add = track.GetClips().Single();
            // The existing add clip is cut to one second and a remove clip is added from second
            // one, with the targets cleared first, so the character is added half a second in and
            // gone a second after.
            add.duration = 1;
            TimelineClip remove = track.CreateClip<PC2DAddOrRemoveCameraTargetClip>();
            remove.start = 1;
            var removeClip = (PC2DAddOrRemoveCameraTargetClip)remove.asset;
            removeClip.cameraTarget.exposedName = "cameraTarget";
            removeClip.template.action = PC2DAddOrRemoveCameraTarget.Remove;
            scene.proCamera2D.CameraTargets.Clear();
            scene.director.Play();
            Assert.Equal("Add Camera Target", add.displayName);
            Assert.Equal("Remove Camera Target", remove.displayName);

            Host.Run(0.5f);
            Assert.Equal(new[] { character.transform }, scene.proCamera2D.CameraTargets);
            Host.Run(1);
            Assert.Empty(scene.proCamera2D.CameraTargets);
        }
    }
}
