using UnityEngine;

/// <summary>
/// 声音管理: the music switch (SysSetting.CloseMusic) applied to every AudioSource in the scene.
/// </summary>
public class SoundManager : UnitySingleton<SoundManager>, IManager
{
    public void StopAllSound()
    {
        foreach (AudioSource source in FindObjectsOfType(typeof(AudioSource)))
        {
            source.Stop();
            source.mute = true;
        }
    }

    public void CancelMute()
    {
        foreach (AudioSource source in FindObjectsOfType(typeof(AudioSource)))
        {
            source.mute = false;
            if (source.loop && !source.isPlaying)
            {
                source.Play();
            }
        }
    }
}
