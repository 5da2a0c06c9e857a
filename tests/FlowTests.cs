/*
 * These tests play the game through its screens: the main menu, play with the camera glide, pause
 * and resume, the score, game over and the second chance. Screens are read from the canvas
 * animator's "_in" flags. Timing is checked by running the host for set spans. Stored high scores
 * go through PlayerPrefs and paid chances through Store.paid, which the base class resets after
 * each test.
 */
using Billing;
using PelsaDex.JumpyTetris;
using UnityEngine;
using Xunit;

namespace Tests
{
    public class FlowTests : SceneTest
    {
        [Fact]
        public void StartShowsTheMainMenuWithTheCameraInItsIntroViewAndTheCharacterFrozen()
        {
            Host.Run(5);

            Assert.True(ScreenIn("MainMenu"));
            // Without a play command, five seconds leave the camera at its intro position, the
            // character at height 0.3 and no brick held.
            Assert.Equal(new Vector3(0, 1.5f, -5), Camera.main.transform.position);
            Assert.Equal(0.3f, character.transform.position.y);
            Assert.Null(brick);
            Assert.Contains(character.transform, scene.proCamera2D.CameraTargets);
        }

        [Fact]
        public void PlayGlidesTheCameraThenSpawnsABrickThenFreesTheCharacter()
        {
            Play(2.9f);
            Assert.True(ScreenIn("GameUI") && !ScreenIn("MainMenu"));
            // At 2.9 seconds the game screen is in but no brick exists yet.
            Assert.Null(brick);

            Host.Run(0.2f);
            Assert.Equal(4, Camera.main.transform.position.y, 2);
            Assert.Equal(-10, Camera.main.transform.position.z, 2);
            Assert.True(scene.proCamera2D.enabled);
            Assert.NotNull(brick);
            // By 3.1 seconds the camera has reached y 4 and z -10 and a brick is held, yet the
            // character has not left its start point.
            Assert.Equal(new Vector3(0, 0.3f, 0), character.transform.position);

            Host.Run(0.5f);
            // Half a second later the character has moved right and a bounce sound is logged.
            Assert.True(character.transform.position.x > 0);
            Assert.Contains("sound: bounce", Log());
        }

        [Fact]
        public void PauseFreezesTheCharacterAndTheCameraAndResumeRestoresThem()
        {
            Play(4);
            scene.Command("pause");
            Vector3 paused = character.transform.position;
            // A down command during pause must leave the brick held, which the parent check
            // confirms.
            scene.Command("down");
            Host.Run(1);

            Assert.True(ScreenIn("Pause") && ScreenIn("GameUI"));
            Assert.Equal(paused, character.transform.position);
            Assert.False(scene.proCamera2D.enabled);
            Assert.NotNull(brick.transform.parent);

            scene.Command("resume");
            Host.Run(0.2f);
            Assert.False(ScreenIn("Pause"));
            Assert.True(scene.proCamera2D.enabled);
            Assert.NotEqual(paused, character.transform.position);
        }

        [Fact]
        public void TheScoreIsTheGreatestHeightClimbed()
        {
            Play(1);
            // The character starts at 0.3, so placing it at 5.5 is a climb of 5.2 shown as "5 ft";
            // coming back down keeps the greatest height.
            Place(character.transform, 0, 5.5f);
            Host.Step();
            Assert.Equal("5 ft", scene.uiScore.scoreText.text);

            Place(character.transform, 0, 0.3f);
            Host.Step();
            Assert.Equal("5 ft", scene.uiScore.scoreText.text);
        }

        [Theory]
        [InlineData(10, false)]
        [InlineData(3, true)]
        public void GameOverShowsTheTitleTheScoreAndTheBestOrTheNewBestBanner(float best, bool newBest)
        {
            // The stored best is set before play, so the game-over screen compares against it.
            PlayerPrefs.SetFloat("HighScore", best);
            Play(1);
            // A climb of 7.5 shows "7"; against a best of 10 the old best is shown and kept,
            // against 3 the new-best banner shows and 7.5 is stored.
            ClimbAndDie(7.5f);

            Assert.True(ScreenIn("GameOver") && !ScreenIn("GameUI"));
            Assert.Equal("Burned by lava", scene.uiGameOver.gameOverTitle.text);
            Assert.Equal("7", scene.uiGameOver.score.text);
            Assert.Equal(newBest, scene.uiGameOver.newHighScoreText.activeSelf);
            Assert.Equal(!newBest, scene.uiGameOver.highScore.gameObject.activeSelf);
            if (!newBest)
                Assert.Equal("10", scene.uiGameOver.highScore.text);
            Assert.Equal(newBest ? 7.5f : best, PlayerPrefs.GetFloat("HighScore"), 1);
        }

        [Theory]
        [InlineData(5.9f, 0, false)]
        [InlineData(6.1f, 1, true)]
        [InlineData(6.1f, 2, false)]
        public void ASecondChanceIsOfferedFromSixFtWhileFewerThanTwoAreUsed(float height, int chancesUsed, bool offered)
        {
            // The used-chance count is set before play, and ClimbAndDie decides the height: 5.9
            // with none used gets no offer, 6.1 with one used gets one, 6.1 with two used gets
            // none.
            GameController.instance.playerChanceCount = chancesUsed;
            Play(1);
            ClimbAndDie(height);

            Assert.Equal(offered, scene.uiGameOver.btnReincarnateAd.activeSelf);
            Assert.Equal(offered, scene.uiGameOver.btnReincarnatePay.activeSelf);
            Assert.Equal(offered, Log().Contains("analytics: second_chance_offer"));
        }

        [Fact]
        public void ASecondChanceByAdBringsTheCharacterDownIntoPlay()
        {
            Play(3.1f);
            ClimbAndDie(6.5f);
            Host.Run(3);
            float cameraY = Camera.main.transform.position.y;
            // Three seconds after death the camera's height is read, and the ad command must put
            // the character 5 units above it while the status is still gameover.
            scene.Command("ad");

            Assert.Equal(1, GameController.instance.playerChanceCount);
            Assert.True(ScreenIn("GameUI"));
            Assert.Equal(cameraY + 5, character.transform.position.y, 2);
            Assert.Equal(GameStatus.gameover, GameManager.instance.gameStatus);

            // After 32 seconds play has resumed with the camera and collider back on, the
            // character below 2, and the score still 6 from before death.
            Host.Run(32);
            Assert.Equal(GameStatus.playing, GameManager.instance.gameStatus);
            Assert.True(scene.proCamera2D.enabled);
            Assert.True(character.GetComponent<SphereCollider>().enabled);
            Assert.True(character.transform.position.y < 2);
            Assert.Equal("6 ft", scene.uiScore.scoreText.text);
        }

        [Fact]
        public void ASecondChanceByPayIsGrantedOnlyWhenPaid()
        {
            Play(1);
            ClimbAndDie(6.5f);
            // While Store.paid is false the pay command neither counts a chance nor leaves the
            // game-over screen.
            scene.Command("pay");
            Assert.Equal(0, GameController.instance.playerChanceCount);
            Assert.True(ScreenIn("GameOver"));

            Store.paid = true;
            scene.Command("pay");
            Assert.Equal(1, GameController.instance.playerChanceCount);
            Assert.True(ScreenIn("GameUI"));
        }
    }
}
