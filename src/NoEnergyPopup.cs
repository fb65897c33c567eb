/*
 * Colours a row of energy bar images. FillEnergyBarGreen paints the first aEnergy bars green and
 * hands the rest to FillEnergyBarGray, which greys each bar up to the profile's maximum energy.
 * The lifecycle overrides only forward to UiDialog.
 */
using System.Collections.Generic;
using ss;
using UnityEngine.UI;

public class NoEnergyPopup : UiDialog
{
	/// <summary>
	/// What the popup's buttons report: 1 watch an ad, 2 buy with gems, 3 close.
	/// </summary>
	public enum Result
	{
		WatchAd = 1,
		ByGems = 2,
		ClosePopup = 3
	}

	public UnityEngine.Color _ColorGreen = new UnityEngine.Color(0.3f, 0.85f, 0.3f, 1f);

	public UnityEngine.Color _ColorGray = new UnityEngine.Color(0.5f, 0.5f, 0.5f, 1f);

	public Text _TextEnergyByWatchAd;

	public Text _TextEnergyByGems;

	public List<Image> _EnergyBarList;

	public Text _TextEnergyTimer;

	protected override void Update()
	{
		base.Update();
	}

	public void FillEnergyBarGray(int aEnergy)
	{
		// The list must hold at least GetMaxEnergy() images; for example, energy 3 of max 5 greys
		// indices 3 and 4.
		for (; aEnergy < ProfileManager.Instance.GetMaxEnergy(); aEnergy++)
		{
			_EnergyBarList[aEnergy].color = _ColorGray;
		}
	}

	public void FillEnergyBarGreen(int aEnergy)
	{
		for (int i = 0; i < aEnergy; i++)
		{
			_EnergyBarList[i].color = _ColorGreen;
		}
		if (aEnergy < ProfileManager.Instance.GetMaxEnergy())
		{
			FillEnergyBarGray(aEnergy);
		}
	}

	protected override void OnEnable()
	{
		base.OnEnable();
	}

	private void _Energy_ValueChanged(int aValue)
	{
		FillEnergyBarGreen(aValue);
	}

	protected override void OnDisable()
	{
		base.OnDisable();
	}
}
