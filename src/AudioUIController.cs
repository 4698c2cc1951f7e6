/*
 * Single audio manager for background music and sound effects. The Instance getter creates a bare
 * object with the component when none exists, and Awake keeps the first instance and destroys
 * later duplicates. Playback checks the user's IsSound and IsMusic settings, which must equal 1,
 * and uses the enum value as the clip list index.
 */
using System.Collections.Generic;
using UnityEngine;
public class AudioUIController : MonoBehaviour
{
    private static AudioUIController instance = null;
    public AudioSource audioMU;
    public AudioSource audioSE;
    public List<AudioClip> soundMusics;
    public List<AudioClip> soundEffects;
    public List<AudioClip> skillSoundEffects;
    public List<AudioClip> monsterSoundEffects;

    public static AudioUIController Instance
    {
        get
        {
            if (instance == null)
            {
                // The created object has no audio sources assigned, so audioMU and audioSE stay
                // null and the null checks skip playback.
                instance = (AudioUIController)(new GameObject()).AddComponent(typeof(AudioUIController));
            }
            return instance;
        }
    }
    public void Awake()
    {
        // DontDestroyOnLoad is applied before the duplicate check, and a duplicate is destroyed
        // straight after.
        DontDestroyOnLoad(this.gameObject);
        if (instance == null)
        {
            instance = this;
        }
        else
        {
            GameObject.Destroy(this.gameObject);
        }
    }
    /// <summary>
    /// 播放音效
    /// </summary>
    public void PlaySoundEffect(SoundEffectType type)
    {
        if (GlobalManager.getUserData().IsSound == 1) {
            // The enum value is the list index, so list order must match SoundEffectType; for
            // example, value 2 plays the third clip. An index past the end of the list throws.
            int index = (int)type;
            AudioClip clip = soundEffects[index];
            if (clip != null && audioSE != null)
            {
                audioSE.clip = clip;
                audioSE.Play();
            }
        }
    }
    /// <summary>
    /// 播放音乐
    /// </summary>
    public void PlayMusic(BackgroundMusicCategory index, float volume = 1)
    {
        // When music is turned off, a call to PlayMusic stops any playing track instead.
        if (GlobalManager.getUserData().IsMusic == 1) {
            AudioClip clip = soundMusics[(int)index];
            if (clip != null && audioMU != null)
            {
                audioMU.clip = clip;
                // Music loops at the given volume, which defaults to 1.
                audioMU.loop = true;
                audioMU.volume = volume;
                audioMU.Play();
            }
        }
        else if (audioMU != null && audioMU.isPlaying)
        {
            audioMU.Stop();
        }
    }
    /// <summary>
    /// 停止播放
    /// </summary>
    public void StopMusic()
    {
        if (audioMU != null && audioMU.isPlaying)
        {
            audioMU.Stop();
        }
    }
    /// <summary>
    /// 暂停播放
    /// </summary>
    public void PauseMusic()
    {
        // Pause keeps the playback position, unlike StopMusic.
        if (audioMU != null && audioMU.isPlaying)
        {
            audioMU.Pause();
        }
    }
}
