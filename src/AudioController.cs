/*
 * Plays sound effects through a one-shot AudioSource on this object and background music through a
 * looping AudioSource on the child "bgplayer". Clips are loaded by name from the Voice resources
 * folder on first request and cached in one dictionary that both players share. Stop and Open only
 * change volume, while ChangeVlume disables the sources so that play requests return early.
 */
using System.Collections.Generic;
using UnityEngine;

public class AudioController : MonoBehaviour {

    /// <summary>
    /// Set at the end of Awake; scripts that read it in their own Awake rely on this object waking
    /// first.
    /// </summary>
    public static AudioController Instance;

    AudioSource audioplay;

    AudioSource musicplay;

    /// <summary>
    /// Keyed by clip name. PlayVoice and PlayMusic share it because both load from PathVoice.
    /// </summary>
    Dictionary<string, AudioClip> allclip = new Dictionary<string, AudioClip>();

    void Awake()
    {
        audioplay = gameObject.GetComponent<AudioSource>();
        if (audioplay == null)
        {
            audioplay = gameObject.AddComponent<AudioSource>();
        }
        audioplay.loop = false;

        // The music source is the child "bgplayer", made here unless the object already has it.
        if (transform.Find("bgplayer") == null)
        {
            GameObject go = new GameObject("bgplayer");
            go.transform.SetParent(transform);
            musicplay = go.AddComponent<AudioSource>();
            musicplay.loop = true;
        }
        else
        {
            musicplay = transform.Find("bgplayer").GetComponent<AudioSource>();
        }

        Instance = this;
    }

    public void PlayVoice(string name, float vm = 1)
    {
        // A disabled source skips playback and also skips loading the clip.
        if (!audioplay.enabled)
            return;
        AudioClip clip;

        if (allclip.ContainsKey(name))
        {
            clip = allclip[name];
        }
        else
        {
            clip = ResourceController.ResourcesAudioclip(GameConst.PathVoice, name);
            allclip.Add(name, clip);
        }
           

        if (clip != null)
        {
            // PlayOneShot lets effects overlap instead of cutting each other off; vm scales the
            // volume of this shot.
            audioplay.PlayOneShot(clip, vm);
        }
        else
        {
            Debug.LogError("没有加载到相应的音乐：" + name);
        }
    }

    public void PlayMusic(string name, float vm = 1)
    {
        if (!musicplay.enabled)
            return;

        AudioClip clip;

        if (allclip.ContainsKey(name))
        {
            clip = allclip[name];
        }
        else
        {
            clip = ResourceController.ResourcesAudioclip(GameConst.PathVoice, name);
            allclip.Add(name, clip);
        }

        if (clip != null)
        {
            // Replaces the current track and restarts it from the beginning.
            musicplay.clip = clip;
            musicplay.Play();

        }
        else
        {
            Debug.LogError("没有加载到相应的音乐：" + name);
        }
    }

    public void StopMusic()
    {
        // The music keeps playing silently, so OpenMusic brings it back at its current point, not
        // from the start.
        musicplay.volume = 0;
    }

    public void StopVioce()
    {
        audioplay.volume = 0;
    }

    public void StopVoiceAndMusic()
    {
        musicplay.volume = 0;
        audioplay.volume = 0;
    }

    public void OpenMusic()
    {
        musicplay.volume = 1;
    }

    public void OpenVoice()
    {
        audioplay.volume = 1;
    }

    public void OpenVoiceAndMusic()
    {
        audioplay.volume = 1;
        musicplay.volume = 1;
    }

    public void ChangeVlume(bool value)
    {
        // Once disabled, Play calls return immediately, but the Stop and Open methods still change
        // volumes.
        audioplay.enabled = value;
        musicplay.enabled = value;
    }
}
