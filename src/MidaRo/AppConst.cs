/*
 * Holds process-wide configuration as static members: asset bundle naming, update and
 * version-check endpoints, per-platform version strings, build mode switches and a device
 * identifier computed once when the type initializes. The const members are fixed at compile time.
 * The static fields are writable and act as shared state for any code that reads them.
 */
using UnityEngine;

namespace MidaRo
{
    public class AppConst
    {
        public static string ExtName = ".unity3d";
        public static string AssetDir = "StreamingAssets";

        public static string MatBundleName = "Mat";
        public static string SoundBundleName = "sound";

        /// <summary>
        /// WebUrl1 and WebUrl2 start equal to WebUrl; being writable, the three can diverge once
        /// any of them is reassigned.
        /// </summary>
        public static string WebUrl = "http://update1.game.example:9599/newAndroidNew/";
        public static string WebUrl1 = "http://update1.game.example:9599/newAndroidNew/";
        public static string WebUrl2 = "http://update1.game.example:9599/newAndroidNew/";

        /// <summary>
        /// These start as an empty string, an empty string and 0, and are public writable slots for
        /// values set at runtime.
        /// </summary>
        public static string UserId = string.Empty;
        public static string SocketAddress = string.Empty;
        public static int SocketPort = 0;

        public static int IOSISNative = 1;


        /// <summary>
        /// Being const, these switches are copied into each caller at compile time, so changing one
        /// needs a rebuild of every assembly that reads it.
        /// </summary>
        public const bool DebugMode = false;

        public const bool ExampleMode = false;             //例子模式

        public const bool UpdateMode = true;               //更新模式

        public const bool LuaByteMode = true;              //Lua字节码模式

        public const bool LuaBundleMode = true;   //Lua代码AssetBundle模式

        public const int TimerInterval = 1;
        public const int GameFrameRate = 30;                //游戏帧频

        public const string AppName = "MidaRo";               //应用程序名称
        public const string LuaTempDir = "Lua/";                //临时目录
        public const string AppPrefix = AppName + "_";         //应用程序前缀


        //1 国服  2.外服
        public static int LanguageMode = 1;

        //获取渠道与版本
        public static int Channel_id_CS = 0;

        //公司帐号 
        public static string IosConfigUrl = "_obrefenIOS0";

        public static string AndroidConfigUrl = "66";

        public static string AndroidCurVersion = "v1.0.12";
        public static string PCCurVersion = "v1.0.12";
        public static string IOSCurVersion = "v1.0.12";


        public static string AndroidServerVersion = "v1.0.12";
        public static string PCServerVersion = "v1.0.12";
        public static string IOSServerVersion = "v1.0.12";

        public static bool isNeedToDown = false;

        //all  
        public static string VerCheckUrlAndroid = "http://update1.game.example:9599/Androidindex.html";
        public static string VerCheckUrlIos = "http://ios.game.example:9599/Iosindex.html";
        public static string VerCheckUrlPC = "http://update1.game.example:9599/PCindex.html";

        public static string AndroidApkUrl = "http://m.download.example/html/game.apk";
        public static string PCExeUrl = "http://m.download.example/html/game.rar";
        public static string IOSUrl = "https://itunes.apple.com/cn/app/idYOUR_APP_ID?mt=8";

        //设备唯一标识
        public static string EquipmentCode = Util.GetEquipmentCode();
        //资源文件目录
        public static string LoadAssetBundlePath = string.Empty;
        /// <summary>
        /// Recomputed on each read; for example, a dataPath of "/game/Assets" yields
        /// "/game/Assets/MidaRo".
        /// </summary>
        public static string FrameworkRoot
        {
            get
            {
                return Application.dataPath + "/" + AppName;
            }
        }

    }

}
