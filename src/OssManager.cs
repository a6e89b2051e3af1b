/*
 * Stores two credential sets, one for uploads and one for downloads, and the listed saves keyed by
 * operateId. MonkeyData.OnOssPutBucketRes reads the upload set, while DownLoadFromOss reads the
 * download set and a listed save. The Update methods must run first: DownLoadFromOss needs the
 * save's operateId already in the dictionary.
 */
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;

/// <summary>
/// The cloud saves: the storage credentials from the server and the player's listed saves.
/// </summary>
public class OssManager
{
    public class OssStru
    {
        public string accessKeyId;
        public string accessKeySecret;
        public string securityToken;
    }

    public class ScordStru
    {
        public int operatId;
        public int _type;
        public string objKey;
        public string bucket;
        public long gold;
        public string fname;
        public string saveTime;
        public string md5;
    }

    /// <summary>Set once the automatic download of this run has started.</summary>
    public static bool FirstDownloadSys;

    /// <summary>
    /// Local time of the last ResetTimer call; the default DateTime until then.
    /// </summary>
    public DateTime KeyTime;
    public OssStru UpLoadOssStru = new OssStru();
    public OssStru DownLoadOssStru = new OssStru();
    Dictionary<int, ScordStru> scordDic = new Dictionary<int, ScordStru>();

    public void ResetTimer()
    {
        KeyTime = DateTime.Now;
    }

    public void UpdateUpLoadOssStru(string accessKeyId, string accessKeySecret, string securityToken)
    {
        // Replaces the whole object rather than editing it, so a reference taken earlier, as
        // OnOssPutBucketRes takes one, keeps the old credentials.
        UpLoadOssStru = MakeOssStru(accessKeyId, accessKeySecret, securityToken);
    }

    public void UpdateDownLoadOssStru(string accessKeyId, string accessKeySecret, string securityToken)
    {
        DownLoadOssStru = MakeOssStru(accessKeyId, accessKeySecret, securityToken);
    }

    OssStru MakeOssStru(string accessKeyId, string accessKeySecret, string securityToken)
    {
        OssStru stru = new OssStru();
        stru.accessKeyId = accessKeyId;
        stru.accessKeySecret = accessKeySecret;
        stru.securityToken = securityToken;
        return stru;
    }

    public void UpdateScordDic(int operateId, int type, string objKey, string bucket, long gold, string fname, string saveTime, string md5)
    {
        ScordStru stru = new ScordStru();
        stru.operatId = operateId;
        stru._type = type;
        stru.objKey = objKey;
        stru.bucket = bucket;
        stru.gold = gold;
        stru.fname = fname;
        stru.saveTime = saveTime;
        stru.md5 = md5;
        // The same operateId replaces the earlier save entry.
        scordDic[operateId] = stru;
    }

    public Dictionary<int, ScordStru> GetScordList()
    {
        // Returns the live dictionary, not a copy, so callers' changes affect what DownLoadFromOss
        // finds.
        return scordDic;
    }

    public void DelOneScore(int operateId)
    {
        // Dictionary.Remove returns false for an absent id instead of throwing.
        scordDic.Remove(operateId);
    }

    /// <summary>
    /// Fetches the save from storage with the download credentials into persistentDataPath, then
    /// releases the login.
    /// </summary>
    public void DownLoadFromOss(int opID)
    {
        // Throws KeyNotFoundException for an unlisted operateId, before any download starts.
        ScordStru stru = scordDic[opID];
        byte[] data = TalkingDataGA.OssGet(DownLoadOssStru.accessKeyId, DownLoadOssStru.accessKeySecret, DownLoadOssStru.securityToken, stru.bucket, stru.objKey);
        File.WriteAllBytes(Path.Combine(Application.persistentDataPath, stru.fname), data);
        // Set only after the file is written; if the fetch or the write throws, the login is not
        // released.
        GameDefines.loginFinish = true;
    }
}
