using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// All the methods related to legendary set scroll item
/// </summary>
public partial class UISetButton : MonoBehaviour
{
    public Image _LineLeft;
    public Image _LineRight;
    public Text _ButtonText;
    public int index;
    public Color _ActiveColor = Color.white;
    public Color _InactiveColor = new Color(0.5f, 0.5f, 0.5f, 1f);

    /// <summary>
    /// Raises the enable event.
    /// </summary>
    void OnEnable()
    {
        // Both lines stay hidden until ActiveEffect(true) marks this button.
        _LineLeft.gameObject.SetActive(false);
        _LineRight.gameObject.SetActive(false);
        GetComponent<Button>().onClick.AddListener(() => OnBtnClick());
    }

    /// <summary>
    /// Active the effect.
    /// </summary>
    /// <param name="active">If set to <c>true</c> active.</param>
    public void ActiveEffect(bool active)
    {
        if(active)
        {
            _ButtonText.color = _ActiveColor;
        }
        else
        {
            _ButtonText.color = _InactiveColor;
        }
        // Both side lines follow the same flag as the text colour.
        _LineLeft.gameObject.SetActive(active);
        _LineRight.gameObject.SetActive(active);
    }
    /// <summary>
    /// Ons the button click.
    /// </summary>
    public void OnBtnClick()
    {
        Debug.Log(index);
        // Only the index and scroll target change here. GetNextBtnPos moves the highlight.
        UiBottomBarManager.Instance._CurrentActiveSet = index;
        UiBottomBarManager.Instance.GetNextBtnPos();
    }

}
