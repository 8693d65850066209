using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Background tracks play by number, several at once; short sounds play each on a source of its
/// own, so that one can be stopped alone.
/// </summary>
public class SoundManager : Singleton<SoundManager>
{
    public AudioClip[] Buttons;
    public AudioClip LevelCompleted;
    public AudioClip CatPuringSound;
    public AudioClip LevelClick;
    public AudioClip ItemClick;
    public AudioClip Scrubing;
    public AudioClip FlushSound;
    // One source for each background track, 0 to 8, each with its clip.
    public AudioSource[] BackGround;
    Dictionary<AudioClip, AudioSource> oneShots = new Dictionary<AudioClip, AudioSource>();

    public void PlayBackGround(int track)
    {
        BackGround[track].Play();
    }

    public void StopBackGround(int track)
    {
        BackGround[track].Stop();
    }

    public void PlayOneShots(AudioClip clip)
    {
        if (!oneShots.ContainsKey(clip))
        {
            oneShots[clip] = gameObject.AddComponent<AudioSource>();
            oneShots[clip].clip = clip;
        }
        oneShots[clip].Play();
    }

    public void StopOneShots(AudioClip clip)
    {
        if (oneShots.ContainsKey(clip))
        {
            oneShots[clip].Stop();
        }
    }
}
