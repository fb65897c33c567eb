using UnityEngine;
using UnityEngine.UI;

public class UiLegendaryEventItem : MonoBehaviour
{

	/// <summary>
	/// This component holds no state or behaviour.
	/// </summary>
	public UiLegendaryEventItem ()
	{
	}
	// Use this for initialization
	void Start ()
	{
	
	}
	
	// Update is called once per frame
	void Update ()
	{
	
	}
}
