using System;
using System.Security.Cryptography;

namespace PG
{
    public static class DataHelper
    {
        /// <summary>The lower-case hex MD5 of the bytes.</summary>
        public static string GetMD5HashFromByteArry(byte[] data)
        {
            return Convert.ToHexStringLower(MD5.HashData(data));
        }
    }
}
