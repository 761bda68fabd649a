/*
 * MonoBehaviour for app-level lifecycle. Start shows the loading panel and applies the saved music
 * switch. Update handles the back key, pending disconnect requests and an optional FPS sample.
 * OnApplicationPause stops or restarts the heartbeat and the idle check. The static outOfNetWork
 * only records a message and a flag, and the next Update turns that into an alert or a direct call
 * to doOutOfNetWork, which logs out, cleans the town and returns the UI to the loading panel.
 * checkAnyBodyHere reschedules itself with Invoke until no click has been recorded for
 * checkAnyBody seconds.
 */
using System;
using System.Runtime.CompilerServices;
using UnityEngine;

public class Main : MonoBehaviour
{
    public bool isGetFPS = false;
    public static float fps;
    public GLVar.Mode mode;
    /// <summary>
    /// Idle limit in seconds, measured from GLVar.lastClickTime.
    /// </summary>
    private float checkAnyBody = 300f;
    private float lastInterval;
    private int frames;
    private static string hudMsg = string.Empty;
    public static bool isExitGame = false;
    public static bool isGoToHome = false;
    private static bool isOutOfNetWork = false;
    /// <summary>
    /// Time of the last pause in milliseconds derived from file time; 0 means no pause has been
    /// recorded.
    /// </summary>
    private long pauseTime = 0L;
    /// <summary>
    /// Length of each FPS sampling window in seconds.
    /// </summary>
    private float updateInterval = 1f;

    private void checkAnyBodyHere()
    {
        // ToFileTime counts 100 ns ticks, so dividing by 1E+07 gives seconds. For example, 2.5E+09
        // ticks since the last click is 250 s, which is under 300, so the check is re-invoked
        // after the remaining 50 s.
        float time = (DateTime.Now.ToFileTime() - GLVar.lastClickTime) / 1E+07f;
        if (time > this.checkAnyBody)
        {
            UIPAlert.self.initView("TID_ERROR_POP_UP_CONNECTION_LOST_TITLE", new CallbackWithParam(this.doOutOfNetWork), null);
        }
        else
        {
            base.Invoke("checkAnyBodyHere", this.checkAnyBody - time);
        }
    }

    public void doExitGame()
    {
        this.doExitGame(null);
    }

    public void doExitGame(object o)
    {
        Application.Quit();
    }

    public void doOutOfNetWork(object obj = null)
    {
        GLVar.isLogined = false;
        STown.clean();
        HeartBeat.stop();
        UIPVisit.self.clickCloseUIPVisitView();
        UIPAlert.self.closeUIPAlertViewNotReShowBot();
        UIRootCameraScroll.self.hideOffsetChildrensView();
        UIPAnnouncement.self.clickHideThisView();
        // All panels are hidden only when loading is not already on top; otherwise loading is
        // shown again.
        if (NPanelManager.topPanel != UIPLoading.self())
        {
            NPanelManager.hideAllPanel();
            NPanelManager.showTopPanel(UIPLoading.self());
        }
        else
        {
            NPanelManager.showPanel(UIPLoading.self());
        }
        if (GLVar.isOpenCloud)
        {
            GLVar.isOpenCloud = false;
            UIPCloud.self.hideOrShow(false);
            SCfg.self.battle.end();
        }
    }

    private void cancelExit(object obj)
    {
        isExitGame = false;
    }

    private void OnApplicationPause(bool isPause)
    {
        if (!isPause)
        {
            // Resuming restarts the full idle interval, however long the app was paused.
            base.Invoke("checkAnyBodyHere", this.checkAnyBody);
            if (this.pauseTime > 0L)
            {
                // File time divided by 10000 is milliseconds, so a pause longer than 60000 ms (60
                // s) forces the disconnect path and refreshes pauseTime.
                long now = DateTime.Now.ToFileTime() / 10000L;
                if ((now - this.pauseTime) > 60000L)
                {
                    this.doOutOfNetWork(null);
                    this.pauseTime = DateTime.Now.ToFileTime() / 10000L;
                }
            }
            // On this channel the first resume only sets isGoToHome; later resumes call the
            // channel's pause hook.
            if (SCfg.channel == "91and")
            {
                if (isGoToHome)
                {
                    Channel91And.self.pause(null);
                }
                else
                {
                    isGoToHome = true;
                }
            }
            else if (SCfg.channel == "91ios")
            {
                Channel91Ios.self.pause();
            }
            HeartBeat.start();
        }
        else
        {
            // Pausing records the time and stops the idle check and the heartbeat, which the
            // resume branch restarts.
            this.pauseTime = DateTime.Now.ToFileTime() / 10000L;
            base.CancelInvoke("checkAnyBodyHere");
            HeartBeat.stop();
        }
    }

    public static void outOfNetWork(string msg = "")
    {
        hudMsg = msg;
        isOutOfNetWork = true;
    }

    private void Start()
    {
        this.lastInterval = Time.realtimeSinceStartup;
        this.frames = 0;
        SWFResManager.downloadSwf();
        GLVar.currMode = this.mode;
        NPanelManager.showTopPanel(UIPLoading.self());
        // A stored musicSwitch of 0, or no stored value, starts the camera's music.
        int intValue = PlayerPrefs.GetInt("musicSwitch", 0);
        AudioSource component = SCfg.self.mainCamera.GetComponent<AudioSource>();
        if (intValue == 0)
        {
            component.Play();
        }
        else
        {
            component.Pause();
        }
        iPhoneSettings.screenCanDarken = false;
    }

    private void Update()
    {
        if ((Application.platform == RuntimePlatform.Android) || (Application.platform == RuntimePlatform.OSXEditor))
        {
            // Escape acts as the back key and leads to exit only when UIDataUtil.backToPreView
            // returns true. One channel exits through its own exit call, the other checked channel
            // does nothing, and every other channel shows a confirmation alert.
            if (Input.GetKeyUp(KeyCode.Escape) && UIDataUtil.backToPreView())
            {
                if (SCfg.channel == "91and")
                {
                    Channel91And.self.exit(new CallbackNoneParam(this.doExitGame));
                }
                else if (SCfg.channel != "91ios")
                {
                    UIPAlert.self.initView(string.Empty, "TID_tuichuqueren", new CallbackWithParam(this.doExitGame), null, new CallbackWithParam(this.cancelExit), null, 0);
                }
            }
            if (Input.GetKey(KeyCode.Home))
            {
                Debug.Log("isGoToHome======" + isGoToHome);
                isGoToHome = true;
            }
        }
        if (isOutOfNetWork)
        {
            // The flag is cleared first so that each request is handled once.
            isOutOfNetWork = false;
            HeartBeat.stop();
            // A non-empty message is shown in an alert whose callback runs doOutOfNetWork;
            // otherwise the cleanup runs at once.
            if (!string.IsNullOrEmpty(hudMsg))
            {
                UIPAlert.self.initView(hudMsg, new CallbackWithParam(this.doOutOfNetWork), null);
            }
            else
            {
                this.doOutOfNetWork(null);
            }
        }
        if (this.isGetFPS)
        {
            this.frames++;
            float realtimeSinceStartup = Time.realtimeSinceStartup;
            // Example: 45 frames over 1.5 s since lastInterval give an fps of 30, and counting
            // then restarts from this moment.
            if (realtimeSinceStartup > (this.lastInterval + this.updateInterval))
            {
                fps = this.frames / (realtimeSinceStartup - this.lastInterval);
                this.frames = 0;
                this.lastInterval = realtimeSinceStartup;
            }
        }
    }
}
