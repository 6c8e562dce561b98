// Stand-in for the Facebook SDK (a sign-in service): sign-in is not available here, so a login
// attempt is written and refused, and nobody is logged in.
using System;
using System.Collections.Generic;

namespace Facebook.Unity
{
    public static class FB
    {
        public static bool IsLoggedIn => false;

        /// <summary>The callback gets the error.</summary>
        public static void LogInWithReadPermissions(IEnumerable<string> permissions, Action<string> callback)
        {
            Console.WriteLine("facebook: login " + string.Join(",", permissions) + " refused");
            callback("sign-in is not available");
        }
    }
}
