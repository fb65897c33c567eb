using System.Collections.Generic;
using ss;
using UnityEngine.UI;

public class NoEnergyPopup : UiDialog
{
	public Text _TextEnergyByWatchAd;

	public Text _TextEnergyByGems;

	public List<Image> _EnergyBarList;

	public Text _TextEnergyTimer;

	protected override void Update()
	{
		base.Update();
	}

	/// <summary>
	/// Greys the bars from aEnergy up to the maximum energy; the list must hold at least that many
	/// images.
	/// </summary>
	public void FillEnergyBarGray(int aEnergy)
	{
		for (; aEnergy < ProfileManager.Instance.GetMaxEnergy(); aEnergy++)
		{
			_EnergyBarList[aEnergy].color = _ColorGray;
		}
	}

	/// <summary>
	/// Bars below aEnergy turn green; an aEnergy greater than the list count goes out of range.
	/// </summary>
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
