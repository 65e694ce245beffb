// Stand-in for the AdMob plug-in, which can't run here: it logs the banner that it would show.
using UnityEngine;

public static class AdvertisementHandler
{
    public enum AdvSize { SmartBanner }
    public enum AdvOrientation { LANDSCAPE }
    public enum Position { RIGHT, BOTTOM }
    public enum AnimationInType { NONE }
    public enum AnimationOutType { NONE }
    public enum LevelOfDebug { LOW }

    public static void Instantiate(string adUnitId, AdvSize size, AdvOrientation orientation, Position horizontal, Position vertical,
        bool testMode, AnimationInType animationIn, AnimationOutType animationOut, LevelOfDebug levelOfDebug) =>
        Engine.Log.Add($"AdMob banner set up: {size}, {orientation}, {horizontal} {vertical}");

    public static void EnableAds() => Engine.Log.Add("AdMob banner enabled");
}
