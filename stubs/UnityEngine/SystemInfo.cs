// Stand-in for the Unity engine's SystemInfo: a fixed description of this machine.
namespace UnityEngine
{
    public static class SystemInfo
    {
        public static string deviceName => "PC";
        public static string deviceModel => "PC";
        public static string deviceUniqueIdentifier => "0000000000000000";
        public static int graphicsMemorySize => 1024;
        public static int systemMemorySize => 4096;
        public static bool supportsImageEffects => true;
    }
}
