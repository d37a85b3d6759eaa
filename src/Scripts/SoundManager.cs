/*
 * Plays sound effects by clip name and keeps one looping track on its own source. Awake makes the
 * first instance the shared one that survives scene loads and destroys the object of any later
 * one, then maps every clip under the 5.Sound resources folder by name; each play method indexes
 * that map, so an unknown name throws KeyNotFoundException.
 */
using System.Collections.Generic;
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    public static SoundManager instance;

    public float seVolume = 1f;
    public float bgmVolume = 1f;
    public AudioSource seSource;
    public AudioSource bgmSource;
    [SerializeField]
    AudioSource meSource;

    Dictionary<string, AudioClip> _clip = new Dictionary<string, AudioClip>();

    private void Awake()
    {
        if (instance == null)
        {
            instance = this;
            DontDestroyOnLoad(gameObject);
        }
        else if (instance != this)
        {
            Destroy(this.gameObject);
        }
        AudioClip[] clips = Resources.LoadAll<AudioClip>("5.Sound");
        for (int i = 0; i < clips.Length; i++)
        {
            _clip.Add(clips[i].name, clips[i]);
        }
    }

    public void SePlay(string name)
    {
        seSource.PlayOneShot(_clip[name], seVolume);
    }

    public void SePlayVolume(string name, float volume)
    {
        seSource.PlayOneShot(_clip[name], volume);
    }

    //걷는 소리: 재생 중이면 그대로 둔다
    public void MePlay(string name)
    {
        // Leaves a running track alone, so calling this every frame never restarts it.
        if (meSource.isPlaying)
        {
            return;
        }
        meSource.clip = _clip[name];
        meSource.loop = true;
        meSource.volume = seVolume;
        meSource.Play();
    }

    public void MeStop()
    {
        meSource.Stop();
    }
}
