/*
 * Serializable pair of an ad id and an image name.
 */
using UnityEngine;

[System.Serializable]
public class AdvertsData
{
    [SerializeField] public string _AdID;
    [SerializeField] public string _ImageName;
}
