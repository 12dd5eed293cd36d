// Stand-in for UnityEngine.SystemInfo: this machine's identity.
using System;
using System.Security.Cryptography;
using System.Text;

namespace UnityEngine
{
    public static class SystemInfo
    {
        /// <summary>A stable id of this machine and user (hex of a hash of their names).</summary>
        public static string deviceUniqueIdentifier
        {
            get
            {
                var hash = SHA1.HashData(Encoding.UTF8.GetBytes(Environment.MachineName + "/" + Environment.UserName));
                return Convert.ToHexString(hash).ToLowerInvariant();
            }
        }
    }
}
