using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.UI.Extensions;

/// <summary>
/// The dot pagination of a paged scroll (the home screen's event tiles): one dot image per page,
/// and the dot of the page shown is highlighted. The pages are those of the HorizontalScrollSnap
/// on the same object.
/// </summary>
public class UiStorePagingScroll : MonoBehaviour
{
	public List<Image> _ButtonImage = new List<Image>();
	public Color _ColorSelected = Color.white;
	public Color _ColorNotSelected = new Color(1f, 1f, 1f, 0.4f);

	private HorizontalScrollSnap mScrollSnap;

	void Awake()
	{
		mScrollSnap = GetComponent<HorizontalScrollSnap>();
	}

	void Update()
	{
		if (mScrollSnap == null)
		{
			return;
		}
		for (int i = 0; i < _ButtonImage.Count; i++)
		{
			_ButtonImage[i].color = (i == mScrollSnap.CurrentPage) ? _ColorSelected : _ColorNotSelected;
		}
	}
}
