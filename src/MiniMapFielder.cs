/*
 * Logs, under the preset name, the UI positions of all child objects as one comma-separated list
 * of x,y pairs, scaled down to a coarser grid.
 */
using UnityEngine;
using System.Collections.Generic;

public class MiniMapFielder : MonoBehaviour
{
    public List<Vector3> _FielderPosList = new List<Vector3>();

    public string _PresetName = string.Empty;

    string finalPos = string.Empty;

    public void StorePos()
    {
        finalPos = string.Empty;

        for(int ctr = 0; ctr < transform.childCount ; ++ctr)
        {
            GameObject lGO = transform.GetChild(ctr).gameObject;
            Vector2 lFinalpos = GetFinal2dPos(lGO.GetComponent<RectTransform>().anchoredPosition);

            // Only the last pair leaves out the trailing comma, so three children print six
            // numbers separated by five commas.
            if(ctr == transform.childCount - 1)
                finalPos += lFinalpos.x + "," + lFinalpos.y;
            else
                finalPos += lFinalpos.x + "," + lFinalpos.y + ",";
        }

        Debug.Log(_PresetName+'\n'+ finalPos);
    }



    /// <summary>
    /// Divides each axis by five and rounds it. An anchored position of (123, -47) becomes (24.6,
    /// -9.4) and then (25, -9); Mathf.Round sends exact halves to the even neighbour.
    /// </summary>
    private Vector2 GetFinal2dPos(Vector2 uival_)
    {
        float x_ = uival_.x / 5f;
        float y_ = uival_.y / 5f;
        x_ = Mathf.Round(x_);
        y_ = Mathf.Round(y_);
        return new Vector2(x_, y_);
    }
}
