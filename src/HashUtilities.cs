using System;
using System.Security.Cryptography;
using System.Text;

namespace Assets.MonkeyScript.Cryptography
{
    public static class HashUtilities
    {
        /// <summary>The lower-case hex MD5 of the text's UTF-8 bytes.</summary>
        public static string CalculateMD5Hash(string input)
        {
            return Convert.ToHexStringLower(MD5.HashData(Encoding.UTF8.GetBytes(input)));
        }
    }
}
