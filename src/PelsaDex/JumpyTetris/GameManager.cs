using UnityEngine;
using UnityEngine.Advertisements;
using Billing;

namespace PelsaDex.JumpyTetris
{
    /// <summary>
    /// Runs the game flow. The steps that a UI button calls are ignored outside the status they
    /// belong to.
    /// </summary>
    public class GameManager : MonoBehaviour
    {
        public static GameManager instance;

        public UiCanvas uiCanvas;
        public GameCamera gameCamera;
        public BrickSpawner brickSpawner;
        public Character character;

        [HideInInspector]
        public GameStatus gameStatus;

        void Awake()
        {
            instance = this;
        }

        public void Play()
        {
            if (gameStatus != GameStatus.idle) return;
            uiCanvas.ShowGameUI();
            gameStatus = GameStatus.playing;
            gameCamera.StartOperation();
            brickSpawner.StartOperation();
            character.StartOperation();
        }

        public void Pause()
        {
            if (gameStatus != GameStatus.playing) return;
            gameStatus = GameStatus.pause;
            uiCanvas.ShowPause();
            foreach (IPausableObject pausableObject in GameController.instance.pauseableObjects)
                pausableObject.Pause();
        }

        public void Resume()
        {
            if (gameStatus != GameStatus.pause) return;
            gameStatus = GameStatus.playing;
            uiCanvas.HidePause();
            foreach (IPausableObject pausableObject in GameController.instance.pauseableObjects)
                pausableObject.Unpause();
        }

        public void GameOver()
        {
            gameStatus = GameStatus.gameover;
            // The camera stops following, so that a second chance places the character above the
            // stack and not above its falling body.
            gameCamera.Pause();
            string title = character.causeOfDeath == CauseOfDeath.dieByLava ? "Burned by lava" : "Crushed by a brick";
            uiCanvas.ShowGameOver(title, ScoreManager.instance.SaveHighScore());
            uiCanvas.UpdateReincarnateButtonOption();
        }

        /// <summary>
        /// Whether a second chance is offered is up to UiGameOver's buttons.
        /// </summary>
        public void Reincarnate(ReincarnateMethod method)
        {
            if (gameStatus != GameStatus.gameover) return;
            if (method == ReincarnateMethod.ad)
                Advertisement.Show("rewardedVideo", new ShowOptions { resultCallback = AdResult });
            else
                Store.Purchase("second_chance", PurchaseResult);
        }

        void AdResult(ShowResult result)
        {
            if (result == ShowResult.Finished)
                GrantSecondChance();
        }

        void PurchaseResult(bool paid)
        {
            if (paid)
                GrantSecondChance();
        }

        /// <summary>
        /// The status stays gameover while the character drifts down, so that it does not bounce
        /// before its touchdown.
        /// </summary>
        void GrantSecondChance()
        {
            GameController.instance.playerChanceCount++;
            uiCanvas.ShowGameUI();
            character.Reincarnate();
        }

        public void Reincarnated()
        {
            gameStatus = GameStatus.playing;
            gameCamera.Unpause();
        }
    }
}
