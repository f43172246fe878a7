/*
 * Persists the music and timer switches in PlayerPrefs and shows the matching on and off objects.
 * Each flag is read lazily on first access, defaulting to on, and written back with an immediate
 * save; the button handlers set a flag and then call Start to refresh the display.
 */
using UnityEngine;

public class SettingsUI : MonoBehaviour
{
    private static bool _initTimerDone;
    private static bool _timer;

    public static bool MusicActive
    {
        get
        {
            // Reads storage only on first access; later reads return the cached field, and a
            // missing key counts as on.
            if (!_initMusicDone)
            {
                _music = PlayerPrefs.GetInt("MusicActive", 1) == 1;
                _initMusicDone = true;
            }
            return _music;
        }
        private set
        {
            if (value) PlayerPrefs.SetInt("MusicActive", 1);
            else PlayerPrefs.SetInt("MusicActive", 0);

            _music = value;
            PlayerPrefs.Save();
        }
    }

    public static bool TimerActive
    {
        get
        {
            if (!_initTimerDone)
            {
                _timer = PlayerPrefs.GetInt("TimerActive", 1) == 1;
                _initTimerDone = true;
                Debug.LogWarning("TimerActive " + _timer);
            }
            return _timer;
        }
        // Updates the cache as well as the stored value, so the getter need not read it again.
        private set
        {
            if (value) PlayerPrefs.SetInt("TimerActive", 1);
            else PlayerPrefs.SetInt("TimerActive", 0);

            _timer = value;
            PlayerPrefs.Save();
        }
    }

    public GameObject SoundEnabled;
    public GameObject SoundDisabled;
    public GameObject TimerEnabled;
    public GameObject TimerDisabled;

    private static bool _initMusicDone;
    private static bool _music;

    /// <summary>
    /// Also called by each handler to redraw both pairs of indicator objects and pass the music
    /// setting to SoundManager.
    /// </summary>
    private void Start()
    {
        SoundEnabled.SetActive(MusicActive);
        SoundDisabled.SetActive(!MusicActive);
        SoundManager.SetMusic(MusicActive);
        TimerEnabled.SetActive(TimerActive);
        TimerDisabled.SetActive(!TimerActive);
    }

    public void ActivateSound()
    {
        MusicActive = true;
        Start();
        SoundManager.Play(SoundManager.Sounds.ButtonClick);
    }

    public void DeactivateSount()
    {
        MusicActive = false;
        Start();
        SoundManager.Play(SoundManager.Sounds.ButtonClick);
    }

    public void ActivateTimer()
    {
        TimerActive = true;
        Start();
        SoundManager.Play(SoundManager.Sounds.ButtonClick);
        // Lets a shape already in play react to the new timer setting.
        if (Shape.Instance)
        {
            Shape.Instance.CheckTimer();
        }
    }

    public void DeactivateTimer()
    {
        TimerActive = false;
        Start();
        SoundManager.Play(SoundManager.Sounds.ButtonClick);
        if (Shape.Instance)
        {
            Shape.Instance.CheckTimer();
        }
    }
}
