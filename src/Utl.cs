/*
 * Static helpers shared by the game: color building, bearings between two points turned into
 * eight-way, six-way or clock-face directions, resource cloning, atlas caching, device and player
 * ids, time conversion and sound playback. Every direction helper goes through calculateAngle, and
 * each treats its -1 result for coincident points in its own way. getAtlas keeps its cache in the
 * static atlasMap, and the background-sound helpers share the AudioSource on SCfg.self.mainCamera.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Net.Mail;
using System.Security.Cryptography;
using System.Net.NetworkInformation;

using UnityEngine;

public class Utl 
{
	public enum Direction
	{
		stay,         //位置
		forward,      //上
		back,         //下
		left,         //左
		right,        //右
		leftForward, //左上
		leftBack,    //左下
		rightForward,//右上
		rightBack,   //右下
		none
	};

	/// <summary>
	/// Caches atlases by resource path for all callers; nothing here removes entries.
	/// </summary>
	static private Hashtable atlasMap = new Hashtable();

	/// <summary>
	/// 颜色设置
	/// </summary>
	/// <param name="r">R.</param>
	/// <param name="g">The green component.</param>
	/// <param name="b">The blue component.</param>
	public static Color newColor(float r,float g,float b){
		float a = 255;
		return newColor (r, g, b, a);
	}
	
	/// <summary>
	/// 颜色设置
	/// </summary>
	/// <param name="r">R.</param>
	/// <param name="g">The green component.</param>
	/// <param name="b">The blue component.</param>
	/// <param name="a">The alpha component (transparency).</param>
	public static Color newColor(float r,float g,float b,float a){
		// Takes channels from 0 to 255, so newColor(255, 128, 0) gives roughly (1, 0.5, 0, 1), an
		// opaque color.
		return new Color(r / 255,g / 255,b / 255,a / 255);
	}
	/// <summary>
	/// Maps codes 0 to 7 onto the eight moving directions; any other code, negative ones included,
	/// yields stay.
	/// </summary>
	public static Direction chgDirect(int td){
		if (td == 4) {
			return Direction.forward;
		} else if (td == 0) {
			return Direction.back;
		} else if (td == 5) {
			return Direction.left;
		} else if (td == 2) {
			return Direction.right;
		} else if (td == 6) {
			return Direction.leftForward;
		} else if (td == 7) {
			return Direction.leftBack;
		} else if (td == 3) {
			return Direction.rightForward;
		} else if (td == 1) {
			return Direction.rightBack;
		} else {
			return Direction.stay;
		}
	}

	/**
	 * 通过cosA= （a2+b2-c2）/2ab;计算出夹角
	 */
	public static float calculateAngle(Vector2 fromPos , Vector2 toPos)
	{
		float angle = 0.0f;
		// ac is the vertical leg, bc the horizontal leg and ab the straight line, so the law of
		// cosines below gives the angle at fromPos between vertical and the target, from 0 to 90
		// degrees.
		float ac = Vector2.Distance(fromPos, new Vector2( fromPos.x , toPos.y));
		float bc = Vector2.Distance(new Vector2( fromPos.x , toPos.y) ,toPos);
		float ab = Vector2.Distance(toPos, fromPos);

		float c = ( ac * ac + ab * ab - bc * bc ) / ( 2 * ac * ab );
		float TempAngle = Mathf.Acos(c);
		
		//弧度转角度
		float  Tempangle = TempAngle*180/Mathf.PI;
		angle = Tempangle;
		if(ac * ab == 0)
		{
			angle = 0;
		}
		
		//这里通过正余弦定理计算出的角度都是锐角 也就意味着要根据两坐标的位置讨论最后的角度
		if( Mathf.Abs( toPos.x - fromPos.x) < 0.01f && Mathf.Abs( toPos.y - fromPos.y) < 0.01f)
		{
			angle = -1;
		}
		else if( Mathf.Abs( toPos.x - fromPos.x) < 0.01f && Mathf.Abs( toPos.y - fromPos.y) > 0.01f && toPos.y > fromPos.y)
		{
			//在正上
			angle = 0f;
		}
		else if( Mathf.Abs( toPos.x - fromPos.x) < 0.01f && Mathf.Abs( toPos.y - fromPos.y) > 0.01f && toPos.y < fromPos.y)
		{
			//正下
			angle = 180f;
		}
		else if( Mathf.Abs( toPos.x - fromPos.x) > 0.01f && toPos.x > fromPos.x && Mathf.Abs( toPos.y - fromPos.y) < 0.01f)
		{
			//正右
			angle = 90f;
		}
		else if( Mathf.Abs( toPos.x - fromPos.x) > 0.01f && toPos.x < fromPos.x && Mathf.Abs( toPos.y - fromPos.y) < 0.01f )
		{
			//正左
			angle = 270f;
		}
		else if(toPos.x > fromPos.x && toPos.y > fromPos.y)
		{
			//右上
			angle = Tempangle;
		}
		else if(toPos.x > fromPos.x && toPos.y < fromPos.y)
		{
			//右下
			angle = 180 - Tempangle;
		}
		else if(toPos.x < fromPos.x && toPos.y > fromPos.y)
		{
			//左上
			angle = 360 - Tempangle;
		}
		else if(toPos.x < fromPos.x && toPos.y < fromPos.y)
		{
			//左下
			angle = 180 + Tempangle;
		}
		return angle;
	}

	static public int getMoveDirectionDial(Vector2 from, Vector2 to) {
		float jiaodu = calculateAngle(from,to);
		int d = 0;
		// Splits the bearing into twelve 30-degree clock sectors centred on the hours, so 100
		// degrees gives 3; the -1 for coincident points also passes the first test and returns 12.
		if(jiaodu <= 15 || Mathf.Abs(360 - jiaodu) <= 15) {
			//上
			d = 12;
		} else if (jiaodu > 15 && jiaodu <= 45) {
			d = 1;
		} else if (jiaodu > 45 && jiaodu <= 75) {
			d = 2;
		} else if (jiaodu > 75 && jiaodu <= 105) {
			//右
			d = 3;
		} else if (jiaodu > 105 && jiaodu <= 135) {
			d = 4;
		} else if (jiaodu > 135 && jiaodu <= 165) {
			d = 5;
		} else if (jiaodu > 165 && jiaodu <= 195) {
			//下
			d = 6;
		} else if (jiaodu > 195 && jiaodu <= 225) {
			d = 7;
		} else if (jiaodu > 225 && jiaodu <= 255) {
			d = 8;
		} else if (jiaodu > 255 && jiaodu <= 285) {
			//左
			d = 9;
		} else if (jiaodu > 285 && jiaodu <= 315) {
			d = 10;
		} else if (jiaodu > 315 && jiaodu <= 345) {
			d = 11;
		}
		
		return d;
	}


	/**
	 * 输出方向, 包括所有情况
	 */
	public static Direction getMoveDirection(Vector2 from , Vector2 to)
	{
		float jiaodu = calculateAngle(from,to);
		Direction d = Direction.stay;
		// Eight 45-degree sectors centred on up, up-right and so on: 30 degrees gives rightForward
		// and 350 gives forward.
		if( jiaodu < 0 )
		{
			//目标点就是当前点
			d = Direction.stay;
		}
		else if( jiaodu <= 27.5 || Mathf.Abs(360 - jiaodu) <= 27.5)
		{
			//上
			d = Direction.forward;
		}
		else if( jiaodu > 27.5 && jiaodu <= 72.5 )
		{
			d = Direction.rightForward;
		}
		else if( jiaodu > 72.5 && jiaodu <= 117.5 )
		{
			//右
			d = Direction.right;
		}
		else if( jiaodu > 117.5 && jiaodu <= 162.5 )
		{
			d = Direction.rightBack;
		}
		else if( jiaodu > 162.5 && jiaodu <= 207.5 )
		{
			//下
			d = Direction.back;
		}
		else if( jiaodu > 207.5 && jiaodu <= 252.5 )
		{
			d = Direction.leftBack;
		}
		else if( jiaodu > 252.5 && jiaodu <= 297.5 )
		{
			//左
			d = Direction.left;
		}
		else if( jiaodu > 297.5 && jiaodu <= 342.5 )
		{
			d = Direction.leftForward;
		}
		return d;
	}

	/// <summary>
	/// A six-way variant without forward or back. Everything from 0 to 75 is rightForward and
	/// everything from 285 to 360 is leftForward, so straight up gives rightForward and straight
	/// down (180) gives rightBack.
	/// </summary>
	public static Direction getMoveDirection2(Vector2 from , Vector2 to)
	{
		float jiaodu = calculateAngle(from,to);
		Direction d = Direction.stay;
		if( jiaodu < 0 )
		{
			//目标点就是当前点
			d = Direction.stay;
		}
		else if( jiaodu <= 75)
		{

			d = Direction.rightForward;
		}
		else if( jiaodu > 75 && jiaodu <= 105 )
		{
			//右
			d = Direction.right;
		}
		else if( jiaodu > 105 && jiaodu <= 180 )
		{
			d = Direction.rightBack;
		}
		else if( jiaodu > 180 && jiaodu <= 255 )
		{
			d = Direction.leftBack;
		}
		else if( jiaodu > 255 && jiaodu <= 285 )
		{
			//左
			d = Direction.left;
		}
		else if( jiaodu > 285 && jiaodu <= 360 )
		{
			d = Direction.leftForward;
		}
		return d;
	}
	
	/**
	 * 克隆资源
	 */
	public static GameObject cloneRes(string resPath){
		GameObject go = null;
		try{
			// Any exception from loading or instantiating, such as a path with no prefab, is
			// logged with the path, and null is returned.
			go = UnityEngine.Object.Instantiate(Resources.Load(resPath, typeof(GameObject))) as GameObject;
		}catch(Exception e){
			Debug.LogError( "resPath==" + resPath + "    " + e );
		}
		return go;
	}

	public static UIAtlas getAtlas(string path){
		UIAtlas atlas = atlasMap[path] as UIAtlas;
		// Only a found prefab is cached, so a missing path runs Resources.Load again on every
		// call.
		if (atlas == null) {	
			GameObject atl = Resources.Load(path, typeof(GameObject)) as GameObject;
			if(atl != null){
				atlas = atl.GetComponent<UIAtlas> ();
				atlasMap[path] = atlas;
			}
		}
		return atlas;
	}

	public static void setSpriteFit(UISprite sprite, string sprName) {
		sprite.spriteName = sprName;
		//set imgShowObj local scale
		Vector3 scaleV = Vector3.one;
		// Scales the sprite to its outer size in pixels, so a 64 by 32 sprite ends with scale (64,
		// 32, 1).
		scaleV.x = sprite.sprite.outer.width;
		scaleV.y = sprite.sprite.outer.height;
		sprite.transform.localScale = scaleV;
	}

	public static string uuid(){
		// iPhone and Android use the platform device id; every other platform falls back to a MAC
		// address.
		if (Application.platform == RuntimePlatform.IPhonePlayer || Application.platform == RuntimePlatform.Android) {
			return SystemInfo.deviceUniqueIdentifier;
		} else {
			return Utl.GetMacAddress();
		}
	}

	public static string uid() {
		if (Application.platform == RuntimePlatform.WindowsEditor || Application.platform == RuntimePlatform.OSXEditor) {
			return uuid ();
		}
		// Outside the editors, a channel other than none becomes a prefix: channel x with no
		// stored GLVar.uid yields x_ followed by uuid().
		if ("none" != SCfg.channel) {
			return SCfg.channel + "_" + (string.IsNullOrEmpty(GLVar.uid) ? uuid () : GLVar.uid);
		} else {
			return uuid ();
		}
	}

	public static String GetMacAddress() {  
        string macAddresses = string.Empty; 
		NetworkInterface[] adapters = NetworkInterface.GetAllNetworkInterfaces();
        foreach (NetworkInterface adapter in adapters) {  
            PhysicalAddress address = adapter.GetPhysicalAddress();  
            // Returns the first adapter with a non-empty hardware address, or 00 when none has
            // one.
            if (address.ToString() != string.Empty) {  
                macAddresses = address.ToString();  
                return macAddresses;  
            }
        }
		return "00";
    }

	public static long getMillisecond(int d , int h , int m ){
		long ms = 0;
		// Each product is computed in long, so getMillisecond(1, 2, 3) = 86400000 + 7200000 +
		// 180000 = 93780000.
		ms += 86400000*(long)d;
		ms += 3600000*(long)h;
		ms += 60000*(long)m;
		return ms;
	}

	public static string millisecondToString(long time) {
		float millseconds = time;

		string timeStr = string.Empty;
		//天
		int day = (int) Mathf.Floor(millseconds / (1000 * 60 * 60 * 24));
		//小时
		int hour = (int) Mathf.Floor((millseconds % (1000 * 60 * 60 * 24)) / (1000 * 60 * 60));
		//分
		int minute = (int) Mathf.Floor((millseconds % (1000 * 60 * 60)) / (1000 * 60));
		//秒
		int sec = (int) Mathf.Floor((millseconds % (1000 * 60)) / 1000);

		// Seconds appear only when days, hours and minutes are all zero. 90061000 ms gives 1D 1H
		// 1M with a trailing space, 45000 gives 45S, and 0 gives an empty string.
		if (day != 0) {
			timeStr += day + "D ";
		}
		if (hour != 0) {
			timeStr += hour + "H ";
		}
		if (minute != 0) {
			timeStr += minute + "M ";
		}
		if (day == 0 && hour == 0 && minute == 0 && sec != 0 ) {
			timeStr += sec + "S ";
		}
		return timeStr;
	}

	public static void playAudio(string audio , float volume = 1) {
		try {
			AudioClip ac = Resources.Load (audio, typeof(AudioClip)) as AudioClip;
			// A missing clip plays nothing and logs nothing; only exceptions are logged.
			if (ac != null) {
				NGUITools.PlaySound (ac, volume);
			}
		} catch (System.Exception e) {
			Debug.LogError(audio + ":" + e);
		}
	}

	public static RaycastHit getCameraRayHit(Camera cam , Vector2 point) {
		RaycastHit hit;
		hit = new RaycastHit();
		Ray ray = cam.ScreenPointToRay(point);
		// The hit starts out default, so when nothing is struck the returned hit has a null
		// collider, which is the only sign of a miss.
		Physics.Raycast(ray, out hit);
		return hit;
	}

	public static void playBackSound(string path , bool loop = true) {
		path = "mp3/" + path;
		var backgroundSound = Resources.Load (path, typeof(AudioClip)) as AudioClip;
		AudioSource s = SCfg.self.mainCamera.GetComponent<AudioSource> ();
		s.loop = loop;
		// With music off the current clip is only paused and stays in place. A looping track
		// replaces the camera's clip, while a one-shot plays over it and leaves the clip as it is.
		if (!StorageStruct.my.music) {
			s.Pause ();
		} else {
			if (loop) {
				s.clip = backgroundSound;
				s.Play ();
			} else {
				s.PlayOneShot(backgroundSound);
			}
		}
	}

	public static void stopBackSound(){
		AudioSource s = SCfg.self.mainCamera.GetComponent<AudioSource> ();
		if (s != null) {
			s.Stop ();
		}
	}

	public static void PlaySoundWithCallback(MonoBehaviour go, AudioClip clip, CallbackWithParam callback){
		NGUITools.PlaySound (clip);
		// The coroutine runs on the given MonoBehaviour and calls back with the clip after the
		// clip's length has passed, so the callback fires only if that object stays active until
		// then.
		go.StartCoroutine (DelayedCallback (clip, clip.length, callback));
	}

	static IEnumerator DelayedCallback(AudioClip clip, float time, CallbackWithParam callback){
		yield return new WaitForSeconds(time);
		callback(clip);
	}
}
