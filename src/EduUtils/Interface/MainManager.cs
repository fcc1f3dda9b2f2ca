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
        /// The result of the game that ended last; null while none has ended.
        /// </summary>
        public static GAME_RESULT? Result { get; private set; }

        internal static void GameOver(GAME_RESULT result)
        {
            Result = result;
            Debug.Log("Game over: " + result);
        }
    }
}
