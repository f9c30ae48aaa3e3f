/*
 * A sample screen whose four on-screen buttons load or cache a banner or a full-screen ad through
 * two VservPlugin objects, both created in Start and told to report back to this object's name.
 * The public methods taking one string are the callback targets; most only log, but
 * adViewDidCacheAd shows whichever ad the last cache button asked for, as recorded in isBannerAd.
 * The object survives scene loads, Escape quits the app, and pausing or resuming the app pauses or
 * resumes refresh on both plugins.
 */
using UnityEngine;

public class AndroidVMAXUnitySampleApp : MonoBehaviour {

    private VservPlugin vservPluginBanner;			
    private VservPlugin vservPluginInterstitial;
    /// <summary>
    /// Set only by the two cache buttons, never by the load buttons, so after "cacheAd(Banner)" it
    /// stays true until "cacheAd(Interstitial)" is pressed; the cache callbacks read it to decide
    /// which plugin the result belongs to.
    /// </summary>
    private bool isBannerAd = false;
    private int fontSize = 20;
    /// <summary>
    /// Passed to setPosition both when the banner is loaded and again when a cached banner is
    /// shown, so both paths place it the same way.
    /// </summary>
    private int position = 8;

    void Start  ()
    {
        // The plugins exist only after Start, so the buttons and callbacks depend on Start having
        // run; the null checks in OnApplicationPause cover calls that come while these fields are
        // still unset.
        vservPluginBanner = new VservPlugin("BANNER_ZONE_ID", 0);
        vservPluginInterstitial = new VservPlugin("INTERSTITIAL_ZONE_ID", 1);
        // Both plugins report to this object's name, which is why Awake keeps the object alive
        // across scene loads.
        vservPluginInterstitial.setCallbackHandlerName(gameObject.name);
        vservPluginBanner.setCallbackHandlerName(gameObject.name);
    }

    // Update is called once per frame
    void Update ()
    {
        if(Input.GetKeyUp(KeyCode.Escape)) 
        {
            Application.Quit();
        }
    }

    void Awake()
    {
        DontDestroyOnLoad(this);
    }

    void OnGUI()
    {
        // GUI.Button with a Rect inside a layout area is placed relative to the area's corner, so
        // the first button at (10, 80) lands at screen (20, 120).
        GUILayout.BeginArea (new Rect (10, 40, Screen.width, 700));
        GUILayout.BeginHorizontal();
        // Changes the shared skin's button font every frame, which also affects any other GUI
        // buttons drawn afterwards.
        GUI.skin.button.fontSize = fontSize;
        if(GUI.Button(new Rect(10, 80, Screen.width - 30, 50), "loadAd(Interstitial)"))
        {
            vservPluginInterstitial.loadAd();
            vservPluginInterstitial.setAdListener(); 
            vservPluginInterstitial.setDisplayOffline(true);
            vservPluginInterstitial.setViewMandatoryListener(); 
        }

        if(GUI.Button(new Rect(10, 170, Screen.width - 30, 50), "loadAd(banner) "))
        {
            vservPluginBanner.setPosition(position);
            vservPluginBanner.loadAd();
            vservPluginBanner.setAdListener(); 
        }

        if(GUI.Button(new Rect(10, 260, Screen.width - 30, 50), "cacheAd(Interstitial)"))
        {
            // Refresh is turned off before caching, and the flag is cleared so the cache callback
            // shows the interstitial.
            vservPluginInterstitial.setRefresh(false);
            vservPluginInterstitial.cacheAd();
            isBannerAd = false;
            vservPluginInterstitial.setAdListener(); 
        }

        if(GUI.Button(new Rect(10, 350, Screen.width - 30, 50), "cacheAd(Banner)"))
        {
            vservPluginBanner.setRefresh(false);
            vservPluginBanner.cacheAd();
            isBannerAd = true;
            vservPluginBanner.setAdListener(); 
        }
        GUILayout.EndHorizontal();
        GUILayout.EndArea(); 
    }

    void OnApplicationPause(bool pauseStatus)
    {
        if (pauseStatus)
        {
            if(vservPluginBanner != null){
                vservPluginBanner.pauseRefresh();
            }
        }
        else
        {
            if(vservPluginBanner != null){
                vservPluginBanner.resumeRefresh();
            }
        }

        if (pauseStatus)
        {
            if(vservPluginInterstitial != null){
                vservPluginInterstitial.pauseRefresh();
            }
        }
        else
        {
            if(vservPluginInterstitial != null){
                vservPluginInterstitial.resumeRefresh();
            }
        }
    }

    public void didFailedToLoadAd(string unusedMessae){
        Debug.Log("didFailedToLoadAd Loaded Successfully");
    }

    public void AdStateChanged(string unusedMessae){
        Debug.Log("AdStateChanged Loaded Successfully");
    }

    /// <summary>
    /// Whichever cache button was pressed last decides the ad shown; if both are pressed before a
    /// callback arrives, both results go to that same plugin.
    /// </summary>
    public void adViewDidCacheAd(string unusedMessae){
        if (isBannerAd) {
            Debug.Log("banner ad cached called");
            vservPluginBanner.setPosition(position);
            vservPluginBanner.showAd();
        } else {
            Debug.Log("Full screen ad cached called");
            vservPluginInterstitial.showAd();
        }
        Debug.Log("adViewDidCacheAd Loaded Successfully" + unusedMessae);
    }

    public void adViewDidLoadAd(string unusedMessae){
        Debug.Log("adViewDidLoadAd Loaded Successfully");
    }

    public void didFailedToCacheAd(string unusedMessae){
        if (isBannerAd) {
            Debug.Log("banner ad cache failed");
        } else {
            Debug.Log("Full screen ad cached failed");
        }
    }

    public void didInteractWithAd(string unusedMessae){
        Debug.Log("didInteractWithAd Loaded Successfully");
    }

    public void willDismissOverlay(string unusedMessae){
        Debug.Log("willDismissOverlay Loaded Successfully");
    }

    public void willLeaveApp(string unusedMessae){
        Debug.Log("willLeaveApp Loaded Successfully");
    }

    public void willPresentOverlay(string unusedMessae){
        Debug.Log("willPresentOverlay Loaded Successfully");
    }

    public void onConnectionFailure(string unusedMessae){
        Debug.Log("onConnectionFailure Loaded Successfully");
    }
}
