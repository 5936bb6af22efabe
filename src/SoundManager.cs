/*
 * Keeps one persistent music source and plays or mutes it through static methods, which read the
 * shared source and so need Awake to have run first.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public AudioClip title;
    public AudioClip ingame1;
    public AudioClip ingame2;
    public AudioClip camera;

    public static SoundManager Instance;

    private static AudioSource source01;

    void Awake()
    {
        // The object survives scene loads; only the first Awake sets Instance and the shared
        // source, and later copies are destroyed.
        DontDestroyOnLoad(gameObject);
        if (Instance == null)
        {
            // Instance is taken from the scene object named SoundManager, not from this component
            // directly.
            Instance = GameObject.Find("SoundManager").GetComponent<SoundManager>();
            source01 = Instance.GetComponent<AudioSource>();
        }
        else if (Instance != this)
        {
            Destroy(gameObject);
        }

    }
    /// <summary>
    /// Sets the volume to full or zero, stores the choice in isSoundOn, and logs the change.
    /// </summary>
    public static void ToggleSound(bool turnOn)
    {
        if (turnOn)
        {

            GAHelper.LogEvent("Sound - ON", "Tap");
            source01.volume = 1;
            RALVENIXGameConstants.isSoundOn = true;
        }

        else
        {
            GAHelper.LogEvent("Sound - OFF", "Tap");
            source01.volume = 0;
            RALVENIXGameConstants.isSoundOn = false;
        }

    }
    /// <summary>
    /// Mutes without changing the stored choice; turning sound back on restores full volume only if
    /// isSoundOn is true.
    /// </summary>
    public static void ToggleSoundLocal(bool turnOn)
    {
        if (turnOn)
        {
            if (RALVENIXGameConstants.isSoundOn)
            {
                GAHelper.LogEvent("Sound - ON", "Tap");
                source01.volume = 1;
            }
            else
            {
                GAHelper.LogEvent("Sound - OFF", "Tap");
                source01.volume = 0;
            }
        }

        else
        {
            GAHelper.LogEvent("Sound - OFF", "Tap");
            source01.volume = 0;
        }

    }




    /// <summary>
    /// Swaps the clip and restarts playback from the beginning; an unlisted value plays ingame1.
    /// </summary>
    public static void PlaySound(GameSounds gameSound)
    {
        switch (gameSound)
        {
            case GameSounds.title:
                source01.clip = Instance.title;
                break;
            case GameSounds.ingame1:
                source01.clip = Instance.ingame1;
                break;
            case GameSounds.ingame2:
                source01.clip = Instance.ingame2;
                break;
            case GameSounds.camera:
                source01.clip = Instance.camera;
                break;
            default:
                source01.clip = Instance.ingame1;
                break;

        }

        source01.Play();
    }
}
