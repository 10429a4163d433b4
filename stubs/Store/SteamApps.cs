// Stand-in for the platform store (Steamworks.NET's SteamApps): add-on content is not owned unless a test calls SetDlcOwnedForTests (only tests call it); no real store is reached.
using System.Collections.Generic;

namespace Steamworks
{
    public struct AppId_t
    {
        public uint m_AppId;

        public AppId_t(uint value)
        {
            m_AppId = value;
        }
    }

    /// <summary>
    /// Every add-on is "not owned" unless SetDlcOwnedForTests says otherwise; only tests call that.
    /// </summary>
    public static class SteamApps
    {
        private static readonly HashSet<uint> owned = new HashSet<uint>();

        public static bool BIsDlcInstalled(AppId_t appId)
        {
            return owned.Contains(appId.m_AppId);
        }

        public static void SetDlcOwnedForTests(AppId_t appId, bool isOwned)
        {
            if (isOwned)
            {
                owned.Add(appId.m_AppId);
            }
            else
            {
                owned.Remove(appId.m_AppId);
            }
        }
    }
}
