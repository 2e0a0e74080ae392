using UnityEngine;

/// <summary>
/// Opens the store pages behind the rate and more-games buttons.
/// </summary>
public class FeedbackMoreGamesGenericShareManager : MonoBehaviour
{
    private static FeedbackMoreGamesGenericShareManager instance;

    public static FeedbackMoreGamesGenericShareManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameObject("FeedbackMoreGamesGenericShareManager").AddComponent<FeedbackMoreGamesGenericShareManager>();
            }
            return instance;
        }
    }

    // The game's own store page, where players rate it.
    public void OpenFeedback()
    {
        Application.OpenURL("market://details?id=com.example.stunt.car.driving");
    }

    // The publisher's page with its other games.
    public void OpenMoreGames()
    {
        Application.OpenURL("market://search?q=pub:Example+Games");
    }
}
