/*
 * Clears the player's card inventory one frame after ClearData is called: ClearData only raises a
 * flag, and Update, seeing it, lowers it and consumes cards until the card list is empty.
 */
using System.Collections.Generic;
using UnityEngine;

public class ClearProfile : MonoBehaviour
{

    public bool clear;

    // Start is called before the first frame update
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        if(clear)
        {
            clear = false;
            Dictionary<string, string> dic = new Dictionary<string, string>();
            dic.Add("xp", "0");
            dic.Add("rp", "0");
            dic.Add("KEY_LEVEL","0");
            // Each pass consumes one unit of whatever card is first in the list, so the loop ends
            // only once the list becomes empty.
            while(ProfileManager.Instance.pList_AllCard.Count>0)
            {
                ProfileManager.Instance.ConsumeItemFromInvetory(ProfileManager.Instance.pList_AllCard[0].pProduct._ProductId
                                                               , 1, false);
            }
        }
    }
    public void ClearData()
    {
        clear = true;
    }
}
