/*
 * Plays all 2D audio through one music source, one voice source and a pool of sources for one-shot
 * sounds. Each is a child GameObject made by CreateAudioObject. Clips come from
 * VRResourceManager.Load and are cast to AudioClip. Volume and Mute are kept in fields; setting
 * either pushes it to every child source, and each new source copies both when it is made. Preload
 * loads resources and sizes the pool before play, and Unload clears clips and releases resources.
 * PlaySoundCrossLoop wraps random clip playback on a caller's own AudioSource in a Task.
 */
using System;
using DG.Tweening;
using UnityEngine;
using UnityEngine.Audio;
using System.Collections.Generic;
using RallaLia.ResourceManage;
using Random = UnityEngine.Random;

/// <summary>
/// 音效管理器
/// 声音封装为2D声音。
/// </summary>
public class AudioManager : Singleton<AudioManager>
{
    protected bool mute = false;
    protected AudioSource musicPlayer;
    protected AudioSource voicePlayer;
    protected float volume = 1;
    protected List<AudioSource> soundPlayerList = new List<AudioSource>();

    public float Volume
    {
        get { return volume; }
        set { volume = value; ApplyVolume(); }
    }

    public bool Mute
    {
        get { return mute; }
        set { mute = value; ApplyVolume(); }
    }

    /// <summary>
    /// Every source this manager makes is its child, and plays at Volume, silent while Mute.
    /// </summary>
    void ApplyVolume()
    {
        // The true argument includes inactive children, so hidden sources also get the new values.
        foreach (AudioSource source in GetComponentsInChildren<AudioSource>(true))
        {
            source.volume = volume;
            source.mute = mute;
        }
    }

    public bool IsPlaying(AudioResource audio)
    {
        return true;
    }

    public void PlayMusic(AudioResource audio, float fadeTime = 0f, bool loop = true)
    {
        if (null == musicPlayer)
        {
            musicPlayer = CreateAudioObject("Music");
        }
        // A resource that does not load as an AudioClip gives null here, because the as cast
        // yields null.
        musicPlayer.clip = Singleton<VRResourceManager>.Instance.Load(audio) as AudioClip;
        // DOFade tweens the volume up to Volume over fadeTime; with 0 it jumps at once.
        musicPlayer.DOFade(volume, fadeTime);
        musicPlayer.loop = loop;
        musicPlayer.Play();
    }

    public void StopMusic(float fadeTime = 0f)
    {
        if (musicPlayer)
        {
            // Fading to 0 leaves the source's volume at 0, and PlayMusic fades it back up to
            // Volume later. Stop runs only after the tween completes.
            musicPlayer.DOFade(0, fadeTime).OnComplete(() => musicPlayer.Stop());
        }
    }


    public Task PlaySoundCrossLoop(AudioResource[] audio, MonoBehaviour _gameObject)
    {
        var AC = new AudioClip[audio.Length];
        for (int i = 0; i < audio.Length; i++)
        {
            AC[i] = Singleton<VRResourceManager>.Instance.Load(audio[i]) as AudioClip;
        }

        return PlaySoundCrossLoop(AC, _gameObject);
    }

    public Task PlaySoundCrossLoop(AudioClip[] audio, MonoBehaviour _gameObject, float RandomSeed = 10f)
    {
        // Only the caller's own GameObject is searched, not its children. A source is added only
        // if none is found.
        var AS = _gameObject.GetComponent<AudioSource>();
        if (null == AS)
        {
            AS =  _gameObject.gameObject.AddComponent<AudioSource>();
        }
        Func<float> job = delegate() { 
            // This needs at least one clip, because with none the modulus is zero. Example with 3
            // clips, seed 20 and a random 2.5: 2.5 * 20 * 3 = 150, and 150 % 3 = 0.
            var rdam = (int)(Random.Range(0f, 10f) * RandomSeed * audio.Length) % audio.Length;
            rdam = Mathf.Clamp(rdam, 0, audio.Length - 1);
            var currentClip = audio[rdam];
            AS.PlayOneShot(currentClip);
            // The delegate returns the length in seconds of the clip it just started.
            return currentClip.length;
        };


        Task task = new Task(job, _gameObject, null, true, true);
        return task;
    }

    public void PlaySound(AudioResource audio)
    {
        var player = GetOrCreateFreeAudioObject();
        player.PlayOneShot(Singleton<VRResourceManager>.Instance.Load(audio) as AudioClip);
    }

    public void PlayVoice(AudioResource audio)
    {
        if (null == voicePlayer)
        {
            voicePlayer = CreateAudioObject("Voice");
        }
        // Stop cuts off whatever the voice source is playing, so a new voice line replaces the old
        // one instead of overlapping it.
        voicePlayer.Stop();
        voicePlayer.PlayOneShot(Singleton<VRResourceManager>.Instance.Load(audio) as AudioClip);
    }

    public void Preload(List<AudioResource> res)
    {
        // Starting at 1 means Preload keeps at least one pool source, even for an empty list.
        int maxCount = 1;
        for (int i = 0; i < res.Count; i++)
        {
            Singleton<VRResourceManager>.Instance.Load(res[i]);
            if (maxCount < res[i].PreloadCount)
            {
                maxCount = res[i].PreloadCount;
            }
        }

        if (!musicPlayer)
        {
            musicPlayer = CreateAudioObject("Music");
        }
        if (!voicePlayer)
        {
            voicePlayer = CreateAudioObject("Voice");
        }
        // The pool only grows, up to the largest PreloadCount. Example: counts 3 and 2 with 1
        // source already pooled give missingCount 2, so the pool ends with 3.
        if (soundPlayerList.Count < maxCount)
        {
            var missingCount = maxCount - soundPlayerList.Count;
            for (int i = 0; i < missingCount; i++)
            {
                soundPlayerList.Add(CreateAudioObject("AudioObject"));
            }
        }
    }

    public void Unload(List<AudioResource> res)
    {
        // 卸载数据
        musicPlayer.clip = null;
        voicePlayer.clip = null;
        // Pool sources are stopped as well as cleared. The music and voice sources only lose their
        // clip here.
        for (var i = 0; i < soundPlayerList.Count; i++)
        {
            var AS = soundPlayerList[i];
            AS.Stop();
            AS.clip = null;
        }
        for (int i = 0; i < res.Count; i++)
        {
            Singleton<VRResourceManager>.Instance.UnLoad(res[i]);
        }
    }

    protected AudioSource CreateAudioObject(string name = "AudioObject")
    {
        GameObject go = new GameObject(name);
        // Passing false for worldPositionStays puts the new object at the manager's local origin.
        go.transform.SetParent(transform, false);
        AudioSource source = go.AddComponent<AudioSource>();
        // New sources copy the current Volume and Mute, because ApplyVolume only reaches sources
        // that exist when it runs.
        source.volume = volume;
        source.mute = mute;
        return source;
    }

    protected AudioSource GetOrCreateFreeAudioObject()
    {
        for (int i = 0; i < soundPlayerList.Count; i++)
        {
            // A source counts as free if it is not playing or has no clip. The first free one in
            // list order is reused.
            if (!soundPlayerList[i].isPlaying || soundPlayerList[i].clip == null)
            {
                return soundPlayerList[i];
            }
        }

        AudioSource audioPlayer = CreateAudioObject("SoundPlayer");
        // spatialBlend 0 makes the sound fully 2D. The new source joins the pool so later calls
        // can reuse it.
        audioPlayer.spatialBlend = 0;
        soundPlayerList.Add(audioPlayer);
        return audioPlayer;
    }
}
