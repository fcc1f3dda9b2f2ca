using UnityEngine;

namespace EduUtils.Interface
{
    /// <summary>
    /// Receives the result a game ends with, keeps it and logs it for the host.
    /// </summary>
    public static class MainManager
    {
        public enum GAME_RESULT
        {
            FAIL,
            SUCCESS
        }

        /// <summary>
        /// The result the game ended with; null while it plays (the host clears it when it starts a game).
        /// </summary>
        public static GAME_RESULT? Result { get; set; }

        /// <summary>The first result stands: the game has ended, and a later one is ignored.</summary>
        internal static void GameOver(GAME_RESULT result)
        {
            if (Result != null)
                return;
            Result = result;
            Debug.Log("Game over: " + result);
        }
    }
}
