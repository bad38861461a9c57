// Stand-in for the ad service: no ad can be shown here, so each request is logged and a rewarded
// video is reported not watched.
using System;
using UnityEngine;

public enum ADType
{
    NativeEndAD, SceneVideoAD, RewardVideoAD
}

public enum ADSpot
{
    FailInformation, Fail, Nextlevel, CompleteInformation, Complete
}

public class ADInterface
{
    public static ADInterface Instance = new ADInterface();

    public void SendADEvent(ADType type, ADSpot spot) => Debug.Log("Ad " + type + " at " + spot);

    public void SendADVideoEvent(ADType type, ADSpot spot, Action<bool> watched)
    {
        SendADEvent(type, spot);
        watched(false);
    }
}
