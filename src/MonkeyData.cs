using System;
using System.IO;
using System.Net;
using PG;
using sg;
using UnityEngine;

namespace Assets.MonkeyScript
{
    /// <summary>
    /// Moves the player's save files between persistentDataPath and the cloud.
    /// </summary>
    public static class MonkeyData
    {
        /// <summary>
        /// Uploads the local save the server made room for, then tells the server how it went:
        /// result 1 with the md5 of the bytes, or 0 and "" when the upload failed.
        /// </summary>
        public static void OnOssPutBucketRes(GS2C_OSS_Put_Bucket_Res res)
        {
            OssManager.OssStru up = Singleton<Globals>.Instance.MOssManager.UpLoadOssStru;
            try
            {
                byte[] data = File.ReadAllBytes(Path.Combine(Application.persistentDataPath, res.fname));
                TalkingDataGA.OssPut(up.accessKeyId, up.accessKeySecret, up.securityToken, res.bucket, res.objKey, data);
                NetSender.Instance.RequestCheckSaveResult(res.operateId, 1, DataHelper.GetMD5HashFromByteArry(data));
            }
            catch (Exception e)
            {
                Debug.LogError("upload failed: " + e.Message);
                NetSender.Instance.RequestCheckSaveResult(res.operateId, 0, string.Empty);
            }
        }

        /// <summary>
        /// Downloads Http_Store_Url + name into persistentDataPath, then releases the login.
        /// </summary>
        public static void DownloadPlayerNetData(string name)
        {
            byte[] data = new WebClient().DownloadData(GameDefines.Http_Store_Url + name);
            File.WriteAllBytes(Path.Combine(Application.persistentDataPath, name), data);
            GameDefines.loginFinish = true;
        }
    }
}
