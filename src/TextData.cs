/*
 * Holds an inspector-edited list of ID and TEXT string pairs; no lookups are made on the IDs here
 * and no uniqueness is checked.
 */
using UnityEngine;
using System.Collections.Generic;




[System.Serializable]
public class TextData : MonoBehaviour
{

    [SerializeField]
    public List<TextDataStructure> txt = new List<TextDataStructure>();

    [System.Serializable]
    public class TextDataStructure
    {
        [SerializeField]
        public string ID = string.Empty;

        [SerializeField]
        public string TEXT = string.Empty;

    }
}
