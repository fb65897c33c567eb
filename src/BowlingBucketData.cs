/*
 * Bucket of delivery ids; the constructor splits the comma list into DeliveryIDs without trimming
 * spaces.
 */
using System;
using UnityEngine;

[Serializable]
public class BowlingBucketData
{
    public string BucketId;
    public string DeliveryList;
    public string[] DeliveryIDs;

    public BowlingBucketData(string aID, string aDeliveryIDs)
    {
        BucketId = aID;
        DeliveryIDs = aDeliveryIDs.Split(',');

    }
}
