// Stand-in for the analytics service: it logs the screen's name and sends nothing.
using UnityEngine;

public static class GA_Analytics
{
    public static void LogScreen(string screen) => Debug.Log("GA_Analytics: screen " + screen);
}
