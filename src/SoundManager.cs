using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// A class representing the game sound
/// </summary>
public class SoundManager : MonoBehaviour
{
    /// <summary>
    /// Sounds which used to be played
    /// </summary>
    public enum Sounds {
        SelectDot,
        MissLine,
        DoneLine,
        ButtonClick,
        GameWin,
        MenuSwipe,
        LevelsSwipe,
        HintPopup,
        GameFail,
        LineDelete,
        Acievement,
        TimeCloseToEnd
    };

    /// <summary>
    /// Music source
    /// </summary>
    [SerializeField] AudioSource _music;

    /// <summary>
    /// Clips bound to sound names
    /// </summary>
    [SerializeField] List<Clip> _clips;

    public AudioSource Source;

    /// <summary>
    /// Entity glues names and sounds
    /// </summary>
    private readonly Dictionary<Sounds, AudioClip> _clipsDict = 
        new Dictionary<Sounds, AudioClip>();

    // Unity base functions --------------------------------------------------------

    static private SoundManager _instance;

    private void Start()
    {
        // Calls to Play or SetMusic made before this point return without effect.
        _instance = this;

        // Building the dictionary
        for (var a = 0; a < _clips.Count; a++)
        {
            // With duplicate entries for a sound, the first clip wins.
            if (!_clipsDict.ContainsKey(_clips[a].Sound))
                _clipsDict.Add(_clips[a].Sound, _clips[a].AudioClip);
        }

        // Setting up the music
        SetMusic(SettingsUI.MusicActive);
    }

    /// <summary>
    /// Coupl of Sound API
    /// </summary>
    [System.Serializable]
    public class Clip
    {
        [SerializeField] 
        public AudioClip AudioClip;

        [SerializeField] 
        public Sounds Sound;
    }

    /// <summary>
    /// A public method to play sounds
    /// </summary>
    /// <param name="sound">What sound to play</param>
    public static void Play(Sounds sound)
    {
        // Effects also depend on the music setting. A sound with no bound clip throws
        // KeyNotFoundException.
        if (!SettingsUI.MusicActive || !_instance)
            return;
        _instance.Source.PlayOneShot(_instance._clipsDict[sound]);
    }

    public static void SetMusic(bool act)
    {
        if (!_instance)
            return;
        if (act)
        {
            // Avoids restarting a track that is already playing.
            if (!_instance._music.isPlaying)
                _instance._music.Play();
        }
        else
            _instance._music.Stop();
    }
}
