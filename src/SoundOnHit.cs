/*
 * Plays a random clip from Clips on collision, but only while the component is enabled and sounds
 * are on, and optionally only for the ball. Without an AudioSource on this object, the clip, first
 * contact point and volume go to AudioManager. With one, the clip plays locally at a random pitch.
 */
using System;
using UnityEngine;

public class SoundOnHit : ShadowBehaviour
{
    public AudioClip[] Clips;
    /// <summary>
    /// Mirrors the enabled state, so collisions arriving while the component is disabled are
    /// dropped.
    /// </summary>
    private bool _isActive;
    public bool StaticVolume;
    public bool OnBallOnly;

    public void OnDisable()
    {
        _isActive = false;
    }

    public void OnEnable()
    {
        _isActive = true;
    }

    public void OnCollisionEnter(Collision collision)
    {
        if (!_isActive)
        {
            return;
        }

        if (OnBallOnly && collision.gameObject.name != "Ball")
        {
            return;
        }

        if(!MonoSingleton<AudioManager>.Instance.SoundsOn)
        {
            return;
        }

        AudioSource source = audio;
        // The integer Range excludes its upper bound, so the index is one of 0 to Length-1.
        AudioClip clip = Clips[UnityEngine.Random.Range(0, Clips.Length)];

        if (source == null)
        {
            float volume;

            // Volume rule: below speed 1 it equals the speed with a floor of 0.3 (0.2 gives 0.3,
            // 0.8 gives 0.8). Above that it is 9/speed clamped to 0.5–1, so speed 4 gives 1, 12
            // gives 0.75 and 30 gives 0.5.
            float val = collision.relativeVelocity.magnitude;

            if (StaticVolume)
            {
                volume = 0.65f;
            }
            else if (val < 1f)
            {
                volume = Mathf.Max(val, 0.3f);
            }
            else
            {
                volume = Mathf.Max(Mathf.Min(9/val, 1f), 0.5f);   
            }
            
            MonoSingleton<AudioManager>.Instance.PlayClip(
                clip,
                collision.contacts[0].point,
                volume
                );
        }
        else
        {
            source.loop = false;
            source.clip = clip;
            // Range(0, 40) yields 0 to 39, giving a pitch from 0.60 to 0.99.
            source.pitch = 0.6f + (UnityEngine.Random.Range(0, 40)/100f);

            if (StaticVolume)
            {
                source.volume = 0.65f;
            }
            else
            {
                // Same volume rule as the AudioManager branch above.
                float val = collision.relativeVelocity.magnitude;
                if (val < 1f)
                {
                    source.volume = Mathf.Max(val, 0.3f);
                }
                else
                {
                    source.volume = Mathf.Max(Mathf.Min(9 / val, 1f), 0.5f);
                }
            }
            source.Play();
        }
    }
}
