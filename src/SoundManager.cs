/*
 * Lazily created shared instance plus a static setter for AudioListener.volume, the global volume
 * applied to all audio output.
 */
using UnityEngine;
using LitJson;


public class SoundManager
{
    private static SoundManager instance;

    public SoundManager()
    {

    }

    public static SoundManager Instance()
    {
        if (instance == null)
        {
            instance = new SoundManager();
        }
        return instance;
    }

    public static void SetVolume(float vol)
    {
        AudioListener.volume = vol;
    }
}
