using UnityEngine;

namespace PelsaDex.JumpyTetris
{
    /// <summary>
    /// The score is the greatest height in world units, shown as ft, that the character has climbed
    /// above where it started. A second chance goes on with the same score.
    /// </summary>
    public class ScoreManager : MonoBehaviour
    {
        public static ScoreManager instance;

        public Character character;
        public UiScore uiScore;

        float startPosY;
        float score;

        void Awake()
        {
            instance = this;
        }

        void Start()
        {
            startPosY = character.transform.position.y;
            uiScore.SetScore(score);
        }

        void Update()
        {
            if (GameManager.instance.gameStatus != GameStatus.playing)
                return;
            float height = character.transform.position.y - startPosY;
            if (height > score)
            {
                score = height;
                uiScore.SetScore(score);
            }
        }

        public float GetScore()
        {
            return score;
        }

        public float GetHighScore()
        {
            return PlayerPrefs.GetFloat("HighScore", 0);
        }

        /// <summary>
        /// Keeps the score as the best when it beats it, and tells whether it did.
        /// </summary>
        public bool SaveHighScore()
        {
            if (score <= GetHighScore())
                return false;
            PlayerPrefs.SetFloat("HighScore", score);
            PlayerPrefs.Save();
            return true;
        }
    }
}
