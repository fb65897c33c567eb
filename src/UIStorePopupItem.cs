/*
 * Fills one store popup entry: it sets the value text, can put an Image with a sprite from
 * Resources behind the item, and can reparent a supplied object into the card area, scaled and
 * sized to fill it.
 */
using UnityEngine;
using UnityEngine.UI;

public class UIStorePopupItem : MonoBehaviour {
    [SerializeField]
    private Text _ItemValue;
    [SerializeField]
    private Transform _ItemParent;
    [SerializeField]
    private RectTransform _CardParent;
    public void SetItem(string aItemName, string aItemValue, string aBgImagePath = null, GameObject aItemPrefab = null, float aUniqueScaleFactor = 1) {
        _ItemValue.text = aItemValue;
        if (aBgImagePath != null) {
            
            Sprite aBgSprite = Resources.Load<Sprite>(aBgImagePath);
            // The Image is added before the load is checked, so a path that loads nothing still
            // leaves an empty Image on the item parent.
            _ItemParent.gameObject.AddComponent<Image>();
            if(aBgSprite != null) {
                _ItemParent.gameObject.GetComponent<Image>().sprite = aBgSprite;
                _ItemParent.gameObject.GetComponent<Image>().SetNativeSize();
            }
            
        }
        if (aItemPrefab != null) {
            aItemPrefab.transform.SetParent(_CardParent);
            aItemPrefab.transform.localPosition = Vector3.zero; 
            // The scale is uniform on all axes, so a factor of 1.5 gives (1.5, 1.5, 1.5).
            aItemPrefab.transform.localScale = Vector3.one * aUniqueScaleFactor;
            // A card area of 200x300 gives a sizeDelta of 200x300.
            aItemPrefab.GetComponent<RectTransform>().sizeDelta = new Vector2(_CardParent.rect.width, _CardParent.rect.height);
        }
        
    }
   
}
