/*
 * Runs in the editor as well as in play, and every frame lays four strips around a centre rect
 * inside a full rect. The centre is moved to the full rect's position, then half the leftover
 * height goes to top and bottom and half the leftover width goes to left and right.
 */
using UnityEngine;

[ExecuteInEditMode]
public class BattingZoneTool : MonoBehaviour
{
	public RectTransform _FullRect;
	public RectTransform _Top;
	public RectTransform _Left;
	public RectTransform _Right;
	public RectTransform _Bottom;
	public RectTransform _Prefect;


	private void Start()
	{
	}

	void Update()
	{
		_Prefect.position = _FullRect.position;
		Rect rt = _Top.rect;
		Rect rb = _Bottom.rect;
		// A 300-high full rect with a 100-high centre leaves 200, so top and bottom get 100 each.
		float remainingh = _FullRect.rect.height - _Prefect.rect.height;
		rb.height = rt.height = remainingh / 2f;
		Debug.Log("rt.height = " + rt.height);
		_Top.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, rt.height);
		_Bottom.SetSizeWithCurrentAnchors(RectTransform.Axis.Vertical, rb.height);
		_Top.position = _Prefect.position + new Vector3(0, _Prefect.rect.height / 2f + rt.height / 2f);
		_Bottom.position = _Prefect.position - new Vector3(0, _Prefect.rect.height / 2f + rb.height / 2f);

		Rect rl = _Left.rect;
		Rect rr = _Right.rect;
		remainingh = _FullRect.rect.width - _Prefect.rect.width;
		rr.width = rl.width = remainingh / 2f;
		_Left.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, rl.width);
		_Right.SetSizeWithCurrentAnchors(RectTransform.Axis.Horizontal, rr.width);
		_Left.position = _Prefect.position - new Vector3(_Prefect.rect.width / 2f + rl.width / 2f, 0);
		_Right.position = _Prefect.position + new Vector3(_Prefect.rect.width / 2f + rr.width / 2f, 0);

	}
}
