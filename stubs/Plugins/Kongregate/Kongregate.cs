// Stand-in for the web portal's statistics service (not rebuilt): it prints each stat it is given.
using UnityEngine;

public static class Kongregate
{
    public static void SubmitStat(string statName, long value) { EngineHost.Log("[stat] " + statName + " " + value); }
}
