/*
 * Bridges the game to native Android code in both directions. Pay and YsdkCallback are static
 * helpers that each fetch the current activity from com.unity3d.player.UnityPlayer through JNI and
 * invoke one named Java method on it. Each catches any exception and logs only its message, so
 * callers never learn of a failure. PayCallback runs the other way: its public methods each take
 * one string, the shape a native UnitySendMessage call can reach on a component. Most of them
 * forward that string to a Lua handler on GamePayHandle through Util.CallMethod, while a few only
 * log it.
 */
using UnityEngine;
using LuaInterface;
using System;

/// <summary>
/// In every method, the Java method name and the argument order must match the activity's method
/// signature exactly.
/// </summary>
public class Pay
{

    public Pay()
    {
    }

    public static void AliPay(string info)
    {
        try
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            // Java methods are looked up by name at runtime, so a misspelled or missing method
            // shows up only as a logged exception, not a compile error.
            jo.Call("AlipayPay", info);
        }
        catch (Exception e)
        {
            // Only the message is logged; the stack trace is lost and nothing is returned to the
            // caller.
            MidaRo.Util.LogError(e.Message);
        }
    }
    public static void WXPay(string info)
    {

        try
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("WXPay", info);
        }
        catch (Exception e)
        {
            MidaRo.Util.LogError(e.Message);
        }

    }
    /// <summary>
    /// BDPay writes a log line before the call; the order id goes first and the info string second.
    /// </summary>
    public static void BDPay(string orderid, string info)
    {
        Debug.Log("百度支付响应");
        try
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("BDPay", orderid, info);
        }
        catch (Exception e)
        {
            MidaRo.Util.LogError(e.Message);
        }
    }

    public static void Pay360(string uid, string orderid, string info)
    {
        try
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            // Three strings are passed in the order uid, order id, info; the Java side receives
            // them by position, so swapping two changes their meaning without any error.
            jo.Call("PayGoods", uid, orderid, info);
        }
        catch (Exception e)
        {
            MidaRo.Util.LogError(e.Message);
        }
    }

    /// <summary>
    /// The check's outcome is not returned here; this call only hands info to the activity's
    /// CheckIsSimulator method.
    /// </summary>
    public static void ToCheckSimulator(string info)
    {
        try
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("CheckIsSimulator", info);
        }
        catch (Exception e)
        {
            MidaRo.Util.LogError(e.Message);
        }
    }
    public static void PayMuAnt(string info)
    {
        try
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("PayGood", info);
        }
        catch (Exception e)
        {
            MidaRo.Util.LogError(e.Message);
        }
    }
}



/// <summary>
/// Unity can only dispatch to these methods while the component sits on a GameObject. Lua targets
/// are matched by string, so each C# method name and the Lua function it forwards to must stay in
/// step with both the native and the Lua code.
/// </summary>
public class PayCallback : MonoBehaviour
{
    public PayCallback()
    {
    }
    //检测模拟器
    public void AndroidSimulatorCheckResult(string msg)
    {
        // Only the exact string "1" is forwarded, and to GlobalListener rather than GamePayHandle;
        // any other reply, such as "0" or an empty string, is dropped.
        if (msg == "1")
        {
            MidaRo.Util.CallMethod("GlobalListener", "AndroidSimulatorCheckResultFun", msg);
        }
    }
    public void AndroidLog(string msg)
    {
        MidaRo.Util.Log("AndoridLog  : " + msg);
    }

    public void AndroidErr(string msg)
    {
        MidaRo.Util.LogError("AndoridErr  : " + msg);
    }

    /// <summary>
    /// AlipayResult and AlipayBegin only log a warning; neither reaches Lua.
    /// </summary>
    public void AlipayResult(string result)
    {
        MidaRo.Util.LogWarning(" 支付宝返回 !!!! ！！！" + result);
    }

    public void AlipayBegin(string str)
    {
        MidaRo.Util.LogWarning(" 支付宝拉起 !!!! ！！！" + str);
    }

    /// <summary>
    /// Forwards the result string unchanged to MidasPayResult in Lua.
    /// </summary>
    public void MidasPayRequestBack(string result)
    {
        MidaRo.Util.CallMethod("GamePayHandle", "MidasPayResult", result);
    }

    public void BDPayRequestBack(string result)
    {
        Debug.Log("百度回调成功");
        MidaRo.Util.CallMethod("GamePayHandle", "BDPayResult", result);
    }

    public void Pay360RequestBack(string result)
    {
        Debug.Log("360回调成功");
        MidaRo.Util.CallMethod("GamePayHandle", "Pay360Result", result);
    }

    public void PayMuAntRequestBack(string result)
    {
        Debug.Log("360回调成功");
        MidaRo.Util.CallMethod("GamePayHandle", "PayMuAntResult", result);
    }

    /// <summary>
    /// The tip is logged at error level and also forwarded to Lua.
    /// </summary>
    public void WXPayTips(string msg)
    {
        MidaRo.Util.LogError("WXPayTips  : " + msg);
        MidaRo.Util.CallMethod("GamePayHandle", "WXPayTips", msg);
    }

    public void AndroidWindowTips(string msg)
    {
        MidaRo.Util.CallMethod("GamePayHandle", "AndroidWindowTips", msg);
    }

    /// <summary>
    /// The raw result is logged as a warning, then handed to IOSPayVerify in Lua, a name that
    /// differs from this method's.
    /// </summary>
    public void IOSResult(string result)
    {
        MidaRo.Util.LogWarning("IOSResult    :     " + result);
        MidaRo.Util.CallMethod("GamePayHandle", "IOSPayVerify", result);
    }

    public void IOSPayRequestBack(string result)
    {
        MidaRo.Util.CallMethod("GamePayHandle", "IOSPayRequestBackFun", result);
    }

    /// <summary>
    /// The Lua target name differs from this method's name (WeChartLoginBack goes to
    /// WeCartLoginCallFun), so searching for one will not find the other.
    /// </summary>
    public void WeChartLoginBack(string result)
    {
        MidaRo.Util.CallMethod("GamePayHandle", "WeCartLoginCallFun", result);
    }

    public void WXLoginBack(string result)
    {
        Debug.Log("微信登录回调成功");
        MidaRo.Util.CallMethod("GamePayHandle", "WXLoginCallFun", result);
    }

    public void YSDKWeChartLoginBack(string result)
    {
        MidaRo.Util.CallMethod("GamePayHandle", "YSDKWeCartLoginCallFun", result);
    }

    public void QQLoginBack(string result)
    {
        MidaRo.Util.CallMethod("GamePayHandle", "QQLoginCallFun", result);
    }

    public void IosUniqueuniqueDeviceIdentifier(string result)
    {
        MidaRo.Util.CallMethod("GamePayHandle", "IosUniqueuniqueDeviceIdentifierFun", result);
    }

    public void IosUniqueuniqueuniqueGlobalDeviceIdentifier(string result)
    {
        MidaRo.Util.CallMethod("GamePayHandle", "IosUniqueuniqueuniqueGlobalDeviceIdentifierFun", result);
    }

    public void BDLoginBack(string result)
    {
        MidaRo.Util.CallMethod("GamePayHandle", "BDLoginCallFun", result);
    }

    public void Login360Back(string result)
    {
        MidaRo.Util.CallMethod("GamePayHandle", "Login360CallFun", result);
    }

    public void WXShareReqIOSBack(string result)
    {
        MidaRo.Util.CallMethod("GamePayHandle", "WXShareReqBackIOSFun", result);
    }
    public void MuAntLoginBack(string result)
    {
        MidaRo.Util.CallMethod("GamePayHandle", "MuAntLoginCallFun", result);
    }
}

/// <summary>
/// Despite the name, nothing here receives callbacks; every member is a static outgoing call to the
/// activity.
/// </summary>
public class YsdkCallback
{
    public YsdkCallback()
    {
    }

    public static void LoginByQQorWX(int i)
    {
        try
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            // The int is passed unchanged as a Java int argument to linkYsdkLogin.
            jo.Call("linkYsdkLogin", i);
        }
        catch (Exception e)
        {
            MidaRo.Util.LogError(e.Message);
        }
    }

    public static void WXLoginByAndroid()
    {
        try
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            // Calls the activity's parameterless WXLogin method.
            jo.Call("WXLogin");
        }
        catch (Exception e)
        {
            MidaRo.Util.LogError(e.Message);
        }
    }

    public static void LoginBD()
    {
        try
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("BDLogin");
        }
        catch (Exception e)
        {
            MidaRo.Util.LogError(e.Message);
        }
    }

    public static void SwitchLoginBD()
    {
        try
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("SwitchLogin");
        }
        catch (Exception e)
        {
            MidaRo.Util.LogError(e.Message);
        }
    }

    public static void LoginOut()
    {
        try
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("letUserLogout");
        }
        catch (Exception e)
        {
            MidaRo.Util.LogError(e.Message);
        }
    }

    public static void AutoLogin()
    {
        try
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("letUserLogin");
        }
        catch (Exception e)
        {
            MidaRo.Util.LogError(e.Message);
        }
    }

    public static void Login360()
    {
        try
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("doSdkLogin");
        }
        catch (Exception e)
        {
            MidaRo.Util.LogError(e.Message);
        }
    }

    /// <summary>
    /// uid goes as a Java string and vip_days as a Java int, in that order.
    /// </summary>
    public static void Init360UserInfo(string uid, int vip_days)
    {
        try
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("InitUserInfo", uid, vip_days);
        }
        catch (Exception e)
        {
            MidaRo.Util.LogError(e.Message);
        }
    }

    public static void Switch360Account()
    {
        try
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("doSdkSwitchAccount");
        }
        catch (Exception e)
        {
            MidaRo.Util.LogError(e.Message);
        }
    }

    /// <summary>
    /// Four arguments are passed by position: an int type followed by the content, title and
    /// descriptions strings.
    /// </summary>
    public static void WXShare(int type, string content, string title, string descriptions)
    {
        try
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("WXShare", type, content, title, descriptions);
        }
        catch (Exception e)
        {
            MidaRo.Util.LogError(e.Message);
        }
    }

    /// <summary>
    /// As with the other methods here, a failed call is only logged and the method returns
    /// normally.
    /// </summary>
    public static void LoginMuAnt()
    {
        try
        {
            AndroidJavaClass jc = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
            AndroidJavaObject jo = jc.GetStatic<AndroidJavaObject>("currentActivity");
            jo.Call("LoginGame");
        }
        catch (Exception e)
        {
            MidaRo.Util.LogError(e.Message);
        }
    }
}
