/*
 * Shows a score as a whole number followed by " ft". The fraction is dropped, so 12.7 shows as "12
 * ft".
 */
using UnityEngine;
using TMPro;

namespace PelsaDex.JumpyTetris
{
    public class UiScore : MonoBehaviour
    {
        public TextMeshProUGUI scoreText;

        public void SetScore(float score)
        {
            scoreText.SetText("" + (int)score + " ft");
        }
    }
}
