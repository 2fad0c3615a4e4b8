/*
 * Keeps one music player alive across scene loads, with its volume restored from the saved
 * "MusicV" value. It changes the clip by build index whenever a scene loads.
 */
using UnityEngine;

public class AudioSources : MonoBehaviour {

	static AudioSources audioSourcesInstance;
    AudioSource Musics;
    void Awake()
    {
        // Runs before the singleton check, so a duplicate also sets its own volume just before it
        // is destroyed; a missing key gives full volume, 1.
        gameObject.GetComponent<AudioSource>().volume = PlayerPrefs.GetFloat("MusicV", 1);
        if(audioSourcesInstance == null)
        {
            audioSourcesInstance = this;
            DontDestroyOnLoad(gameObject);
        }else
        {
            // A later copy destroys itself, which leaves the first instance and its AudioSource
            // playing on.
            Destroy(gameObject);
        }
    }

    void Start()
    {
        // Musics is only set in Start, and OnLevelWasLoaded depends on it.
        Musics = gameObject.GetComponent<AudioSource>();

    }

    /// <summary>
    /// Build indices 5 to 10 each load a clip from Resources and restart playback; index 10 reuses
    /// the lv1 track.
    /// </summary>
    void OnLevelWasLoaded(int level)
    {
        if(level == 5)
        {
            Musics.clip = Resources.Load("game_music/lv1") as AudioClip;
            Musics.Play();
        }
        if (level == 6)
        {
            Musics.clip = Resources.Load("game_music/lv2") as AudioClip;
            Musics.Play();
        }
        if (level == 7)
        {
            Musics.clip = Resources.Load("game_music/lv3") as AudioClip;
            Musics.Play();
        }

        if (level == 8)
        {
            Musics.clip = Resources.Load("game_music/lv4") as AudioClip;
            Musics.Play();
        }
        if (level == 9)
        {
            Musics.clip = Resources.Load("game_music/Lv51") as AudioClip;
            Musics.Play();
        }

        if (level == 10)
        {
            Musics.clip = Resources.Load("game_music/lv1") as AudioClip;
            Musics.Play();
        }

        // For indices 1 and 2 the intro is reloaded only when another clip is playing, so moving
        // between those two scenes does not restart it.
        if (level == 1 || level == 2)
        if (Musics.clip.name != "intro_no_loop")
        {
            Musics.clip = Resources.Load("game_music/intro_no_loop") as AudioClip;
            Musics.Play();
        }
    }
}
