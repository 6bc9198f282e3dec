using System;
using System.Collections.Generic;
using System.IO;
using LuaInterface;
using MidaRo;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

// The facade and the engine's stand-in are static: each test builds its own scene and destroys it.
public class GameTests : IDisposable
{
    const string Succeed = "更新完成，正在进入游戏……";
    static readonly string server = FindServer();
    readonly StringWriter log = new StringWriter();
    readonly TextWriter stdout = Console.Out;

    public GameTests()
    {
        Console.SetOut(log);
        Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
        Application.platform = RuntimePlatform.WindowsPlayer;
        Application.isQuit = false;
        AppConst.isNeedToDown = false;
        Program.PointAt(server);
    }

    public void Dispose()
    {
        foreach (GameObject go in UnityEngine.Object.FindObjectsOfType<GameObject>()) UnityEngine.Object.Destroy(go);
        Console.SetOut(stdout);
    }

    static string FindServer()
    {
        string dir = AppContext.BaseDirectory;
        while (!Directory.Exists(dir + "/stubs")) dir = Path.GetDirectoryName(dir);
        return "file://" + dir + "/stubs/update-server/";
    }

    static UpdatePanel StartGame()
    {
        UpdatePanel panel = Program.BuildScene();
        while (Application.RunFrame() > 0) { }
        return panel;
    }

    // A Lua function that prints what it gets.
    static LuaFunction OnUi()
    {
        string file = Path.Combine(Application.persistentDataPath, "Ui.lua");
        File.WriteAllText(file, "function OnUi(...) print('OnUi', ...) end");
        LuaState lua = new LuaState();
        lua.DoFile(file);
        return lua.GetFunction("OnUi");
    }

    public class Recorder : View
    {
        public List<string> seen = new List<string>();

        void Awake()
        {
            RegisterMessage(this, new List<string> { "UpdateMessageCount", "UpdateMessage", "UpdateSucceed" });
        }

        public override void OnMessage(IMessage message)
        {
            seen.Add(message.Name + " " + message.Body);
        }
    }

    [Fact]
    public void FirstRunExtractsThenDownloadsChangedFilesAndStartsLua()
    {
        UpdatePanel panel = Program.BuildScene();
        Recorder recorder = new GameObject("Recorder").AddComponent<Recorder>();
        while (Application.RunFrame() > 0) { }

        GameObject main = GameObject.Find("Main");
        Assert.NotNull(main.GetComponent<PayCallback>());
        Assert.Same(main.GetComponent<LuaManager>(), AppFacade.Instance.GetManager<LuaManager>("LuaManager"));
        Assert.Same(main.GetComponent<SoundManager>(), AppFacade.Instance.GetManager<SoundManager>("SoundManager"));
        Assert.Same(main.GetComponent<GameManager>(), AppFacade.Instance.GetManager<GameManager>("GameManager"));
        Assert.Equal(new[] { "UpdateMessageCount 2", "UpdateMessage Lua/Main.lua", "UpdateMessage notice.txt",
            "UpdateMessageCount 1", "UpdateMessage notice.txt", "UpdateSucceed " + Succeed }, recorder.seen);
        Assert.Equal(File.ReadAllText(new Uri(server + "newAndroidNew/notice.txt").LocalPath),
            File.ReadAllText(AppConst.LoadAssetBundlePath + "notice.txt"));
        Assert.Equal(1320, panel.Bar.sizeDelta.x);
        Assert.Equal(Succeed, panel.LoadText.text);
        Assert.False(panel.BarHead.activeSelf);
        Assert.False(panel.tipMessageBox.activeSelf);
        Assert.Contains("Lua 已启动", log.ToString());
    }

    [Fact]
    public void UnreachedServerShowsTipsAndTheButtonRunsTheCheckAgain()
    {
        AppConst.VerCheckUrlPC = "http://127.0.0.1:1/PCindex.html";
        UpdatePanel panel = StartGame();
        Assert.True(panel.tipMessageBox.activeSelf);
        Assert.StartsWith("更新失败", panel.tipsText.text);
        Assert.Null(Util.CallMethod("GamePayHandle", "BDPayResult", "early"));

        Program.PointAt(server);
        panel.TipsButton.onClick.Invoke();
        while (Application.RunFrame() > 0) { }
        Assert.False(panel.tipMessageBox.activeSelf);
        Assert.Equal(Succeed, panel.LoadText.text);
    }

    [Fact]
    public void NewVersionOpensThePlatformsPageAndQuits()
    {
        Application.platform = RuntimePlatform.IPhonePlayer;
        UpdatePanel panel = StartGame();
        Assert.Equal("v1.0.13", AppConst.IOSServerVersion);
        Assert.Contains("v1.0.13", panel.tipsText.text);

        panel.TipsButton.onClick.Invoke();
        Assert.Contains("OpenURL " + AppConst.IOSUrl + "\nQuit\n", log.ToString());
        Assert.True(Application.isQuit);
    }

    [Fact]
    public void PanelFillsTheBarPerFileAndChangesTheTipOnTheFirstAndEveryTwentiethFile()
    {
        UpdatePanel panel = Program.BuildScene();
        AppFacade.Instance.SendMessageCommand("UpdateMessageCount", 40);
        AppFacade.Instance.SendMessageCommand("UpdateMessage", "1");
        Assert.Equal(33, panel.Bar.sizeDelta.x, 1);
        Assert.NotEmpty(panel.LoadText.text);

        panel.LoadText.text = "";
        for (int i = 2; i < 20; i++) AppFacade.Instance.SendMessageCommand("UpdateMessage", i);
        Assert.Empty(panel.LoadText.text);
        AppFacade.Instance.SendMessageCommand("UpdateMessage", "20");
        Assert.NotEmpty(panel.LoadText.text);
        for (int i = 21; i < 50; i++) AppFacade.Instance.SendMessageCommand("UpdateMessage", i);
        Assert.Equal(1320, panel.Bar.sizeDelta.x);
    }

    [Fact]
    public void BindingsCallLuaWithTheirObjectAndValue()
    {
        StartGame();
        LuaBehaviour ui = new GameObject("Ui").AddComponent<LuaBehaviour>();
        GameObject button = new GameObject("Button"), quiet = new GameObject("Quiet");
        GameObject toggle = new GameObject("Toggle"), slider = new GameObject("Slider");
        button.AddComponent<Button>();
        ui.AddClick(button, OnUi());
        quiet.AddComponent<Button>();
        ui.AddClick(quiet, OnUi(), false);
        toggle.AddComponent<Toggle>();
        ui.AddToggle(toggle, OnUi());
        slider.AddComponent<Slider>();
        ui.AddSlider(slider, OnUi());
        ui.AddUpdateFunc(OnUi());

        button.GetComponent<Button>().onClick.Invoke();
        quiet.GetComponent<Button>().onClick.Invoke();
        toggle.GetComponent<Toggle>().onValueChanged.Invoke(true);
        slider.GetComponent<Slider>().onValueChanged.Invoke(0.5f);
        Application.RunFrame();
        Assert.Contains("AudioSource plays keytone_mp3\nOnUi\tButton (UnityEngine.GameObject)\nOnUi\tQuiet (UnityEngine.GameObject)\n"
            + "OnUi\tToggle (UnityEngine.GameObject)\tTrue\nOnUi\tSlider (UnityEngine.GameObject)\t0.5\nOnUi\t0.0333", log.ToString());

        // Cloned list items share a name, and each keeps its own function.
        GameObject item = new GameObject("Item"), clone = new GameObject("Item");
        item.AddComponent<Button>();
        clone.AddComponent<Button>();
        ui.AddClick(item, OnUi(), false);
        ui.AddClick(clone, OnUi(), false);
        ui.RemoveClick(item);
        clone.GetComponent<Button>().onClick.Invoke();
        Assert.EndsWith("OnUi\tItem (UnityEngine.GameObject)\n", log.ToString());
    }

    static Action[] BindSliderAndLongPress(LuaBehaviour ui, string name)
    {
        GameObject slider = new GameObject(name + "Slider"), press = new GameObject(name + "Press");
        LuaFunction onSlider = OnUi(), onPress = OnUi();
        slider.AddComponent<Slider>();
        press.AddComponent<ButtonLongPress>();
        ui.AddSlider(slider, onSlider);
        ui.AddLongPress(press, onPress);
        return new Action[] { () => onSlider.Call(1), () => onPress.Call() };
    }

    [Fact]
    public void RemoveAndOnDestroyReleaseSliderAndLongPressFunctions()
    {
        LuaBehaviour ui = new GameObject("Ui").AddComponent<LuaBehaviour>();
        Action[] removed = BindSliderAndLongPress(ui, "Removed"), destroyed = BindSliderAndLongPress(ui, "Destroyed");
        ui.RemoveSlider(GameObject.Find("RemovedSlider"));
        ui.RemoveLongPress(GameObject.Find("RemovedPress"));
        foreach (Action call in removed) Assert.Throws<ObjectDisposedException>(call);
        foreach (Action call in destroyed) call();

        UnityEngine.Object.Destroy(ui.gameObject);
        foreach (Action call in destroyed) Assert.Throws<ObjectDisposedException>(call);
        Assert.Contains("~Ui was destroy!", log.ToString());
    }

    [Fact]
    public void EscapeAndHomeReachGlobalListener()
    {
        StartGame();
        Input.Press(KeyCode.Escape);
        Application.RunFrame();
        Input.Press(KeyCode.Home);
        Application.RunFrame();
        Assert.EndsWith("GlobalListener.OnApplicationExitGame\t1\nGlobalListener.OnApplicationExitGame\t2\n", log.ToString());
    }

    [Fact]
    public void LongPressFiresOnceWhenHeldAndNotWhenLetGoBefore()
    {
        LuaBehaviour ui = new GameObject("Ui").AddComponent<LuaBehaviour>();
        GameObject held = new GameObject("Held"), tapped = new GameObject("Tapped");
        ButtonLongPress heldPress = held.AddComponent<ButtonLongPress>(), tappedPress = tapped.AddComponent<ButtonLongPress>();
        ui.AddLongPress(held, OnUi());
        ui.AddLongPress(tapped, OnUi());
        heldPress.OnPointerDown(null);
        tappedPress.OnPointerDown(null);
        for (int i = 0; i < 15; i++) Application.RunFrame();
        tappedPress.OnPointerUp(null);
        for (int i = 0; i < 60; i++) Application.RunFrame();
        Assert.Equal("OnUi\tHeld (UnityEngine.GameObject)\n", log.ToString());
    }

    [Fact]
    public void PayAndLoginCallTheActivityOnAndroidAndLogTheFailureElsewhere()
    {
        Application.platform = RuntimePlatform.Android;
        Pay.BDPay("order1", "info");
        YsdkCallback.Init360UserInfo("uid", 7);
        Application.platform = RuntimePlatform.WindowsPlayer;
        Pay.WXPay("info");
        Assert.Equal("百度支付响应\ncom.unity3d.player.UnityPlayer.currentActivity.BDPay(order1, info)\n"
            + "com.unity3d.player.UnityPlayer.currentActivity.InitUserInfo(uid, 7)\n"
            + "Error: AndroidJavaClass com.unity3d.player.UnityPlayer: Java is only reached on Android\n", log.ToString());
    }

    [Fact]
    public void AndroidMessagesReachLuaOrTheLog()
    {
        StartGame();
        log.GetStringBuilder().Clear();
        GameObject main = GameObject.Find("Main");
        main.SendMessage("BDPayRequestBack", "paid");
        main.SendMessage("AndroidSimulatorCheckResult", "0");
        main.SendMessage("AndroidSimulatorCheckResult", "1");
        main.SendMessage("AlipayResult", "9000");
        Assert.Equal("百度回调成功\nGamePayHandle.BDPayResult\tpaid\nGlobalListener.AndroidSimulatorCheckResultFun\t1\n"
            + "Warning:  支付宝返回 !!!! ！！！9000\n", log.ToString());
    }

    [Fact]
    public void SettingsComeFromTheDeviceAndTheDataPath()
    {
        Assert.NotEmpty(AppConst.EquipmentCode);
        Assert.Equal(SystemInfo.deviceUniqueIdentifier, AppConst.EquipmentCode);
        Assert.Equal(Application.dataPath + "/MidaRo", AppConst.FrameworkRoot);
    }

    [Fact]
    public void CallMethodGivesLuasResultsOrNullAndTheGameGoesOn()
    {
        Program.BuildScene();
        Assert.Null(Util.CallMethod("GamePayHandle", "BDPayResult", "early"));
        while (Application.RunFrame() > 0) { }
        Assert.Equal(new object[] { "BDPayResult" }, Util.CallMethod("GamePayHandle", "BDPayResult", "ok"));
        Assert.Null(Util.CallMethod("Missing", "OnClick"));
        Assert.Null(Util.CallMethod("GamePayHandle", "Missing"));
        Assert.Null(Util.CallMethod("GamePayHandle.BDPayResult", "OnClick"));
        Util.ClearMemory();
        Input.Press(KeyCode.Escape);
        Application.RunFrame();
        Assert.EndsWith("GlobalListener.OnApplicationExitGame\t1\n", log.ToString());

        Application.platform = RuntimePlatform.Android;
        Assert.Equal(2, Util.GetRunPlatform());
        Util.ExitApp();
        Assert.True(Application.isQuit);
    }
}
