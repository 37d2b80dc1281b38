// Stand-in for the analytics plugin (Google Universal Analytics): every event hit is kept and logged here;
// nothing is sent anywhere.
using System.Collections.Generic;
using UnityEngine;

public class Analytics
{
    public static readonly Analytics gua = new Analytics();

    public readonly List<string> hits = new List<string>();

    public void sendEventHit(string eventCategory, string eventAction, string eventLabel = null, int eventValue = -1)
    {
        string hit = eventCategory + " / " + eventAction;
        if (eventLabel != null)
            hit += " / " + eventLabel;
        if (eventValue >= 0)
            hit += " / " + eventValue;
        hits.Add(hit);
        Debug.Log("Analytics event: " + hit);
    }
}
