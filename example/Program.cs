// The host: does the loader's and the game's part for both plugins.
using System;
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.SceneManagement;

// Adding the component runs its Awake at once, so the plugin is ready before the boombox is
// spawned.
var boomboxMod = new GameObject("LC_BoomBoxMod").AddComponent<LC_BoomBoxMod.Plugin>();
// Prints the clip names as they stand after the boombox's Start has run.
Console.WriteLine("Boombox songs: " + string.Join(", ", Host.SpawnBoombox().musicAudios.Select(c => c.name)));

// Built before the bodycam plugin is added, so the ship exists when that component's Awake runs.
var monitor = Host.BuildShip();
var camera = GameObject.Find("Environment/HangarShip/Cameras/FrontDoorSecurityCam").transform;
var bodycams = new GameObject("CalroVan").AddComponent<CalroVan.Plugin>();
SceneManager.LoadScene("SampleSceneRelay");
for (int frame = 0; frame < 6; frame++)
{
    // frame / 3 is 0 for frames 0 to 2 and 1 for frames 3 to 5, so each target gets three frames.
    monitor.targetTransformIndex = frame / 3;
    var target = monitor.radarTargets[frame / 3];
    // Both targets are roots, so the player goes from (3, 0, 0) to (3, 0, 1), then (3, 0, 2), then
    // (3, 0, 3).
    target.transform.localPosition += new Vector3(0, 0, 1);
    // Stands in for one engine frame.
    bodycams.gameObject.SendMessage("Update");
    Console.WriteLine($"Frame {frame}: {target.name} at {target.transform.position}, camera at {camera.position}");
}

UnityEngine.Object.Destroy(boomboxMod.gameObject);

namespace Example
{
    public static class Host
    {
        public static BoomboxItem SpawnBoombox()
        {
            var boombox = new GameObject("Boombox").AddComponent<BoomboxItem>();
            // Range(1, 5) yields 1 to 5, so there are five clips named Built-in song 1 to Built-in
            // song 5.
            boombox.musicAudios = Enumerable.Range(1, 5).Select(i => new AudioClip { name = $"Built-in song {i}" }).ToArray();
            boombox.gameObject.SendMessage("Start");
            return boombox;
        }

        public static ManualCameraRenderer BuildShip()
        {
            Make("Environment/HangarShip").transform.localRotation = Quaternion.Euler(0, 90, 0);
            var camera = Make("Environment/HangarShip/Cameras/FrontDoorSecurityCam");
            camera.AddComponent<MeshRenderer>();
            camera.AddComponent<Animator>();
            Make("Environment/HangarShip/Cameras/FrontDoorSecurityCam/SecurityCamera/VolumeMain (1)").AddComponent<BoxCollider>();
            Make("Systems/Rendering/PlayerHUDHelmetModel");
            // The bone is made first, so the next line's Make finds this Nomad root instead of
            // adding a second one.
            Make("Nomad/ScavengerModel/metarig/spine/spine.001/spine.002/spine.003/spine.004/spine.004_end").transform.localPosition = new Vector3(0, 1.5f, 0);
            var player = Make("Nomad").transform;
            player.SetLocalPositionAndRotation(new Vector3(3, 0, 0), Quaternion.Euler(0, 45, 0));
            var monitor = Make("Environment/HangarShip/ShipModels2b/MonitorWall/Cube.001/CameraMonitorScript").AddComponent<ManualCameraRenderer>();
            monitor.radarTargets =
            [
                new TransformAndName { transform = player, name = "Nomad" },
                new TransformAndName { transform = Make("Radar booster").transform, name = "Radar booster", isNonPlayer = true },
            ];
            return monitor;
        }

        // The object at the path, made where missing.
        public static GameObject Make(string path)
        {
            GameObject made = null;
            foreach (var name in path.Split('/'))
            {
                var parent = made;
                // The first name is looked for among roots and each later one among the previous
                // object's children; a missing one is created.
                made = (parent == null ? GameObject.Find(name) : parent.transform.Find(name)?.gameObject) ?? new GameObject(name);
                made.transform.SetParent(parent?.transform, false);
            }
            return made;
        }
    }
}
