/*
 * Registers itself as the shared Global.MusicBox and maps AudioType values to clips. Other code
 * plays sounds through it, either on a given source or on a new instance of audioPrefab at a
 * position.
 */
using System.Collections.Generic;
using UnityEngine;

public class MusicBox : MonoBehaviour
{
    [SerializeField]
    private GameObject audioPrefab;
    [SerializeField]
    [Space]
    private AudioSource watches;
    [SerializeField]
    [Space]
    private AudioClip lightSwitch;
    [SerializeField]
    private List<AudioClip> ticks;
    public AudioSource Watches { get { return watches; } }
    void Awake()
    {
        // Each instance overwrites the global on Awake, so the last one to wake is the one used.
        Global.MusicBox = this;
    }
    public void PlayAudio(AudioSource source, AudioType audio)
    {
        // Replaces whatever is on the source and starts again from the beginning.
        source.clip = GetAudio(audio);
        source.Play();
    }
    public void PlayAudioFull(AudioSource source, AudioType audio)
    {
        // Skips the request while the source is busy, so a clip that is playing is never cut off.
        if (!source.isPlaying)
        {
            PlayAudio(source, audio);
        }

    }

    public void StopAudio(AudioSource source)
    {
        source.clip = null;
    }

    public void CreateAudio(Vector3 position, AudioType audio)
    {
        // audioPrefab must carry an AudioSource component.
        GameObject tmp_source = Instantiate(audioPrefab, position, Quaternion.identity);
        tmp_source.GetComponent<AudioSource>().clip = GetAudio(audio);
        tmp_source.GetComponent<AudioSource>().Play();
    }

    AudioClip GetAudio(AudioType type)
    {
        switch (type)
        {
            case AudioType.LightSwitch:
                return lightSwitch;
            case AudioType.Tick:
                // The upper bound of an int range is exclusive, so any tick clip can be picked. If
                // the list is empty, indexing element 0 throws.
                return ticks[Random.Range(0, ticks.Count)];
        }
        // Any other AudioType gives no clip.
        return null;
    }
}
