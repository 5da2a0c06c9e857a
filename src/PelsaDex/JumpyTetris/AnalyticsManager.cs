/*
 * The last instance to wake is kept statically; through it, callers log a second-chance offer as a
 * custom analytics event.
 */
using UnityEngine;
using UnityEngine.Analytics;

namespace PelsaDex.JumpyTetris
{
    public class AnalyticsManager : MonoBehaviour
    {
        public static AnalyticsManager instance;

        void Awake()
        {
            instance = this;
        }

        public void ReportSecondChanceOffer()
        {
            Analytics.CustomEvent("second_chance_offer");
        }
    }
}
