/*
 * Ends a splash logo animation. AnimEnd shows ads, turns on the sound object, hides the logo's
 * parent and sets the static OnAnimDone. Because that flag is static, later loads of the scene
 * take the same steps straight away in Awake.
 */
using UnityEngine;

public class LogoAnim : MonoBehaviour
{

    public GameObject SoundObj;
    public static bool OnAnimDone = false;


    void Awake()
    {

        if (OnAnimDone)
        {
            print("After");
            ConsoliAds.Instance.ShowBanner(9);
            ConsoliAds.Instance.ShowInterstitial(0);
            SoundObj.SetActive(true);
            gameObject.transform.parent.gameObject.SetActive(false);
        }
    }

    public void CallAd()
    {
        print("splah Ads");
    }
	public void AnimEnd()
    {
        print("AnimEnd");
        ConsoliAds.Instance.ShowBanner(9);
        ConsoliAds.Instance.ShowInterstitial(0);
        OnAnimDone = true;
        SoundObj.SetActive(true);
        gameObject.transform.parent.gameObject.SetActive(false);
    }

}
