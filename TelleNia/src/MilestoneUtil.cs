/*
 * Connects to the surveillance management server. Login first calls Logout to clear servers from
 * earlier calls, then registers the address with Basic credentials and logs in.
 */
using System;

namespace TelleNia
{
    public static class MilestoneUtil
    {
        public static void Login(string url, string user, string password)
        {
            Logout();
            // A bare host name without a scheme gets https, so the Basic credentials are not sent in
            // plain text; UriBuilder gives Login an absolute Uri.
            Uri uri = new UriBuilder(url.Contains(Uri.SchemeDelimiter) ? url : Uri.UriSchemeHttps + Uri.SchemeDelimiter + url).Uri;
            VideoOS.Platform.SDK.Environment.AddServer(uri, VideoOS.Platform.Login.Util.BuildCredentialCache(uri, user, password, "Basic"), false);
            VideoOS.Platform.SDK.Environment.Login(uri, false);
        }
        public static void Logout()
        {
            VideoOS.Platform.SDK.Environment.RemoveAllServers();
        }
    }
}
