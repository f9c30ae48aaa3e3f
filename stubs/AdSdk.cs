/*
 * Stand-in for the AdSdk ad and activity-report SDK; there is no ad service here. Each static call
 * is printed, and Engine.Log keeps it so that it can be read.
 */
using UnityEngine;

public static class AdSdk
{
    public static void start() { Debug.Log("AdSdk.start()"); }
    public static void setLocationQuantity(int quantity) { Debug.Log("AdSdk.setLocationQuantity(" + quantity + ")"); }
    public static void activityStart() { Debug.Log("AdSdk.activityStart()"); }
    public static void activityStop() { Debug.Log("AdSdk.activityStop()"); }
    public static void setTimeChestAnimation(bool on) { Debug.Log("AdSdk.setTimeChestAnimation(" + on + ")"); }
}
