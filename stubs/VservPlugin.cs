/*
 * Stand-in for the VservPlugin ad SDK's Unity wrapper; there is no ad network here. Each call is
 * printed (Engine.Log keeps it). cacheAd and loadAd report back to the object named by
 * setCallbackHandlerName through SendMessage ("adViewDidCacheAd", "adViewDidLoadAd"), at the end of
 * the frame, as the plug-in calls back its handler; showAd only prints.
 */
using StandIn;
using UnityEngine;

public class VservPlugin
{
    readonly string zoneId;
    string handlerName;

    public VservPlugin(string zoneId, int adType)
    {
        this.zoneId = zoneId;
        Print("created, type " + adType);
    }

    void Print(string call) { Debug.Log("VservPlugin " + zoneId + ": " + call); }

    public void setCallbackHandlerName(string name)
    {
        handlerName = name;
        Print("setCallbackHandlerName " + name);
    }
    public void cacheAd()
    {
        Print("cacheAd");
        Engine.SendLater(handlerName, "adViewDidCacheAd", zoneId);
    }
    public void loadAd()
    {
        Print("loadAd");
        Engine.SendLater(handlerName, "adViewDidLoadAd", zoneId);
    }
    public void showAd() { Print("showAd"); }
    public void setAdListener() { Print("setAdListener"); }
    public void setDisplayOffline(bool offline) { Print("setDisplayOffline " + offline); }
    public void setViewMandatoryListener() { Print("setViewMandatoryListener"); }
    public void setPosition(int position) { Print("setPosition " + position); }
    public void setRefresh(bool refresh) { Print("setRefresh " + refresh); }
    public void pauseRefresh() { Print("pauseRefresh"); }
    public void resumeRefresh() { Print("resumeRefresh"); }
}
