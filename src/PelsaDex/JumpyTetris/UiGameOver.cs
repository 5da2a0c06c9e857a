/*
 * Fills the game-over panel and decides whether to offer the reincarnate buttons.
 * SetGameOverContent shows the title and current score, plus either the stored highscore or a
 * new-highscore marker. The highscore and score both come from ScoreManager.instance.
 * UpdateReincarnateButtonOption reads the score and GameController.instance.playerChanceCount and
 * turns all three reincarnate objects on or off together. Each time they are turned on, a
 * second-chance offer is reported to AnalyticsManager.
 */
using UnityEngine;
using TMPro;

namespace PelsaDex.JumpyTetris
{
    public class UiGameOver : MonoBehaviour, IUiPanel
    {
        public TextMeshProUGUI gameOverTitle;
        public TextMeshProUGUI score;
        public TextMeshProUGUI highScore;
        public GameObject highScoreText;
        public GameObject newHighScoreText;
        public GameObject btnReincarnateAd;
        public GameObject btnReincarnatePay;
        public GameObject btnReincarnateText;

        public void SetGameOverContent(string title, bool newHighscore)
        {
            gameOverTitle.SetText(title);

            // A new highscore hides the label and the value and shows only the marker. Otherwise
            // the stored highscore is shown.
            if (newHighscore)
            {
                highScoreText.SetActive(false);
                highScore.gameObject.SetActive(false);
                newHighScoreText.SetActive(true);
            }
            else
            {
                highScoreText.SetActive(true);
                highScore.gameObject.SetActive(true);
                newHighScoreText.SetActive(false);
                // The (int) cast drops any fraction before the value is shown.
                highScore.SetText("" + (int)ScoreManager.instance.GetHighScore());
            }

            score.SetText("" + (int)ScoreManager.instance.GetScore());
        }

        public void UpdateReincarnateButtonOption()
        {
            // The score is cut to a whole number before the test: 5.9 becomes 5, so no offer is
            // made; 6.0 passes on to the chance-count checks.
            if ((int)ScoreManager.instance.GetScore() < 6)
            {
                DisableReincarnateButtonOption();
            }
            else if (GameController.instance.playerChanceCount <= 1)
            {
                // With a score of 6 or more, a chance count of 1 or less shows the offer and 2 or
                // more hides it.
                EnableReincarnateButtonOption();
            }
            else if (GameController.instance.playerChanceCount >= 2)
            {
                DisableReincarnateButtonOption();
            }
        }

        private void EnableReincarnateButtonOption()
        {
            btnReincarnateAd.SetActive(true);
            btnReincarnatePay.SetActive(true);
            btnReincarnateText.SetActive(true);
            // The report runs on every enabling call, so calling this method again reports the
            // offer again.
            AnalyticsManager.instance.ReportSecondChanceOffer();
        }

        private void DisableReincarnateButtonOption()
        {
            btnReincarnateAd.SetActive(false);
            btnReincarnatePay.SetActive(false);
            btnReincarnateText.SetActive(false);
        }

    }
}
