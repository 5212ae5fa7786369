/*
 * At startup, loads every audio clip from an asset bundle next to the plugin's assembly and keeps
 * them for the boombox patch. Only then does it apply every Harmony patch in the assembly. If the
 * bundle fails to load, it logs an error and skips patching, so boomboxes stay unchanged. The
 * plugin undoes its patches when it is destroyed.
 */
using System.IO;
using System.Reflection;
using BepInEx;
using BepInEx.Configuration;
using BepInEx.Logging;
using HarmonyLib;
using UnityEngine;

namespace LC_BoomBoxMod
{
    [BepInPlugin(PluginId, PluginName, PluginVersion)]
    public class Plugin : BaseUnityPlugin
    {
        const string PluginId = "example.boomboxmaker.LC_BoomBoxMod";
        const string PluginName = "LC_BoomBox_Mod";
        const string PluginVersion = "1.0.0";
        Harmony harmony;
        internal static AudioClip[] newMusicAudios;
        internal static ManualLogSource Log;

        void Awake()
        {
            Log = base.Logger;

            Logger.LogInfo($"Plugin {PluginInfo.PLUGIN_GUID} is loaded!");

            // Path.Combine("", name) yields just the file name, so a null directory makes the
            // bundle path relative to the working directory.
            string parent = Path.GetDirectoryName(this.GetType().Assembly.Location) ?? "";
            AssetBundle bundle = AssetBundle.LoadFromFile(Path.Combine(parent, "LC_BoomBoxMod.assets"));

            if (bundle == null)
            {
                Logger.LogError($"Failed to load audio assets!");
                return;
            }

            newMusicAudios = bundle.LoadAllAssets<AudioClip>();

            harmony = Harmony.CreateAndPatchAll(Assembly.GetExecutingAssembly(), PluginId);

            Logger.LogInfo($"Plugin {PluginInfo.PLUGIN_GUID} finished patching!");
        }

        void OnDestroy()
        {
            Logger.LogWarning($"Plugin {PluginInfo.PLUGIN_GUID} OnDestroy called. Unpatching.");
            // harmony stays null when the bundle failed to load, hence the null-conditional call.
            harmony?.UnpatchSelf();
        }
    }
}
