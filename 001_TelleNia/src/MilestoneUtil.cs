/*
 * Connects to the surveillance management server. Login first calls Logout to clear servers from
 * earlier calls, then registers the address with Basic credentials and logs in.
 */
using System;
using VideoOS.Platform.SDK;

namespace TelleNia
{
    public static class MilestoneUtil
    {
        public static void Login(string url, string user, string password)
        {
            Logout();
            // UriBuilder accepts a bare host name without a scheme and adds one, giving Login an
            // absolute Uri.
            Uri uri = new UriBuilder(url).Uri;
            VideoOS.Platform.SDK.Environment.AddServer(uri, VideoOS.Platform.Login.Util.BuildCredentialCache(uri, user, password, "Basic"), false);
            VideoOS.Platform.SDK.Environment.Login(uri, false);
        }
        public static void Logout()
        {
            VideoOS.Platform.SDK.Environment.RemoveAllServers();
        }
    }
}
