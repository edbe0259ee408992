// Stand-in for UnityMegaIntegration's dialogue box: it prints the box it would show.
using System;
using UnityEngine;

namespace UnityMegaIntegration
{
    public class DialogueManager : MonoBehaviour
    {
        public static DialogueManager Instance;

        GameObject canvas;
        //-------------------------------------------------------
        void Awake()
        {
            Instance = this;
        }
        //-------------------------------------------------------
        public void setCanvas(GameObject canvas)
        {
            this.canvas = canvas;
        }
        //-------------------------------------------------------
        public void ShowDialogueBox(string title, string message, string ok, string accept)
        {
            Console.WriteLine("Dialogue on " + canvas.name + ": " + title + ": " + message + " [" + ok + "] [" + accept + "]");
        }
    }

    // Stand-in for the kit's leaderboard challenge: nothing in the game creates one.
    public class PlayservicesChallenge : MonoBehaviour
    {
        public void AddCurrentPlayerScore()
        {
            Console.WriteLine("Challenge: the current player's score is added");
        }
    }
}
