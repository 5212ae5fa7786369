/*
 * Turns the ship's front-door security camera into a bodycam for whoever the ship's monitor is
 * following. Every time a gameplay scene loads, a coroutine waits five seconds, then finds that
 * camera and the helmet model and strips parts off the camera. After that, Update moves the camera
 * every frame while a gameplay scene is active and the camera was found. It reads the monitor's
 * current target and places the camera on that player's head bone, on their dead body, or above a
 * non-player target.
 */
using BepInEx;
using BepInEx.Logging;
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.SceneManagement;

namespace CalroVan
{
    [BepInPlugin("CalroVan", "Nomad's Bodycams", "1.0")]
    public class Plugin : BaseUnityPlugin
    {
        private GameObject LocalPlayerHead = null;
        private GameObject ShipExternalCamera = null;
        private Boolean inGameplayScene = false;
        
        /// <summary>
        /// Holds the monitor's selected index, refreshed each frame in Update.
        /// </summary>
        private int targetIndex;
        
        public void Awake()
        {
            Logger.LogInfo($"Plugin {PluginInfo.PLUGIN_GUID} is loaded!");
            SceneManager.sceneLoaded += OnSceneLoaded;
        }
        
        public void OnSceneLoaded(Scene scene, LoadSceneMode mode)
        {
            Logger.LogInfo("Starting Coroutine 'LoadMod'!");
            // Menu and init scenes clear the flag and start no coroutine, which stops Update from
            // moving the camera there.
            if (scene.name.Equals("MainMenu") || scene.name.Equals("InitScene") || scene.name.Equals("InitSceneLaunchOptions")) {
                inGameplayScene = false;
                return;
            }
            inGameplayScene = true;
            StartCoroutine(LoadMod());
        }
        
        System.Collections.IEnumerator LoadMod()
        {
            yield return new WaitForSeconds(5);
            Logger.LogInfo("5 Seconds passed after correct scene loaded!");
            // Removes the camera's box collider and mesh renderer.
            if (!(GameObject.Find("Environment/HangarShip/Cameras/FrontDoorSecurityCam") == null)) {
                ShipExternalCamera = GameObject.Find("Environment/HangarShip/Cameras/FrontDoorSecurityCam");
                Logger.LogInfo("FrontDoorSecurityCam found!");
                Destroy(GameObject.Find("Environment/HangarShip/Cameras/FrontDoorSecurityCam/SecurityCamera/VolumeMain (1)").GetComponent<BoxCollider>());
                Destroy(GameObject.Find("Environment/HangarShip/Cameras/FrontDoorSecurityCam").GetComponent<MeshRenderer>());
            }
            if (!(GameObject.Find("Systems/Rendering/PlayerHUDHelmetModel") == null)) {
                LocalPlayerHead = GameObject.Find("Systems/Rendering/PlayerHUDHelmetModel");
                Logger.LogInfo("PlayerHUDHelmetModel found!");
            }
            // The camera's Animator is removed only when both objects were found.
            if (!(LocalPlayerHead == null) && !(ShipExternalCamera == null)){
                Destroy(ShipExternalCamera.GetComponent<Animator>());
            }
        }
        
        public void Update (){
            if (inGameplayScene && ShipExternalCamera != null){
                // Temporary child object: it is parented to the target with a local offset so its
                // world pose can be read, then destroyed.
                GameObject anchor = new GameObject();
                targetIndex = GameObject.Find("Environment/HangarShip/ShipModels2b/MonitorWall/Cube.001/CameraMonitorScript").GetComponent<ManualCameraRenderer>().targetTransformIndex;
                TransformAndName target = GameObject.Find("Environment/HangarShip/ShipModels2b/MonitorWall/Cube.001/CameraMonitorScript").GetComponent<ManualCameraRenderer>().radarTargets[targetIndex];
                if (!target.isNonPlayer) {
                    // Places the anchor at the spine.004_end bone with zero offset and an
                    // Euler(270, 90, 0) rotation.
                    anchor.transform.SetParent(target.transform.Find("ScavengerModel/metarig/spine/spine.001/spine.002/spine.003/spine.004/spine.004_end"), false);
                    anchor.transform.SetLocalPositionAndRotation(new Vector3(0.0f, 0.0f, 0.0f), Quaternion.Euler(270, 90, 0));
                    DeadBodyInfo[] deadBodies = FindObjectsOfType<DeadBodyInfo>();
                    // A dead body whose username matches the target's name takes over as the
                    // anchor's parent. If several match, the last one wins.
                    for (int i = 0; i < deadBodies.Length; i++)
                    {
                        if (deadBodies[i].playerScript.playerUsername == target.name) {
                            anchor.transform.SetParent(deadBodies[i].gameObject.transform.Find("spine.001/spine.002/spine.003/spine.004/spine.004_end"), false);
                        }
                    }
                } else {
                    // Non-player targets get a point 1 unit above their origin, pitched by 270
                    // degrees.
                    anchor.transform.SetParent(target.transform, false);
                    anchor.transform.SetLocalPositionAndRotation(new Vector3(0.0f, 1.0f, 0.0f), Quaternion.Euler(270, 0, 0));
                }
                ShipExternalCamera.transform.SetPositionAndRotation(anchor.transform.position, anchor.transform.rotation);
                Destroy(anchor);
            }
        }
    }
    public static class PluginInfo
    {
        public const string PLUGIN_GUID = "CalroVan";
        public const string PLUGIN_NAME = "CalroVan";
        public const string PLUGIN_VERSION = "1.0.0";
    }
}
