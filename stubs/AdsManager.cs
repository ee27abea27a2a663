// Stand-in for the ad service, which is not rebuilt here: it only says where an ad would show.
using UnityEngine;

public class AdsManager
{
	public static readonly AdsManager Instance = new();

	public void showInterstatial() => Debug.Log("Ad: interstitial");
	public void showAdOnMainMenuPlayButton(int id) => Debug.Log("Ad: main menu play button " + id);
}
