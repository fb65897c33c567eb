using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Moves its icon to the tracked player's scaled world position each frame.
/// </summary>
public class MiniMapIcon : MonoBehaviour
{
    int count;
    RectTransform imageIconRect;
    Vector3 mTemp = Vector3.zero;
    Vector2 mAnchorPos = Vector2.zero;
    // Use this for initialization
    void Start()
    {
        // Each icon takes the next shared counter value as its PlayerList index. This holds only
        // if icons start in creation order and CountIcon starts at 0.
        count = MiniMap.Instance.CountIcon;
        MiniMap.Instance.CountIcon++;
        imageIconRect = GetComponent<RectTransform>();
    }
    // Update is called once per frame
    void Update()
    {
        mTemp = MiniMap.Instance.PlayerList[count].GetPosition();
        mAnchorPos.x = mTemp.x * MiniMap.Instance.ratioX;
        mAnchorPos.y = mTemp.z * MiniMap.Instance.ratioY;
        
        // This compares the squared distance between the current and the target position.
        float theMagnitude = (imageIconRect.anchoredPosition - mAnchorPos).sqrMagnitude;
        if(theMagnitude < -2 || theMagnitude > 2)
        {
            imageIconRect.anchoredPosition = mAnchorPos;
        }
    }
}
