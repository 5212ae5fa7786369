/*
 * Constant plugin identifier, name and version strings; the identifier appears in log messages.
 */
namespace LC_BoomBoxMod
{
    public static class PluginInfo
    {
        public const string PLUGIN_GUID = "LC_BoomBoxMod";
        public const string PLUGIN_NAME = "LC_BoomBoxMod";
        public const string PLUGIN_VERSION = "1.0.0";
    }
}
