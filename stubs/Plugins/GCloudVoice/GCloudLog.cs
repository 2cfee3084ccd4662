// Stand-in for the GCloud SDK's log helper: writes to the engine log.
using UnityEngine;

namespace GCloudSDK
{
    public static class GCloudLog
    {
        public static void Log(string message)
        {
            Debug.Log("[GCloud] " + message);
        }

        public static void d(string message)
        {
            Debug.Log("[GCloud] " + message);
        }
    }
}
