using UnityEngine;

/// <summary>
/// Mute state of sound effects and music; a played effect is logged, as there is no audio output.
/// </summary>
public class AudioManager : SingletonBase<AudioManager>
{
    private bool _fxMuted;
    private bool _musicMuted;

    public void MuteFX()
    {
        _fxMuted = true;
    }

    public void MuteMusic()
    {
        _musicMuted = true;
    }

    public void UnMuteFX()
    {
        _fxMuted = false;
    }

    public void UnMuteMusic()
    {
        _musicMuted = false;
    }

    public void FXPlayOneShot(string clipName, bool randomPitch)
    {
        if (!_fxMuted)
        {
            Debug.Log("Play FX " + clipName);
        }
    }
}
