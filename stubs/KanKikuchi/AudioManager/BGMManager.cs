// Stand-in for the KanKikuchi AudioManager asset's BGMManager: no audio device, it keeps the track asked for and the volume.
namespace KanKikuchi.AudioManager
{
    public class BGMManager : SingletonMonoBehaviour<BGMManager>
    {
        /// <summary>
        /// The path of the track playing, or null when none is.
        /// </summary>
        public string CurrentPath { get; private set; }

        public float BaseVolume { get; private set; } = 1f;

        /// <summary>
        /// One track at a time: playing replaces the current one.
        /// </summary>
        public void Play(string audioPath)
        {
            CurrentPath = audioPath;
        }

        public void Stop()
        {
            CurrentPath = null;
        }

        public void ChangeBaseVolume(float baseVolume)
        {
            BaseVolume = baseVolume;
        }
    }
}
