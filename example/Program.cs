// The example host: a console program that does Unity's part and no more. It points the update
// addresses at the server given as its first argument (a platform name may follow), builds the
// scene, runs frames and prints what the loading panel shows. Then it reads a line at a time: a key
// (Escape, Home), a click on a button by its object's name, or an Android message
// (object method text), and runs frames after each.
using System;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using MidaRo;

public static class Program
{
    static string shown;

    public static void Main(string[] args)
    {
        Application.persistentDataPath = Path.Combine(Path.GetTempPath(), "MidaRo-example");
        if (args.Length > 1) Application.platform = Enum.Parse<RuntimePlatform>(args[1]);
        PointAt(args[0]);
        UpdatePanel panel = BuildScene();
        RunFrames(panel);
        string line;
        while (!Application.isQuit && (line = Console.ReadLine()) != null)
        {
            string[] parts = line.Trim().Split(' ', 3);
            KeyCode key;
            if (parts.Length == 3) GameObject.Find(parts[0]).SendMessage(parts[1], parts[2]);
            else if (Enum.TryParse(parts[0], out key)) Input.Press(key);
            else GameObject.Find(parts[0]).GetComponent<Button>().onClick.Invoke();
            RunFrames(panel);
        }
    }

    public static void PointAt(string server)
    {
        AppConst.WebUrl = server + "newAndroidNew/";
        AppConst.VerCheckUrlPC = server + "PCindex.html";
        AppConst.VerCheckUrlAndroid = server + "Androidindex.html";
        AppConst.VerCheckUrlIos = server + "Iosindex.html";
    }

    // The loading panel, its fields set while it is inactive, and the GameObject with Main.
    public static UpdatePanel BuildScene()
    {
        GameObject go = new GameObject("UpdatePanel");
        go.SetActive(false);
        UpdatePanel panel = go.AddComponent<UpdatePanel>();
        panel.tipMessageBox = new GameObject("TipMessageBox");
        panel.tipsText = new GameObject("TipsText").AddComponent<Text>();
        panel.TipsButton = new GameObject("TipsButton").AddComponent<Button>();
        panel.TipsButton.onClick.AddListener(panel.TipsButtonFun);
        panel.Bar = new GameObject("Bar").AddComponent<RectTransform>();
        panel.Bar.sizeDelta = new Vector2(1320, 40);
        panel.BarHead = new GameObject("BarHead");
        panel.BarHead.SetActive(false);
        panel.LoadText = new GameObject("LoadText").AddComponent<Text>();
        go.SetActive(true);
        new GameObject("Main").AddComponent<MidaRo.Main>();
        return panel;
    }

    // Runs frames until no coroutine is left, printing the panel whenever it changes.
    static void RunFrames(UpdatePanel panel)
    {
        int running;
        do
        {
            running = Application.RunFrame();
            string now = "[面板] " + panel.LoadText.text + " | 进度条 " + panel.Bar.sizeDelta.x
                + (panel.tipMessageBox.activeSelf ? " | 对话框：" + panel.tipsText.text : "");
            if (now != shown) Console.WriteLine(shown = now);
        } while (running > 0);
    }
}
