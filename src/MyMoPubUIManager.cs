using UnityEngine;

/// <summary>
/// This is a simple example of an app using MoPub Ads.
/// </summary>
public class MyMoPubUIManager : MonoBehaviour
{

    // Banner ids that (for purposes of this sample) we hard-code in.

	string _bannerAdUnitId = "YOUR_BANNER_AD_UNIT_ID";

    private string results = string.Empty;
    private bool firstRun = true;
   
    /// <summary>
    /// Start this instance.
    /// Creates the banner at the bottom of the screen.
    /// </summary>
    void Start()
    {
       // The banner is created once here; loadEvent hides it as soon as it loads.
       MoPub.createBanner(_bannerAdUnitId, MoPubAdPosition.BottomCenter);
        results = "created";
    }

    /// <summary>
    /// The event is static, so subscribe only while enabled and remove the handler in OnDisable.
    /// Otherwise a disabled or destroyed manager would still receive loads.
    /// </summary>
    void OnEnable(){
        MoPubManager.onAdLoadedEvent += loadEvent;
    }

    void OnDisable(){
        MoPubManager.onAdLoadedEvent -= loadEvent;
    }

    void loadEvent(float height){
       // Every load hides the banner, so it stays hidden until ShowAd is called.
       MoPub.showBanner(false);
    }

    /// <summary>
    /// Mono Update.
    /// </summary>
    void Update()
    {
    }

public void ShouldHideBanner(bool hide){ Debug.Log(hide.ToString());
results = "loaded";
MoPub.showBanner(!hide); }



    public void ShowAd()
    {
        Debug.Log("Show");

        if(firstRun){
            firstRun = false;
        }

        MoPub.showBanner(true);

        results = "showing";
       
    }
 



    public void HideAd()
    {
        Debug.Log("Hide");
        MoPub.showBanner(false);
        results = "hiding";
    }



}
