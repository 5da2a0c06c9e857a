/*
 * Drives which UI panel is visible by setting four bool parameters on this object's Animator, one
 * each for main menu, game UI, pause and game over. ShowMainMenu, ShowGameUI and ShowGameOver each
 * set their own flag and clear the other three, so those screens replace one another. ShowPause
 * and HidePause touch only the pause flag, plus game over when showing, and leave the underlying
 * screen's flag as it was. The game-over overload and UpdateReincarnateButtonOption hand their
 * work on to the linked UiGameOver.
 */
using UnityEngine;

namespace PelsaDex.JumpyTetris
{
    public class UiCanvas : MonoBehaviour
    {
        private Animator anim;

        /// <summary>
        /// Each parameter name is hashed once per instance, so each SetBool call skips a string
        /// lookup.
        /// </summary>
        private int mainMenu_in_hash = Animator.StringToHash("MainMenu_in");
        private int gameUI_in_hash = Animator.StringToHash("GameUI_in");
        private int pause_in_hash = Animator.StringToHash("Pause_in");
        private int gameOver_in_hash = Animator.StringToHash("GameOver_in");

        public UiGameOver uiGameover;

        private void Start()
        {
            // The Animator is only fetched here, so calling any Show or Hide method before Start
            // finds it null.
            anim = GetComponent<Animator>();
        }

        public void ShowMainMenu()
        {
            anim.SetBool(mainMenu_in_hash, true);
            anim.SetBool(gameUI_in_hash, false);
            anim.SetBool(pause_in_hash, false);
            anim.SetBool(gameOver_in_hash, false);
        }

        public void HideMainMenu()
        {
            anim.SetBool(mainMenu_in_hash, false);
        }

        public void ShowGameUI()
        {
            anim.SetBool(mainMenu_in_hash, false);
            anim.SetBool(gameUI_in_hash, true);
            anim.SetBool(pause_in_hash, false);
            anim.SetBool(gameOver_in_hash, false);
        }

        public void ShowPause()
        {
            // Game UI is left as it was, so pause can sit over whatever screen was already shown.
            anim.SetBool(pause_in_hash, true);
            anim.SetBool(gameOver_in_hash, false);
        }

        public void HidePause()
        {
            anim.SetBool(pause_in_hash, false);
        }

        public void ShowGameOver()
        {
            anim.SetBool(mainMenu_in_hash, false);
            anim.SetBool(gameUI_in_hash, false);
            anim.SetBool(pause_in_hash, false);
            anim.SetBool(gameOver_in_hash, true);
        }

        public void ShowGameOver(string title, bool newHighscore)
        {
            anim.SetBool(mainMenu_in_hash, false);
            anim.SetBool(gameUI_in_hash, false);
            anim.SetBool(pause_in_hash, false);
            anim.SetBool(gameOver_in_hash, true);
            // The panel's text and highscore lines are filled in after its flag is set.
            uiGameover.SetGameOverContent(title, newHighscore);
        }

        public void UpdateReincarnateButtonOption()
        {
            uiGameover.UpdateReincarnateButtonOption();
        }
    }
}
