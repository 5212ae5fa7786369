/*
 * Checks the bodycam plugin against the ship from Host.BuildShip. Once the gameplay scene loads,
 * the front door camera loses its renderer, its animator and its volume collider. Each Update then
 * puts the camera on the monitor's tracked target: a player's spine end bone, a dead body's bone
 * once that body names the player, or one unit up from the radar booster in its own frame. After a
 * menu scene loads, Update leaves the camera where it was.
 */
using System.Linq;
using Example;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

namespace Tests
{
    public class BodycamTests
    {
        const string Spine = "spine.001/spine.002/spine.003/spine.004/spine.004_end";
        /// <summary>
        /// Static initializers run in order before the static constructor, so the ship and camera
        /// exist before the plugin's Awake.
        /// </summary>
        static readonly ManualCameraRenderer monitor = Host.BuildShip();
        static readonly Transform camera = GameObject.Find("Environment/HangarShip/Cameras/FrontDoorSecurityCam").transform;
        static readonly GameObject plugin = new GameObject("CalroVan");

        // One scene load for the class: each waits five seconds.
        static BodycamTests()
        {
            plugin.AddComponent<CalroVan.Plugin>();
            SceneManager.LoadScene("SampleSceneRelay");
        }

        [Fact]
        public void GameplaySceneStripsTheCamerasColliderRendererAndAnimator()
        {
            Assert.Null(camera.gameObject.GetComponent<MeshRenderer>());
            Assert.Null(camera.gameObject.GetComponent<Animator>());
            Assert.Null(camera.Find("SecurityCamera/VolumeMain (1)").gameObject.GetComponent<BoxCollider>());
        }

        [Fact]
        public void CameraRidesTheTrackedTargetUntilAMenuLoads()
        {
            var player = monitor.radarTargets[0];
            var bone = Host.Make("Body/" + Spine).transform;
            bone.localPosition = new Vector3(0, 0.5f, 0);
            var body = Host.Make("Body").AddComponent<DeadBodyInfo>();
            body.playerScript = body.gameObject.AddComponent<PlayerControllerB>();
            body.playerScript.playerUsername = "Someone else";

            monitor.targetTransformIndex = 0;
            // Nomad sits at (3, 0, 0), turned 45° about y, and holds the bone 1.5 up, so the
            // camera should sit at (3, 1.5, 0); the body counts for nothing while its username
            // differs.
            AssertCameraAt(player.transform.Find("ScavengerModel/metarig/spine/" + Spine), default, Quaternion.Euler(270, 90, 0));
            body.playerScript.playerUsername = player.name;
            AssertCameraAt(bone, default, Quaternion.Euler(270, 90, 0));
            // Destroy takes effect at once here, so the body is gone before the booster is
            // checked.
            Object.Destroy(body.gameObject);

            monitor.targetTransformIndex = 1;
            var booster = monitor.radarTargets[1].transform;
            AssertCameraAt(booster, new Vector3(0, 1, 0), Quaternion.Euler(270, 0, 0));

            SceneManager.LoadScene("MainMenu");
            var before = camera.position;
            booster.localPosition += new Vector3(5, 0, 0);
            plugin.SendMessage("Update");
            Assert.Equal(before, camera.position);
        }

        static void AssertCameraAt(Transform anchor, Vector3 offset, Quaternion turn)
        {
            plugin.SendMessage("Update");
            // The offset is turned by the anchor's rotation and added to its position, and the
            // turn is applied after the anchor's rotation; each of the seven values must match
            // within 0.001.
            var expected = Values(anchor.position + anchor.rotation * offset, anchor.rotation * turn);
            Assert.All(expected.Zip(Values(camera.position, camera.rotation)), pair => Assert.Equal(pair.First, pair.Second, 0.001f));
        }

        static float[] Values(Vector3 p, Quaternion r) => [p.x, p.y, p.z, r.x, r.y, r.z, r.w];
    }
}
