using UnityEngine;

namespace EduUtils.Interface
{
    /// <summary>
    /// Base of every game manager: die ends the game with its result.
    /// </summary>
    public class MainGameScript : MonoBehaviour
    {
        /// <summary>
        /// 0 is FAIL, 1 is SUCCESS.
        /// </summary>
        public void die(int result)
        {
            die((MainManager.GAME_RESULT)result);
        }

        public void die(MainManager.GAME_RESULT result)
        {
            MainManager.GameOver(result);
        }
    }
}
