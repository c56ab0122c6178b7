using UnityEngine;

/// <summary>
/// Plays the music and the sound effects; the first one made is kept across scene loads, so the
/// music and its mute setting hold.
/// </summary>
public class SoundController : MonoBehaviour
{
    public static AudioSource musicAudio;

    private static SoundController instance;

    [SerializeField]
    private AudioSource music;
    [SerializeField]
    private AudioSource sfx;
    [SerializeField]
    private AudioClip[] clips;

    private void Awake()
    {
        if (instance != null)
        {
            Destroy(gameObject);
            return;
        }
        instance = this;
        musicAudio = music;
        DontDestroyOnLoad(gameObject);
        musicAudio.Play();
    }

    public static void PlaySFX(string name)
    {
        foreach (AudioClip clip in instance.clips)
        {
            if (clip.name == name)
                instance.sfx.PlayOneShot(clip);
        }
    }

    public static void MusicAudioMute(bool mute)
    {
        musicAudio.mute = mute;
    }
}
