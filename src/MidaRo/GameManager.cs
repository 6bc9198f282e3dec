using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Security.Cryptography;

namespace MidaRo
{
    /// <summary>
    /// The resource check: extracts the first install, checks the server's version, downloads the
    /// files that changed and starts Lua, sending the loading panel its messages.
    /// </summary>
    public class GameManager : MonoBehaviour
    {
        void Awake()
        {
            AppConst.LoadAssetBundlePath = Application.persistentDataPath + "/" + AppConst.AppName + "/";
        }

        void Start()
        {
            CheckExtractResource();
        }

        public void CheckExtractResource()
        {
            StartCoroutine(OnFailTips(OnCheckResource()));
        }

        // Runs the check a step a frame; a failure ends it with UpdateTips and its reason.
        IEnumerator OnFailTips(IEnumerator steps)
        {
            while (true)
            {
                try
                {
                    if (!steps.MoveNext()) yield break;
                }
                catch (Exception e)
                {
                    AppFacade.Instance.SendMessageCommand("UpdateTips", "更新失败：" + e.Message);
                    yield break;
                }
                yield return steps.Current;
            }
        }

        IEnumerator OnCheckResource()
        {
            AppFacade facade = AppFacade.Instance;
            string dataPath = AppConst.LoadAssetBundlePath;
            string streamingPath = Application.streamingAssetsPath + "/";
            if (!File.Exists(dataPath + "files.txt"))
            {
                string[] files = File.ReadAllLines(streamingPath + "files.txt");
                facade.SendMessageCommand("UpdateMessageCount", files.Length);
                foreach (string line in files)
                {
                    string file = line.Split('|')[0];
                    Directory.CreateDirectory(Path.GetDirectoryName(dataPath + file));
                    File.Copy(streamingPath + file, dataPath + file, true);
                    facade.SendMessageCommand("UpdateMessage", file);
                    yield return null;
                }
                File.Copy(streamingPath + "files.txt", dataPath + "files.txt");
            }

            WebClient web = new WebClient();
            string curVersion, serverVersion;
            switch (Util.GetRunPlatform())
            {
                case 2:
                    serverVersion = AppConst.AndroidServerVersion = web.DownloadString(AppConst.VerCheckUrlAndroid).Trim();
                    curVersion = AppConst.AndroidCurVersion;
                    break;
                case 3:
                    serverVersion = AppConst.IOSServerVersion = web.DownloadString(AppConst.VerCheckUrlIos).Trim();
                    curVersion = AppConst.IOSCurVersion;
                    break;
                default:
                    serverVersion = AppConst.PCServerVersion = web.DownloadString(AppConst.VerCheckUrlPC).Trim();
                    curVersion = AppConst.PCCurVersion;
                    break;
            }
            if (serverVersion != curVersion)
            {
                facade.SendMessageCommand("NewVersion_TIPS", "发现新版本" + serverVersion + "，请下载新版本后再进入游戏！");
                yield break;
            }
            yield return null;

            string filesText = web.DownloadString(AppConst.WebUrl + "files.txt");
            List<string> updates = new List<string>();
            foreach (string line in filesText.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string[] keyValue = line.Split('|');
                string localfile = dataPath + keyValue[0];
                if (!File.Exists(localfile) || Md5File(localfile) != keyValue[1]) updates.Add(keyValue[0]);
            }
            facade.SendMessageCommand("UpdateMessageCount", updates.Count);
            foreach (string file in updates)
            {
                DateTime begin = DateTime.Now;
                byte[] data = web.DownloadData(AppConst.WebUrl + file);
                Directory.CreateDirectory(Path.GetDirectoryName(dataPath + file));
                File.WriteAllBytes(dataPath + file, data);
                double seconds = Math.Max((DateTime.Now - begin).TotalSeconds, 0.001);
                float kb = data.Length / 1024f;
                facade.SendMessageCommand("UpdateMessageFileSize", kb.ToString("F1"));
                facade.SendMessageCommand("UpdateProgress", (kb / seconds).ToString("F1") + "KB/s");
                facade.SendMessageCommand("UpdateMessage", file);
                yield return null;
            }
            File.WriteAllText(dataPath + "files.txt", filesText);

            facade.SendMessageCommand("UpdateSucceed", "更新完成，正在进入游戏……");
            facade.GetManager<LuaManager>("LuaManager").InitStart();
        }

        string Md5File(string file)
        {
            return Convert.ToHexString(MD5.HashData(File.ReadAllBytes(file))).ToLower();
        }
    }
}
