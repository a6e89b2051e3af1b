// Stand-in for the native bridge of the device SDK: analytics events are logged to the console,
// and the cloud storage is a folder on this machine. InitOssClient's endpoint is that folder; an
// object is the file endpoint/bucket/key. Credentials are taken but not checked.
using System;
using System.IO;

public static class TalkingDataGA
{
    public static string OssEndpoint;

    public static void CY_Event(string name)
    {
        Console.WriteLine("[event] " + name);
    }

    public static void TalkingDataCreatRole(string roleId, string roleName, string level)
    {
        Console.WriteLine("[event] create role " + roleId + " " + roleName + " " + level);
    }

    public static void InitOssClient(string endpoint)
    {
        OssEndpoint = endpoint;
    }

    public static void OssPut(string accessKeyId, string accessKeySecret, string securityToken, string bucket, string key, byte[] data)
    {
        string path = Path.Combine(OssEndpoint, bucket, key);
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllBytes(path, data);
    }

    public static byte[] OssGet(string accessKeyId, string accessKeySecret, string securityToken, string bucket, string key)
    {
        return File.ReadAllBytes(Path.Combine(OssEndpoint, bucket, key));
    }
}
