/*
 * Keeps one persistent music player that plays random BgMusic clips back to back, with a second
 * source for button and upgrade sounds; other scripts reach it through Instance.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    private static SoundManager instance;
    public AudioClip[] BgMusic;
    public AudioClip BtnSfx, UpgradeSfx;
    public AudioSource ASource;
    public AudioSource SfxASource;

    public static SoundManager Instance
    {
        get
        {
            if (instance == null)
            {
                instance = new GameObject("GameManager").AddComponent<SoundManager>();
                Debug.Log("Instance is null new added");
            }
            return instance;
        }
    }

    void Awake()
        {
        // A copy arriving with a reloaded scene is destroyed, so the first instance and its music
        // keep playing.
        if (instance)
        {
            DestroyImmediate(gameObject);
        }
            else 
            {
                instance = this;
                DontDestroyOnLoad(gameObject);
                // The int overload of Random.Range excludes the maximum, so any clip can be
                // picked, and the same clip may play twice in a row.
                ASource.clip = BgMusic[Random.Range(0, BgMusic.Length)];
                ASource.Play();
            }
        }

    // Update is called once per frame
    void Update()
    {
        if (!ASource.isPlaying)
        {
            PlayNextRandom();
        }
    }

    void PlayNextRandom()
    {
        ASource.clip = BgMusic[Random.Range(0, BgMusic.Length)];
        ASource.Play();
    }

    public void Volume(float vol)
    {
        ASource.volume = vol;
    }

    public void PlaySfx(string sfxname)
    {
        // Stopping first makes the source restart for the new sound; any name other than Btn plays
        // the upgrade clip.
        if (SfxASource.isPlaying)
        {
            SfxASource.Stop();
        }
        if (sfxname.Equals("Btn"))
        {
            SfxASource.clip = BtnSfx;
        }
        else
        {
            SfxASource.clip = UpgradeSfx;
        }
        SfxASource.Play();
    }
}
