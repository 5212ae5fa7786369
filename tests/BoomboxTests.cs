/*
 * Checks that the boombox plugin puts the bundle's two clips ahead of the five built-in songs. It
 * also checks that destroying the plugin leaves the built-in songs alone, and that with no bundle
 * file they stay as they are. Each Songs call spawns a fresh boombox, so it shows the list after
 * Start, with the plugin as it stands at that moment.
 */
using System.IO;
using System.Linq;
using Example;
using UnityEngine;
using Xunit;

// The stand-in engine's objects and events are shared: one test at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public class BoomboxTests
    {
        static readonly string[] BuiltIn = Enumerable.Range(1, 5).Select(i => $"Built-in song {i}").ToArray();

        static string[] Songs() => Host.SpawnBoombox().musicAudios.Select(c => c.name).ToArray();

        [Fact]
        public void BundleSongsComeFirstUntilThePluginIsDestroyed()
        {
            var plugin = new GameObject("LC_BoomBoxMod").AddComponent<LC_BoomBoxMod.Plugin>();
            Assert.Equal(new[] { "BlankClip1", "BlankClip2" }.Concat(BuiltIn), Songs());

            Object.Destroy(plugin.gameObject);
            Assert.Equal(BuiltIn, Songs());
        }

        [Fact]
        public void MissingBundleLeavesTheBuiltInSongs()
        {
            var bundle = Path.Combine(Path.GetDirectoryName(typeof(LC_BoomBoxMod.Plugin).Assembly.Location), "LC_BoomBoxMod.assets");
            // LoadFromFile returns null for a missing file; the finally block puts the bundle back
            // for the other tests.
            File.Move(bundle, bundle + ".aside");
            try
            {
                var plugin = new GameObject("LC_BoomBoxMod").AddComponent<LC_BoomBoxMod.Plugin>();
                Assert.Equal(BuiltIn, Songs());
                Object.Destroy(plugin.gameObject);
            }
            finally
            {
                File.Move(bundle + ".aside", bundle);
            }
        }
    }
}
