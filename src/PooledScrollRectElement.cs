using UnityEngine;
using UnityEngine.UI;

using System.Collections.Generic;

// base class that takes care of populating cells with data on the basis of current index
// we can create concrete classes extending this class that implement different kinds of cells
public abstract class PooledScrollRectElement<T> : MonoBehaviour
{

    #region Methods
    /// <summary>
    /// Setup the cell element on the basis of placement
    /// </summary>
    /// <param name="placement"></param>
    /// <param name="allData"></param>
    public abstract void Setup(int placement, List<T> allData);


    #endregion
}
