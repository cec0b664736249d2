// Stand-in for the MasterAudio plugin (DarkTonic.MasterAudio): the audio device is not rebuilt.
// It keeps the mute flags and volumes, and counts the sounds that would be heard.
using System.Collections.Generic;
using UnityEngine;

namespace DarkTonic.MasterAudio
{
    public class MasterAudio : MonoBehaviour
    {
        /// <summary>How often each sound was played while the mixer was not muted.</summary>
        public static readonly Dictionary<string, int> SoundsPlayed = new Dictionary<string, int>();
        static readonly HashSet<string> pausedGroups = new HashSet<string>();

        public static bool PlaylistsMuted { get; set; }
        public static bool MixerMuted { get; set; }
        public static float MasterVolumeLevel { get; set; } = 1f;
        public static float PlaylistMasterVolume { get; set; } = 1f;

        public static bool IsPaused(string sType) { return pausedGroups.Contains(sType); }

        public static void PlaySound(string sType, float volumePercentage = 1f)
        {
            pausedGroups.Remove(sType);
            if (MixerMuted) return;
            SoundsPlayed.TryGetValue(sType, out int n);
            SoundsPlayed[sType] = n + 1;
        }

        public static void PauseSoundGroup(string sType) { pausedGroups.Add(sType); }
    }
}
