/*
 * Pairs a fielding preset id with its integer values; both are read-only after construction,
 * though the array getter hands out the stored array itself.
 */
using System;
using UnityEngine;


[Serializable]
public class FieldingPresetData
{
    [SerializeField] private string mPresetId;
    [SerializeField] private int[] mPresetValues;

    private FieldingPresetData()
    {
    }

    public FieldingPresetData(string aPresetId, int[] aPresetValues)
    {
        mPresetId = aPresetId;
        mPresetValues = aPresetValues;
    }

    public string pPresetId
    {
        get { return mPresetId; }
    }

    public int[] pPresetValues
    {
        get { return mPresetValues; }
    }
}
