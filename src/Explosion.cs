/*
 * Plays a pooled explosion's particles and optional sound once. It returns the object to the pool
 * on the first frame after the particles stop. If the object has no ParticleSystem, Explode does
 * nothing, sound included.
 */
using UnityEngine;
using System.Collections;

public class Explosion : MonoBehaviour {
    ParticleSystem ps;
    public AudioClip explosionSound;

    void Awake()
    {
        ps = GetComponent<ParticleSystem>();
    }

    public void Explode()
    {
        if (ps != null)
        {
            ps.Play(true);
            StartCoroutine(AutoReturn());

            if (explosionSound != null)
                Singleton<AudioManager>.Instance.PlayAudioClip(explosionSound, 0.1f, false, false, LeanTweenType.linear);
        }
    }

    IEnumerator AutoReturn()
    {
        while (ps.isPlaying)
        {
            yield return null;
        }
        Singleton<GeneralPool>.Instance.returnItemToPool(gameObject);
    }
}
