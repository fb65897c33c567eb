using UnityEngine;
using UnityEngine.UI;
/// <summary>
/// All the methods related to legendary set scroll item
/// </summary>
public class UiLegendarySetScroll : MonoBehaviour
{

    /// <summary>
    /// Start this instance.
    /// </summary>
    void Start()
    {
    }

    /// <summary>
    /// Update this instance.
    /// </summary>
    void Update()
	{
	}

    /// <summary>
    /// Nexts the set.
    /// </summary>
    public void NextSet()
	{
       
	}

    /// <summary>
    /// Previouses the set.
    /// </summary>
    public void PrevSet()
	{
      
	}
}
