/*
 * Turns a UC login into the game's user id. On login success the session id is signed, posted as
 * JSON, and the ucid in the reply becomes GLVar.uid before loginCallback runs; if the id changed,
 * Main.outOfNetWork runs first. The connection settings come from properties that switch to test
 * values when debugMode is true, which it never is here, so the constants are used.
 */
using UnityEngine;
using System.Text;
using System.Security.Cryptography;
using System;
using Toolkit;
using System.Collections;

public class ChannelUCAnd : MonoBehaviour
{
    private const string JavaClassName = "com.telsatix.koc.uc.Koc";
	
    public static ChannelUCAnd self;

    private const int isDebug = 1;
    private const string TEST_URL = "sdk.test4.g.uc.cn";
    private const string REMOTE_URL = "sdk.g.uc.cn";

    // 正式
    const int m_cpId = 0; 								//CP ID				
    const int m_gameId = 0;							//游戏ID
    const int m_serverid = 0;							//服务器ID
    const string m_apiKey = "YOUR_API_KEY";		//APIKEY

    public bool debugMode
    {
        get
        {
            return false;
        }
    }

    private int cpid
    {
        get
        {
            if (debugMode)
            {
                return 1;
            }
            return m_cpId;
        }
    }

    private int GameID
    {
        get
        {
            if (debugMode)
            {
                return 321;
            }
            return m_gameId;
        }
    }

    private int ServerID
    {
        get
        {
            if (debugMode)
            {
                return 329;
            }
            return m_serverid;
        }
    }

    private string APIKEY
    {
        get
        {
            if (debugMode)
            {
                return "YOUR_TEST_API_KEY";
            }
            return m_apiKey;
        }
    }

    public ChannelUCAnd()
    {
        self = this;
    }
	
	private CallbackNoneParam initCallback;
	private CallbackNoneParam loginCallback;
	
    public void init(CallbackNoneParam callback)
    {
        initCallback = callback;
    }
	
    public void login(CallbackNoneParam callback)
    {
		loginCallback = callback;
    }
	
	//计费
	public void pay(string orderSerial)
	{
	}
	
	public void enterUCCenter()
	{
	}
    
	/// <summary>
	/// Hashes the UTF-8 bytes of strText with MD5 and returns 32 lowercase hex characters:
	/// BitConverter gives pairs such as "3F-A0-...", and removing the dashes and lowering the case
	/// yields "3fa0...".
	/// </summary>
	public static string MD5Encrypt(string strText)  
    {  
        var result = MD5.Create().ComputeHash(UTF8Encoding.UTF8.GetBytes(strText));  
        return BitConverter.ToString(result).Replace("-", string.Empty).ToLower();  
    }  

    /// <summary>
    /// The signed text is cpid, then "sid=", then sid, then APIKEY, with no separators; with cpid 0
    /// and sid "abc" it begins "0sid=abc" and ends with the key.
    /// </summary>
    private string sidInfoSignStr(string sid)
    {
        string formatStr = "{0}sid={1}{2}";
        string paramWithoutSign = string.Format(formatStr, cpid.ToString(), sid.ToString(), APIKEY);

        string sign = MD5Encrypt(paramWithoutSign);
        return sign;
    }

    private string sidInfoStr(string sid)
    {
        // ToFileTime counts 100-nanosecond ticks, so dividing by 10000 gives milliseconds, which
        // serve as the request id.
        string timestamp = (DateTime.Now.ToFileTime() / 10000).ToString();
        string sign = sidInfoSignStr(sid);
        string json = "{\"id\":" + timestamp + ",\"service\":\"ucid.user.sidInfo\",\"data\":{\"sid\":\"" + sid + "\"},\"game\":{\"cpId\":" + cpid + ",\"gameId\":" + GameID + ",\"channelId\":\"2\",\"serverId\":" + ServerID + "},\"sign\":\"" + sign + "\"}";
        return json;
    }

    /// <summary>
    /// Returns the ucid for a session id, or an empty string when the reply is empty, lacks a data
    /// map or lacks a non-empty ucid, or when any step throws; exceptions are logged, not rethrown.
    /// </summary>
    public string getUcid(string sid)
    {
        try
        {
            string data = sidInfoStr(sid);
            String host = debugMode ? TEST_URL : REMOTE_URL;
            Byte[] postdata = Encoding.UTF8.GetBytes(data);
            var enc = Toolkit.HttpEx.post2(host, 80, "ss", postdata);
            var str = Encoding.UTF8.GetString(enc);
            Debug.Log("enc====" + str);
            if (string.IsNullOrEmpty(str)) return string.Empty;
            // If the JSON root is not an object, this cast throws, and the catch turns that into
            // an empty result.
            Hashtable obj = (Hashtable)Toolkit.JSON.JsonDecode(str);
            if (null != obj && obj.Count > 0)
            {
                Hashtable data1 = MapEx.getMap(obj, "data");
                if (null == data1) return string.Empty;

                string ucid = MapEx.getString(data1, "ucid");
                string nickName = MapEx.getString(data1, "nickName");
                if (null == ucid || ucid.Length <= 0) return string.Empty;
                return ucid;
            }
        }
        catch (Exception e) {
            Debug.LogError(e);
        }
        return string.Empty;
    }

    public void exit()
    {
    }

	private void OnInitSuccess(string result)
	{
		Debug.Log("OnInitSuccess======uc");
		if(initCallback!=null){
			initCallback();
		}
	}
	
	private void OnInitFail(string result)
	{
		Debug.Log("OnInitFail======uc");
		UIPAlert.self.initView(result,null,null);
	}
	
	private void OnLoginSuccess(string sid)
	{
		Debug.Log ("OnLoginSuccess==ucid==" + sid);
		string ucid = getUcid (sid);
		// Example: with GLVar.uid "a" and getUcid returning "b", uid becomes "b" and
		// Main.outOfNetWork(null) runs before loginCallback. If getUcid returns empty while uid
		// was "a", outOfNetWork still runs because the id changed, then the alert shows and
		// loginCallback is skipped.
		if (ucid != GLVar.uid) {
			GLVar.uid = ucid;
			Main.outOfNetWork(null);
		}
		GLVar.uid = ucid;
		if(string.IsNullOrEmpty(GLVar.uid))
		{
			UIPAlert.self.initView("取得UCID失败!",null,null);
			return ;
		}
		
		if(loginCallback!=null)
		{
			loginCallback();
		}
	}

	private void OnLoginFail(string msg)
	{
        Debug.Log("OnLoginFail==" + msg);
		UIPAlert.self.initView(msg,null,null);
        GLVar.uid = String.Empty;
        Main.outOfNetWork(null);
	}
	
	private void OnPaySuccess(string result)
	{
	}

	private void OnPayFail(string msg)
	{
		UIPAlert.self.initView(msg,null,null);
	}
}
