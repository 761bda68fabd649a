/*
 * Runs one timer that periodically calls the client's heartbeat, and turns the list of type codes
 * a heartbeat returns into follow-up requests on the shared Net client. start and stop share the
 * static timer field. start does nothing while a timer exists, and stop disposes the timer and
 * clears the field so a later start can schedule a new one. callback handles the codes in list
 * order, so a repeated code repeats its requests.
 */
using System;
using System.Threading;
using Toolkit;

public class HeartBeat
{
    private static Timer timer = null;
    public static void start()
    {
        if (timer == null)
        {
            // Passes 1000 and 5000 to TimerEx.schedule with a null state, so heartBeat receives
            // null as its argument.
            timer = TimerEx.schedule(new TimerCallback(heartBeat), null, 1000,5000);
        }
    }

    public static void stop()
    {
        if (timer != null)
        {
            timer.Dispose();
            timer = null;
        }
    }

    public static void heartBeat(System.Object o)
    {
        Net.Client().heartbeat();
    }

    public static void callback(CocService.NHeartBeat types)
    {
        if (types == null || types.types == null || types.types.Count == 0) return;
        for (var i = 0; i < types.types.Count; i++)
        {
            // A code with no branch below, such as 14, fails every test and is skipped without
            // error.
            int type = (int)types.types[i];
            if (type == 2) Net.Client().getNewChats();      //全世界频道
            else if (type == 3) Net.Client().getDiamond();   //支付结果
            else if (type == 7) Net.Client().getNewPrivateChats();//私信频道
            else if (type == 1) Net.Client().getNewEmail();      //新的邮件来了
            else if (type == 6) Net.Client().getNewJoinRequest(GLVar.maxJoinClanRequestId);
            else if (type == 4)
            {
                Net.Client().viewJoinRequest();
                Net.Client().refreshAlliance();
                Net.Client().newAllianceEvent(GLVar.maxClanEventId);
            }
            else if (type == 5)
            {
                Net.Client().viewJoinRequest();
            }
            else if (type == 8)//解散联盟
            {
                Net.Client().refreshAlliance();
                // The local alliance is replaced with a fresh StAlliance before the top panel is
                // notified, so the panel's handler already sees the cleared value.
                StorageStruct.my.alliance = new StAlliance();
                NPanelManager.topPanel.onNetwork("onClanDisband", 0, string.Empty);
            }
            else if (type == 9) //更新联盟
            {
                Net.Client().refreshAlliance();
            }
            else if (type == 10) //联盟聊天
            {
                Net.Client().getNewAllianceChats(GLVar.maxClanChatId);
            }
            else if (type == 11) //求助请求
            {
                Net.Client().getNewNeedHelps(GLVar.maxClanRequestTroopId);
            }
            else if (type == 12) //求助需求
            {
                Net.Client().getNeedHelps();
            }
            else if (type == 13)
            {
                Net.Client().getNAllianceCharacters();
            }
            else if (type == 15)
            {
                Net.Client().refreshResource();
            }
        }
    }
}
