using UnityEngine;

/// <summary>
/// Persistent game state: the level chosen in the menu, the rewarded views of this session and the
/// ad removal bought in the store. On the first launch it writes the values the menu reads.
/// </summary>
public class GameManager : MonoBehaviour
{
    private static GameManager instance;

    // The level chosen in the menu, from 1. Static, so the Play scene reads it after the load.
    public static int Level = 1;
    // Rewarded videos watched this session; the rewarded buttons hide at three.
    public static int AdWatched = 0;

    public static GameManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameObject("GameManager").AddComponent<GameManager>();
            }
            return instance;
        }
    }

    void Awake()
    {
        // A duplicate arriving with a reloaded scene destroys itself, keeping the first instance.
        if (instance)
        {
            DestroyImmediate(gameObject);
        }
        else
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
            // First launch: level 1 open, vehicle 1 chosen, vehicles 2 to 12 locked, sound on and
            // the default driving settings. Saved values are kept.
            SetIntIfNew("Level", 1);
            SetIntIfNew("CurrentV", 1);
            SetStringIfNew("Sound", "On");
            SetStringIfNew("DrivingMode", "Default");
            SetStringIfNew("DrivingControl", "Arrows");
            for (int i = 2; i <= 12; i++)
            {
                SetStringIfNew("V" + i + "PurchasedOrNot", "No");
            }
        }
    }

    void SetIntIfNew(string key, int value)
    {
        if (!PlayerPrefs.HasKey(key))
        {
            PlayerPrefs.SetInt(key, value);
        }
    }

    void SetStringIfNew(string key, string value)
    {
        if (!PlayerPrefs.HasKey(key))
        {
            PlayerPrefs.SetString(key, value);
        }
    }

    /// <summary>
    /// True once the remove-ads purchase has completed; IAPPurchaserManager saves the flag.
    /// </summary>
    public bool IsAdRemoved()
    {
        return PlayerPrefs.GetString("AdsRemoved").Equals("Yes");
    }
}
