/*
 * Pairs a delivery id with its integer values, which are set once by the constructor and read
 * through getters; the array getter returns the stored array itself.
 */
using System;
using UnityEngine;

[Serializable]
public class BowlingDeliveryData
{
    [SerializeField] private string mDeliveryId;
    [SerializeField] private int[] mDeliveryValues;
    
    public BowlingDeliveryData(string aDeliveryId, int[] aDeliveryValues)
    {
        mDeliveryId = aDeliveryId;
        mDeliveryValues = aDeliveryValues;
    }

    public int[] pDeliveryValues
    {
        get { return mDeliveryValues; }
    }

    public string pDeliveryId
    {
        get { return mDeliveryId; }
    }
}
