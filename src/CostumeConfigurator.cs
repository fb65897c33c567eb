using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// A team's costume prefab (Resources "TeamCostume/" + jersey id). It holds the kit of each
/// character type and the texts printed on the shirt. CostumeLoader places an instance under the
/// texture baker, picks the character type and the texts, and bakes the kit texture from it.
/// </summary>
public class CostumeConfigurator : MonoBehaviour
{
    [System.Serializable]
    public struct CostumeItem
    {
        public CharacterVariation.CharacterType _CharacterType;
        public GameObject _CostumeGO;
    }

    [SerializeField]
    private List<CostumeItem> _List_Costume = new List<CostumeItem>();
    [SerializeField]
    private Text _FrontText;
    [SerializeField]
    private Text _BackText;
    [SerializeField]
    private Text _BackText2;

    private CharacterVariation.CharacterType mCurrentCostume;

    /// <summary>
    /// Setting it shows the kit of that character type and hides the others, so the bake camera
    /// sees one kit only.
    /// </summary>
    public CharacterVariation.CharacterType CurrentCostume
    {
        get { return mCurrentCostume; }
        set
        {
            mCurrentCostume = value;
            for (int i = 0; i < _List_Costume.Count; i++)
            {
                if (_List_Costume[i]._CostumeGO != null)
                {
                    _List_Costume[i]._CostumeGO.SetActive(_List_Costume[i]._CharacterType == value);
                }
            }
        }
    }

    /// <summary>
    /// The team name on the front, and the name and number on the back. A costume without one of
    /// the text slots simply does not print that text.
    /// </summary>
    public void SetJerseyDisplyText(string aFrontText, string aBackText, string aBackText2)
    {
        if (_FrontText != null)
        {
            _FrontText.text = aFrontText;
        }
        if (_BackText != null)
        {
            _BackText.text = aBackText;
        }
        if (_BackText2 != null)
        {
            _BackText2.text = aBackText2;
        }
    }
}
