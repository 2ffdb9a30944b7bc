// Stand-in for the ad network's receiver on the object tagged ads_obj: logs each request, shows no ad.
using UnityEngine;

public class AdsManager : MonoBehaviour {
    void start_ad() => Debug.Log("ads: start_ad");

    void ShowAdmobInterstitial() => Debug.Log("ads: ShowAdmobInterstitial");
}
