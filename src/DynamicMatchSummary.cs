/*
 * Serializable strings describing a match's stadium, location, adjective and weather.
 */
using UnityEngine;

[System.Serializable]
public class DynamicMatchSummary
{
    public string _Stadium;
    public string _Location;
    public string _Adjective;
    public string _Weather;
}
