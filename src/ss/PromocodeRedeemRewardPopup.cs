/*
 * Shows what a redeemed promo product gave. A product with exactly one item shows its icon from
 * Resources and its count. Any other item count shows a spinning loader while the pack image is
 * downloaded, falling back to a default pack image. Whichever callback finishes deactivates the
 * loader, and that stops the spin loop in LoadingAnimation.
 */
using UnityEngine;
using UnityEngine.UI;

namespace ss
{
	public class PromocodeRedeemRewardPopup : UiDialog
	{
		public GameObject ItemSingle;

		public GameObject ItemMulti;

		public GameObject _LoadingAnimation;

		public RawImage _RawImageIconPack;

		public Image _ImageIconSingle;

		public Image _IconSmallImage;

		public Text _ItemCountText;

		public GameObject _BtnClose;

		/// <summary>
		/// Seconds per half turn of the loader, and the degrees rotated in each step.
		/// </summary>
		private float speed = 0.5F;

		private float angle = 180;

		/// <summary>
		/// Shows what the product gave: one item with its icon and count, or a pack with its picture
		/// (the loader spins until the picture is in).
		/// </summary>
		public void SetInfo(StoreProductData aStoreProductData)
		{
			_TextTitle.gameObject.GetOrAddComponent<I2.Loc.Localize>().Term = aStoreProductData._Title;
			if (aStoreProductData._ItemList.Length == 1)
			{
				ItemSingle.SetActive(true);
				ItemMulti.SetActive(false);
				_LoadingAnimation.SetActive(false);
				// The icon is loaded from Resources under "Store/" plus the icon URL. The count is
				// shown as "x" plus the first count, for example "x5".
				_ImageIconSingle.sprite = Resources.Load<Sprite>("Store/" + aStoreProductData._IconUrl);
				_ItemCountText.text = "x" + aStoreProductData._ItemCountList[0];
			}
			else
			{
				ItemSingle.SetActive(false);
				ItemMulti.SetActive(false);
				_LoadingAnimation.SetActive(true);
				LoadingAnimation();
				SetPackImage(aStoreProductData);
			}
		}

		private void SetPackImage(StoreProductData aStoreProductData)
		{
			// Downloads the icon URL plus ".png". A null texture, or one named "nofile.png",
			// counts as missing and leads to fetching "cardpack_default.png" instead.
			StartCoroutine(FileManager.Instance.DownloadImageAsset(aStoreProductData._IconUrl + ".png", true, (tex) =>
				{
					if (tex != null && string.CompareOrdinal(tex.name, "nofile.png") != 0)
					{
						Debug.Log("actualImag");
						_RawImageIconPack.texture = tex;
						_RawImageIconPack.SetNativeSize();
						ItemMulti.SetActive(true);
						_LoadingAnimation.SetActive(false);
					}
					else
					{
						StartCoroutine(FileManager.Instance.GetDefaultImage("cardpack_default.png", (t) =>
							{
								Debug.Log("cardpack_default image");
								Texture tex1 = t;
								tex1.name = t.name;

								_RawImageIconPack.texture = t;
								_RawImageIconPack.SetNativeSize();
								ItemMulti.SetActive(true);
								_LoadingAnimation.SetActive(false);
							}, null));
					}

				}));
		}

		private void LoadingAnimation()
		{
			// Rotates to 180 degrees and then to 360, each step taking speed seconds. It restarts
			// only while the loader object is still active.
			LeanTween.rotateZ(_LoadingAnimation, angle, speed).setOnComplete(() =>
				{
					LeanTween.rotateZ(_LoadingAnimation, angle * 2, speed).setOnComplete(() =>
						{
							if (_LoadingAnimation.activeSelf)
								LoadingAnimation();
						});
				});
		}
	}
}
