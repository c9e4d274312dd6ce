// Stand-in for the ad services, which can't be had here: AD loads and shows interstitial ads, RandomAd picks the
// house ad (one of the maker's other games, whose store pages GamePlay.AD1 opens). Nothing is shown but a line.
using UnityEngine;

public class AD : MonoBehaviour
{
    public bool loaded;
    public int shown;

    public void RequestInterstitial()
    {
        loaded = true;
    }

    public void ShowInterstitial()
    {
        if (!loaded)
        {
            return;
        }
        loaded = false;
        shown++;
        Debug.Log("interstitial ad shown");
    }
}

public class RandomAd : MonoBehaviour
{
    public static bool AdLoaded;
    public static int AdNumber;

    void Update()
    {
        if (!AdLoaded)
        {
            AdNumber = Random.Range(0, 8);
            AdLoaded = true;
        }
    }
}
