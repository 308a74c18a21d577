using System;
using UnityEngine;

/// <summary>
/// Plays the clip of a Sfx_Single, or the next clip of a Sfx_Sequence, as a one-shot on its source.
/// </summary>
public class SoundManager : MSingleton<SoundManager>
{
    public AudioSource source;
    /// <summary>
    /// One clip per Sfx_Single, in the enum's order.
    /// </summary>
    public AudioClip[] singleSfx;
    /// <summary>
    /// One sequence per Sfx_Sequence, in the enum's order.
    /// </summary>
    public SfxSequence[] sequences;

    public void PlaySingleSfx(Sfx_Single sfx)
    {
        source.PlayOneShot(singleSfx[(int)sfx]);
    }

    public void PlaySfxSeqence(Sfx_Sequence sfx)
    {
        SfxSequence sequence = sequences[(int)sfx];
        source.PlayOneShot(sequence.clips[sequence.next]);
        sequence.next = (sequence.next + 1) % sequence.clips.Length;
    }
}

[Serializable]
public class SfxSequence
{
    public AudioClip[] clips;
    public int next;
}
