/*
 * Base component for sound players that keeps a clip and its playback settings as inspector fields
 * with matching properties. On Start it calls the subclass's Play only when auto play is on, so
 * each subclass decides how volume, delay, pitch and fade in are applied.
 */
using UnityEngine;

public abstract class AudioAssistant : MonoBehaviour
{
    [SerializeField]
    protected AudioClip _audioClip;

    [SerializeField]
    protected bool _isAutoPlay;

    [SerializeField]
    protected float _volumeRate = 1f; // 音量比のデフォルト値です
    [SerializeField]
    protected float _delay;

    [SerializeField]
    protected float _pitch = 1f; // 音の高低を調節するピッチのデフォルト値です（無変化である数値を代入）
    [SerializeField]
    protected float _fadeInDuration;

    public abstract void Play();

    public AudioClip AudioClip { get { return this._audioClip; } set { this._audioClip = value; } }
    public bool IsAutoPlay { get { return this._isAutoPlay; } set { this._isAutoPlay = value; } }
    public float VolumeRate { get { return this._volumeRate; } set { this._volumeRate = value; } }
    public float Delay { get { return this._delay; } set { this._delay = value; } }
    public float Pitch { get { return this._pitch; } set { this._pitch = value; } }
    public float FadeInDuration { get { return this._fadeInDuration; } set { this._fadeInDuration = value; } }


    /// <summary>
    /// Virtual so subclasses can extend it; an override that does not call base skips the auto play
    /// check. Changing settings after Start does not replay the sound.
    /// </summary>
    protected virtual void Start()
    {
        if (this._isAutoPlay)
        {
            this.Play();
        }
    }
}
