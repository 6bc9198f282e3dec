/*
 * Drives a Unity update screen from named messages. A count message sets the total, and each
 * per-file message advances a progress bar and sometimes swaps in a random tip line. Tip or
 * new-version messages open a prompt box. Awake measures the bar, collapses it to zero width and
 * subscribes to the message names, and OnDestroy unsubscribes. The prompt button either restarts
 * resource extraction through GameManager or, when a new version was flagged, opens a
 * platform-specific download link and exits.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections.Generic;
using MidaRo;

public class UpdatePanel : LuaBehaviour {
    public GameObject tipMessageBox;
    public Text tipsText;
    public Button TipsButton;
    public RectTransform Bar;
    public GameObject BarHead;
    public Text LoadText;
    public Text LoadSpeedText;
    public Text FileNumText;
    public Text FileSizeText;
    public Text PercentText;    
    public Text CurGameVersionText;

    bool barheadStatus;
    int m_TotalCount;
    string m_CurFileSize = string.Empty;
    int m_CurCount;
    string m_CurFileUpdateSpeed = string.Empty;
    float barwidth;
    float barheight;
    List<string> loadTextlist = new List<string>() {
        "不要太在乎输赢，好好享受游戏吧！",
        "心态，心态，心态！",
        "成为VIP就可以领取签到奖励！",
        "绑定手机才可以发送邮件！",
        "输了也不要灰心，更大的胜利就在前方！",
        "破产不要紧，每天可以免费领取1次破产补助!",
        "向好友赠送礼物可以增加魅力值！",
        "增加魅力值会奖励一定的金币！",
        "游戏在第三关后会进行神秘探宝哦!",
        "第一关有16个及以上宝石相连，据说会有大事发生！",
        "第二关有20个及以上宝石相连，据说会有大事发生！",
        "第一关有24个及以上宝石相连，据说会有大事发生！",
        "游戏线数和单线金币越多，奖励越丰富！",
        "游戏点累了？试试托管吧！",
        "完善帐号信息能让您的帐号更加安全！",
        "不要轻易相信其他玩家链接和消息，小心上当受骗！",
        "官方禁止私下交易，好的游戏环境要靠大家共同维护！",
        "绑定手机可以获得金币奖励哦！",
        "又没中到大奖？试试使用幸运石增加点运气吧！",
        "想要中到更大的奖励吗？快试试超级下注吧！",
        "中到超级大奖后会放到视频中被人膜拜哦！",
        "精彩刺激的游戏即将开始……",
        "不要太羡慕别人一夜暴富！",
        "我的人生我主宰，就在今天！",
        "其实大奖并没有想的那么复杂，我也行，so easy！"
    };
    /// <summary>
    /// Starts at 20, but Awake overwrites it with the list's real count before any random pick is
    /// made.
    /// </summary>
    int loadTextLen = 20;

    /// <summary>
    /// A new list is built on each read, so Awake and OnDestroy register and remove the same set of
    /// names.
    /// </summary>
    private List<string> MessageList {
        get {
            List<string> list = new List<string>();
            list.Add("UpdateMessage");
            list.Add("UpdateExtract");
            list.Add("UpdateDownload");
            list.Add("UpdateProgress");
            list.Add("UpdateMessageCount");
            list.Add("UpdateMessageFileSize");
            list.Add("UpdateSucceed");
            list.Add("UpdateTips");
            list.Add("NewVersion_TIPS");
            return list;
        }
    }

    void Awake() {
        tipMessageBoxActivite(false);
        loadTextLen = loadTextlist.Count;
        barwidth = Bar.rect.width;
        barheight = Bar.rect.height;
        Bar.sizeDelta = new Vector2(0,barheight);
        // Removing before registering keeps a repeated Awake from subscribing this panel twice.
        RemoveMessage(this, MessageList);
        RegisterMessage(this, MessageList);
	}
	
	void Start () {
		
	}
    
    public override void OnMessage(IMessage message) {
        string name = message.Name;
        object body = message.Body;
        switch (name) {
            case "UpdateMessageCount":
                // The body must be a boxed int or the cast throws; resetting the counter starts a
                // fresh batch.
                m_TotalCount = (int)body;
                m_CurCount = 0;
                return;
            case "UpdateMessageFileSize":
                m_CurFileSize =body.ToString() + "KB";
                return;        
            case "UpdateMessage": {
                    m_CurCount++;
                    // Example: 30 of 120 gives 0.25, so the bar becomes 330 units wide. With a
                    // total of 0, the float division gives infinity, which the clamp below turns
                    // into 1.
                    float per = (float)m_CurCount / m_TotalCount;
                    if (per > 1) { per = 1; }
                    barwidth = per * 1320f;
                    Bar.sizeDelta = new Vector2(barwidth, barheight);

                    // The tip text changes on the first file and then on every twentieth file.
                    if (m_CurCount % 20 == 0 || m_CurCount == 1) {
                        LoadText.text = getRandomLoadText();
                    }
                    

                    if (!barheadStatus) {
                        barheadStatus = true;
                        BarHead.SetActive(barheadStatus);
                    }
                    // The head shows while the bar grows and is hidden once the bar reaches full
                    // width; both checks can fire in the same call.
                    if (barheadStatus && barwidth >= 1320) {
                        barheadStatus = false;
                        BarHead.SetActive(barheadStatus);
                    }
                    return;
                }
            case "UpdateProgress":
                m_CurFileUpdateSpeed = body.ToString();
                return;
            case "UpdateSucceed":
                LoadText.text = body.ToString() ;
                // Reapplies the last computed width.
                Bar.sizeDelta = new Vector2(barwidth,barheight);
                return;
            case "UpdateTips":
                tipMessageBoxActivite(true, body.ToString());
                return;
            case "NewVersion_TIPS":
                // Setting this flag switches TipsButtonFun from re-running extraction to the
                // download-and-exit path.
                AppConst.isNeedToDown = true;
                tipMessageBoxActivite(true, body.ToString());
                return;
        }
    }

    string getRandomLoadText() {
        System.Random ra = new System.Random();
        return loadTextlist[ra.Next(loadTextLen)];
    }
    
    /// <summary>
    /// Hiding the box, or passing an empty string, leaves the previous tip text in place.
    /// </summary>
    void tipMessageBoxActivite(bool showOrHide, string tips="") {
        tipMessageBox.SetActive(showOrHide);
        if (showOrHide && tips != string.Empty) {
            tipsText.text = tips;
        }
    }

    public void TipsButtonFun() {
        if (!AppConst.isNeedToDown) {
            // The counter is reset so progress restarts from zero when extraction runs again.
            m_CurCount = 0;
            tipMessageBoxActivite(false);
            var gameManager = AppFacade.Instance.GetManager<GameManager>("GameManager");
            gameManager.CheckExtractResource(); 
        }
        else {
            int runPhoneOS = Util.GetRunPlatform();
            string url = string.Empty;
            // Platform code 2 selects the Android package link, 1 the PC installer link and 3 the
            // iOS link.
            if (runPhoneOS == 2) {
                url = AppConst.AndroidApkUrl;
            }
            else if (runPhoneOS == 1) {
                url = AppConst.PCExeUrl;
            }
            else if (runPhoneOS == 3) {
                url = AppConst.IOSUrl;
            }
            Application.OpenURL(url);
            Util.ExitApp();
        }        
    }

    void OnDestroy() {
        RemoveMessage(this, MessageList);
        // The base OnDestroy runs only after this panel's subscriptions are removed.
        base.OnDestroy();
    }
}
