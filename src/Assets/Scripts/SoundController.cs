using UnityEngine;

public class SoundController : MonoBehaviour
{
    public enum SingleType
    {
        BACK,
        INTERFACE,
        TXT,
        CRYSTAL
    }

    // One source a SingleType, in its order; BACK's loops, the music.
    public AudioSource[] sources;

    static SoundController instance;
    public static SoundController GetInstance() { return instance; }

    void Awake()
    {
        instance = this;
    }

    public void PlaySound(SingleType _type)
    {
        sources[(int)_type].Play();
    }
}
