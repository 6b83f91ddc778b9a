/*
 * Stand-in for the VideoOS.Platform SDK, which no registry serves and whose management server
 * commands other machines. It holds only the members that TelleNia calls: servers and their
 * credentials are kept in memory, and nothing goes over the network.
 */
using System;
using System.Collections.Generic;
using System.Net;

namespace VideoOS.Platform.SDK
{
    public static class Environment
    {
        private static readonly Dictionary<Uri, CredentialCache> Servers = new Dictionary<Uri, CredentialCache>();

        // The stand-in takes the flag that callers pass but does not use it.
        public static void AddServer(Uri uri, CredentialCache credentials, bool flag)
        {
            Servers[uri] = credentials;
        }

        public static void Login(Uri uri, bool flag)
        {
            if (!Servers.ContainsKey(uri))
                throw new InvalidOperationException("No server was added for " + uri);
        }

        public static void RemoveAllServers()
        {
            Servers.Clear();
        }
    }
}

namespace VideoOS.Platform.Login
{
    public static class Util
    {
        public static CredentialCache BuildCredentialCache(Uri uri, string user, string password, string authType)
        {
            var credentials = new CredentialCache();
            credentials.Add(uri, authType, new NetworkCredential(user, password));
            return credentials;
        }
    }
}
