// Stand-in for the Play Games service answering on a later frame: the answer reaches the game on the next engine frame.
using System;
using UnityEngine;

namespace GooglePlayGames.BasicApi.SavedGame
{
    internal sealed class LaterAnswer : MonoBehaviour
    {
        private Action answer;

        /// <summary>Runs the answer on the next frame; with no engine running there are no frames, so it runs at once.</summary>
        internal static void Post(Action answer)
        {
            if (!Engine.Running)
            {
                answer();
                return;
            }
            GameObject go = new GameObject("PlayGamesAnswer");
            DontDestroyOnLoad(go);
            go.AddComponent<LaterAnswer>().answer = answer;
        }

        void Update()
        {
            Destroy(gameObject);
            answer();
        }
    }
}
