/*
 * Before each boombox's Start runs, places the plugin's loaded clips ahead of its own music clips.
 */
using HarmonyLib;
using UnityEngine;

namespace LC_BoomBoxMod.Patches
{
    [HarmonyPatch(typeof(BoomboxItem))]
    internal class BoomboxAudioPatcher
    {
        [HarmonyPatch("Start")]
        [HarmonyPrefix]
        public static void AddInAudioClips(ref AudioClip[] ___musicAudios)
        {
            // Patches are applied only after newMusicAudios is loaded, so it is non-null here.
            var combinedAudios = new AudioClip[Plugin.newMusicAudios.Length + ___musicAudios.Length];

            Plugin.newMusicAudios.CopyTo(combinedAudios, 0);
            ___musicAudios.CopyTo(combinedAudios, Plugin.newMusicAudios.Length);

            ___musicAudios = combinedAudios;
        }
    }
}
