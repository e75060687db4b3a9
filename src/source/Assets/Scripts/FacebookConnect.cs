using UnityEngine;
using System.Collections.Generic;
using Facebook.Unity;

// singleton class, keeps the player's facebook session
public class FacebookConnect : MonoBehaviour
{
    public static FacebookConnect instance;
    // set by the facebook login
    public bool isConnected;

    public void Awake()
    {
        // The last Awake wins; InGame.Step reads instance, so the scene must be loaded first.
        instance = this;
    }

    // posts the user's score to the graph api
    public void SendScore(int score)
    {
        FB.API("/me/scores", HttpMethod.POST, new Dictionary<string, string> { { "score", score.ToString() } });
    }
}
