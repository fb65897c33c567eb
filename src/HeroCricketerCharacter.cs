/*
 * Adds a helmet to the cricketer: a head-with-helmet object that can be shown or hidden, and a
 * material slot on its skinned mesh that can be replaced.
 */
using System;
using UnityEngine;

public class HeroCricketerCharacter : CricketCharacter
{
	[Serializable]
	public struct HelmentDetail
	{
		[SerializeField]
		private GameObject _HeadWithHelmetGO;
		[SerializeField]
		private int _HelmetMaterialIndex;

		public GameObject pHeadWithHelmetGO { get { return _HeadWithHelmetGO; } }
		public int pHelmetMaterialIndex { get { return _HelmetMaterialIndex; } }
	}

	[SerializeField]
	private HelmentDetail _HelmetDetail;

	/*************************** PROPERTIES*****************************/
	public HelmentDetail pHelmetDetail { get { return _HelmetDetail; } }
	/**********************************************************************/

	public void ActivateHelmet()
	{
		pHelmetDetail.pHeadWithHelmetGO.SetActive(true);
	}

	public void DeactivateHelmet()
	{
		pHelmetDetail.pHeadWithHelmetGO.SetActive(false);
	}

	public void SetHelmentMaterial(Material aMet)
	{
		// sharedMaterials returns a copy of the array, so the edited array must be assigned back
		// below; the new Material copies aMet so the source asset stays unchanged, and an index
		// outside the array throws.
		Material[] materials = pHelmetDetail.pHeadWithHelmetGO.GetComponent<SkinnedMeshRenderer>().sharedMaterials;
		materials[pHelmetDetail.pHelmetMaterialIndex] = new Material(aMet);
		pHelmetDetail.pHeadWithHelmetGO.GetComponent<SkinnedMeshRenderer>().sharedMaterials = materials;
	}
}
