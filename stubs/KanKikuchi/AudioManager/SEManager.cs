// Stand-in for the KanKikuchi AudioManager asset's SEManager: no audio device, it keeps the sounds asked for and the volume.
using System.Collections.Generic;

namespace KanKikuchi.AudioManager
{
    public class SEManager : SingletonMonoBehaviour<SEManager>
    {
        /// <summary>
        /// The path of every sound played, oldest first.
        /// </summary>
        public List<string> Played { get; } = new List<string>();

        public float BaseVolume { get; private set; } = 1f;

        public void Play(string audioPath)
        {
            Played.Add(audioPath);
        }

        public void ChangeBaseVolume(float baseVolume)
        {
            BaseVolume = baseVolume;
        }
    }
}
