/*
 * Sets up ads per scene and shows them on demand. Outside the Windows editor, Start creates and
 * enables a smart banner when the Splash scene loads, and preloads a StartAppWrapper ad when the
 * Menu scene loads. The game-over and level-complete dialogs call enableStartappAd before they
 * change level.
 */
using UnityEngine;
using StartApp;

public class AdsControl : MonoBehaviour
{
    void Start ()
    {
        if(Application.platform != RuntimePlatform.WindowsEditor)
        if (Application.loadedLevelName == "Splash")         
        {
            AdvertisementHandler.Instantiate("YOUR_ADMOB_AD_UNIT_ID",
											AdvertisementHandler.AdvSize.SmartBanner,
											AdvertisementHandler.AdvOrientation.LANDSCAPE,
											AdvertisementHandler.Position.RIGHT,
											AdvertisementHandler.Position.BOTTOM,
											false,
											AdvertisementHandler.AnimationInType.NONE,
											AdvertisementHandler.AnimationOutType.NONE,
											AdvertisementHandler.LevelOfDebug.LOW);
			AdvertisementHandler.EnableAds ();
        }//endif

        if (Application.platform != RuntimePlatform.WindowsEditor)
            if (Application.loadedLevelName == "Menu")
                StartAppWrapper.loadAd();
    }

    public void enableStartappAd()
    {
        if (Application.platform != RuntimePlatform.WindowsEditor)
        { 
            // Loading straight after showing keeps an ad ready for the next call.
            StartAppWrapper.showAd();
            StartAppWrapper.loadAd();
        }
    }
}
