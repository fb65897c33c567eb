/*
 * Holds two text references for a UiDialog subclass and adds no behaviour of its own.
 */
using ss;
using UnityEngine.UI;

public class LoseRpPopup : UiDialog
{
	public Text _TextRP;

	public Text _LYouLost;
}
