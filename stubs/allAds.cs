// Stand-in for allAds, the ad service. It shows no ad: it keeps the placements asked for, in order,
// and prints each.
using System.Collections.Generic;
using UnityEngine;

public class allAds : MonoBehaviour
{
    public readonly List<string> asked = new List<string>();

    public void showAllAds(string placement)
    {
        asked.Add(placement);
        print("ad asked for: " + placement);
    }
}
