// Replaces the Niobium Studios Daily Rewards package types the game uses: the rewards window and the world-clock reply.
using System;
using UnityEngine;

namespace NiobiumStudios
{
    // The daily rewards window; the game only shows and hides its canvas.
    public class DailyRewardsInterface : MonoBehaviour
    {
        public Canvas canvas;
    }

    // The time server's reply, read with JsonUtility; currentDateTime has the form yyyy-MM-dd'T'HH:mmzzz.
    [Serializable]
    public class WorldClock
    {
        public string currentDateTime;
    }
}
