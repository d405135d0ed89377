/*
 * Plays an intro clip when enabled, then switches to the loop clip and replays it each frame the
 * source is found silent.
 */
using UnityEngine;

public class MusicPlayer : MonoBehaviour
{
    public AudioClip tune;
    public AudioClip loop;
    public AudioSource source;

    private void OnEnable()
    {
        source.clip = tune;
        source.Play();
    }

    private void Update()
    {
        if (!source.isPlaying)
        {
            source.clip = loop;
            source.Play();
        }
    }
}
