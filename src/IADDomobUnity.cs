/*
 * A MonoBehaviour that keeps its object alive across scene loads once it wakes. It offers static
 * show and close entry points, plus public callback methods named for banner and interstitial ad
 * events. All of these methods have empty bodies, so calling them returns without effect.
 */
using UnityEngine;

public class IADDomobUnity : MonoBehaviour
{
    private static string ONLINE_PUBLISHER_ID = "YOUR_PUBLISHER_ID"; //线上发布者ID
    private static string ONLINE_PLACEMENT_ID = "YOUR_PLACEMENT_ID"; //线上广告位ID
    private static string DOMOB_INTERSTITIAL = "Interstitial";

    private bool bShowIAD;

    private static string BANNER = "banner";
    float ShowTime = 20;

    void Awake()
    {
        // Passing the component marks its whole GameObject, so it is not destroyed when a new
        // scene loads.
        UnityEngine.Object.DontDestroyOnLoad(this);
    }

    #region //这些是需要的接口
    public static void ShowIAD()
    {
       
    }

    public static void CloseIAD()
    {
       
    }
    #endregion //这些是需要的接口
    void FixedUpdate()
    {
    }

    #region//这些是回调函数
    public void DMAdViewSuccessToLoadAd() { }

    public void DMWillPresentModalViewFromAd() { }

    public void DMAdViewFailToLoadAd(string info) { }

    public void DMDidDismissModalViewFromAd() { }

    public void DMApplicationWillEnterBackgroundFromAd() { }

    public void DMInterstitialSuccessToLoadAd() {
    
    }

    public void DMInterstitialFailToLoadAd(string info)
    {
    }

    public void DMInterstitialWillPresentScreen()
    {
    }

    public void DMInterstitialDidDismissScreen()
    {

    }

    public void DMInterstitialWillPresentModalView()
    {
    }

    public void DMInterstitialDidDismissModalView()
    {
    }

    public void DMInterstitialApplicationWillEnterBackground()
    {
    }

    #endregion
}
