/*
 * Plays a chain of reward animations, one reward type at a time, with icons flying from a source
 * object to the matching top-bar icon. Awake builds a fixed seven-entry list (XP, RP, coin, gem,
 * event ticket, energy, card) and works out each target position once. StartAnimationScoreValue
 * overwrites the scores and source parents by index and starts the chain. startAnimation walks the
 * list through the shared counter mAnimationCount, OnRewardAnimation spawns the flying clones and
 * updates the top bar, and the one-argument AnimationComplete re-enters startAnimation after a
 * pause that depends on the value. When the list runs out, the parameterless AnimationComplete
 * hides the _ImageIntractable clone, fires UIAnimationCompleted and records the event ticket
 * count.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UiAnimation : MonoBehaviour
{
	public UiTopBar _RefUiTopBar;
	public GameObject _ImageIntractable;
	public GameObject _RewardStar1;
	public GameObject _RewardStar2;

	public GameObject _EnergyAnimation;
	public GameObject _EventTicketAnimation;
	public GameObject _CoinAnimation;
	public GameObject _GemAnimation;
	public GameObject _RpAnimation;
	public GameObject _XpAnimation;
	public GameObject _CardAnimation;

	public Sprite _SpriteGem;
	public Sprite _SpriteCoin;
	public Sprite _SpriteEventTicket;
	public Sprite _SpriteRP;
	public Sprite _SpriteXP;
	public Sprite _SpriteEnergy;

	public Sprite _SpriteGemFlash;
	public Sprite _SpriteCoinFlash;
	public Sprite _SpriteEventTicketFlash;
	public Sprite _SpriteRPFlash;
	public Sprite _SpriteXPFlash;
	public Sprite _SpriteEnergyFlash;

	/// <summary>
	/// Invoked once per finished chain, after the final one-second wait; it may be left null.
	/// </summary>
	public UnityEngine.Events.UnityAction UIAnimationCompleted;
	public GameObject _ImageIntractableClone;
	/// <summary>
	/// Index of the entry being animated. startAnimation pre-increments it, so -1 means the next
	/// step handles index 0.
	/// </summary>
	int mAnimationCount = -1;

	[System.Serializable]
	public class AnimationScore
	{
		public SetRewardType _SetRewardType;
		public int _Score;
		public GameObject _Parent;
		/// <summary>
		/// Target position in the local space of this object's parent, computed once in Awake. It
		/// stays (0,0) for CARD, which gets no target.
		/// </summary>
		public Vector2 _ToTransform;
	}

	List<AnimationScore> mListAnimationScore = new List<AnimationScore>();
	/// <summary>
	/// Scale given to each spawned clone. OnRewardAnimation sets it before spawning (0.8, or 1.5
	/// for event tickets), and CreateAnimationClone reads it on every spawn.
	/// </summary>
	float mStartScale = 0.5f;

	void Awake()
	{
		// The order of these calls fixes indices 0–6, which StartAnimationScoreValue relies on.
		// Reordering either list pairs a score with the wrong target. _RefUiTopBar and its icons
		// must already be assigned.
		FillAnimationList (SetRewardType.XP, 0, null);
		FillAnimationList (SetRewardType.RP, 0, null);
		FillAnimationList (SetRewardType.GRINDCURRENCY, 0, null);
		FillAnimationList (SetRewardType.PREMIUMCURRENCY, 0, null);
		FillAnimationList (SetRewardType.INVENTORY_ITEM, 0, null);
		FillAnimationList (SetRewardType.ENERGY, 0, null);
		FillAnimationList (SetRewardType.CARD, 0, null);
	}

	void FillAnimationList(SetRewardType aSetRewardType,int aScore,GameObject aParent)
	{
		AnimationScore mAnimationScore = new AnimationScore ();
		mAnimationScore._SetRewardType = aSetRewardType;
		mAnimationScore._Score = aScore;
		mAnimationScore._Parent = aParent;

		switch (aSetRewardType) 
		{
		case SetRewardType.CARD:
			break;
		case SetRewardType.GRINDCURRENCY:
			mAnimationScore._ToTransform = CreateAnimationObjectVector (_CoinAnimation, _RefUiTopBar.IconCoin, aSetRewardType);
			break;
		case SetRewardType.PREMIUMCURRENCY:
			mAnimationScore._ToTransform = CreateAnimationObjectVector (_GemAnimation, _RefUiTopBar.IconGem, aSetRewardType);
			break;
		case SetRewardType.INVENTORY_ITEM:
			mAnimationScore._ToTransform = CreateAnimationObjectVector (_EventTicketAnimation, _RefUiTopBar.IconEventTicket, aSetRewardType);
			break;
		case SetRewardType.ENERGY:
			mAnimationScore._ToTransform = CreateAnimationObjectVector (_EnergyAnimation, _RefUiTopBar.IconEnergy, aSetRewardType);
			break;
		case SetRewardType.RP:
			mAnimationScore._ToTransform = CreateAnimationObjectVector (_RpAnimation, _RefUiTopBar.IconRP, aSetRewardType);
			break;
		case SetRewardType.XP:
			mAnimationScore._ToTransform = CreateAnimationObjectVector (_XpAnimation, _RefUiTopBar.IconXP, aSetRewardType);
			break;
		default:
			break;
		}

		mListAnimationScore.Add (mAnimationScore);
	}

	private Vector2 CreateAnimationObjectVector(GameObject aObjectClone , GameObject aParent,SetRewardType aSetRewardType)
	{
		// The temporary clone is placed under the top-bar icon so it takes that icon's position
		// plus the prefab's own local offset. SetParent keeps world position by default, so the
		// localPosition read below is that point in this object's parent space. That is the same
		// space the flying clones move in.
		GameObject mCandyMovingObject = Instantiate (aObjectClone, aParent.transform) as GameObject;
		mCandyMovingObject.SetActive (false);
		mCandyMovingObject.transform.SetParent(transform.parent.transform);

		RectTransform mCandyrectTransform = mCandyMovingObject.GetComponent<RectTransform> ();

		Vector2 mMoveToposition = new Vector2 (mCandyrectTransform.localPosition.x, mCandyrectTransform.localPosition.y);

		Destroy (mCandyMovingObject);
		return mMoveToposition;
	}




	/// <summary>
	/// Any reward other than CARD that has a positive value needs a non-null parent, because
	/// OnRewardAnimation reads aParent.transform. Parents left null are fine when their value is
	/// zero.
	/// </summary>
	public void StartAnimationScoreValue(int aXp,int aRp,int aCoin,int aGem,int aET,int aEnergy,int aCard, GameObject aParentXp , GameObject aParentRp, GameObject aParentCoin, GameObject aParentGem = null, GameObject aParentET = null, GameObject aParentEnergy = null, GameObject aParentCard = null)
	{
		// Resetting makes the pre-increment in startAnimation begin at index 0 (XP).
		mAnimationCount = -1;

		// If the ticket count equals the count recorded after the last animation, nothing has
		// changed, so the ticket entry is zeroed and skipped.
		if (ProfileManager.Instance.pAnimateEventTicket == ProfileManager.Instance.GetInventoryItemCount (StaticGameData.Instance.pGlobalDataInstance._StoreItemIdForEventTicket)) 
		{
			aET = 0;
		}

		UpdateAnimationList (0, SetRewardType.XP, aXp, aParentXp);
		UpdateAnimationList (1, SetRewardType.RP, aRp, aParentRp);
		UpdateAnimationList (2, SetRewardType.GRINDCURRENCY, aCoin, aParentCoin);
		UpdateAnimationList (3, SetRewardType.PREMIUMCURRENCY, aGem, aParentGem);
		UpdateAnimationList (4, SetRewardType.INVENTORY_ITEM, aET, aParentET);
		UpdateAnimationList (5, SetRewardType.ENERGY, aEnergy, aParentEnergy);
		UpdateAnimationList (6, SetRewardType.CARD, aCard, aParentCard);

		startAnimation ();
	}

	void UpdateAnimationList(int aIndex, SetRewardType aSetRewardType,int aScore,GameObject aParent)
	{
		mListAnimationScore [aIndex]._SetRewardType = aSetRewardType;
		mListAnimationScore [aIndex]._Score = aScore;
		mListAnimationScore [aIndex]._Parent = aParent;
	}

	void startAnimation()
	{
		mAnimationCount++;

		// Example: with only coin = 50, indices 0 and 1 are skipped by recursion and index 2
		// animates. Its delayed AnimationComplete calls back here, 3–6 are skipped, and the count
		// reaches 7, which ends the chain.
		if (mAnimationCount >= mListAnimationScore.Count) 
		{
			mAnimationCount = -1;
			StartCoroutine (AnimationComplete ());
			return;
		}

		if (mListAnimationScore [mAnimationCount]._Score > 0) 
		{
			StartCoroutine (OnRewardAnimation (mListAnimationScore [mAnimationCount]._Parent, mListAnimationScore [mAnimationCount]._SetRewardType, mListAnimationScore [mAnimationCount]._ToTransform, mListAnimationScore [mAnimationCount]._Score));
		} else 
		{
			// A zero or negative score moves straight on to the next entry in the same frame.
			startAnimation ();
		}
	}

	IEnumerator AnimationComplete()
	{
		yield return new WaitForSeconds (1f);

		if(_ImageIntractableClone != null)
		{
			_ImageIntractableClone.SetActive(false);
		}

		if (UIAnimationCompleted != null) 
		{
			UIAnimationCompleted ();
		}

		// Stores the current ticket count as the baseline that StartAnimationScoreValue compares
		// against on the next call.
		ProfileManager.Instance.pAnimateEventTicket = ProfileManager.Instance.GetInventoryItemCount (StaticGameData.Instance.pGlobalDataInstance._StoreItemIdForEventTicket);
	}

	/// <summary>
	/// Creates the clone on first use only. OnRewardAnimation does the same, so both share one
	/// instance under this object's parent.
	/// </summary>
	public GameObject GetImageIntractableObj()
	{
		if (_ImageIntractableClone == null) 
		{			
			_ImageIntractableClone = Instantiate (_ImageIntractable, transform.parent) as GameObject;
		}

		return _ImageIntractableClone;
	}

	bool mIsAnimatredSetReward;

	public IEnumerator OnRewardAnimation(GameObject aParent , SetRewardType aSetRewardType , Vector2 aToTransform , int aValue = 0 )
	{
		_RefUiTopBar._IsScoreAnimationRunning = true;
		mIsAnimatredSetReward = true;
		if (_ImageIntractableClone == null) 
		{		
			_ImageIntractableClone = Instantiate (_ImageIntractable, transform.parent) as GameObject;
		}

		_ImageIntractableClone.SetActive (true);

		// The pause before the next entry grows with the value. For aValue = 3, mValue = 2*100/5 =
		// 40 and waitTime = 40*0.2/100 + 0.3 = 0.38; values of 1 or less give 0.3, and 6 or more
		// give 0.5.
		float waitTime = 0f;
		mStartScale = 0.8f;

		if (aValue <= 1) 
		{			
			waitTime = 0.3f;
		} else if (aValue >= 6) 
		{			
			waitTime = 0.5f;
		} else
		{			
			float mValue = (aValue - 1) * 100 / 5;
			waitTime = ((mValue * 0.2f) / 100) + 0.3f;
		}

		switch (aSetRewardType) {
		case SetRewardType.CARD:
			break;
		case SetRewardType.GRINDCURRENCY:
			SoundManager.Instance.PlayUISound (SoundManager.UISOUND.COINS_COLLECT);
			// The clones start flying at once; after 0.3 s the top bar is told to animate the coin
			// total.
			StartCoroutine (CreateAnimationClone (aSetRewardType,_CoinAnimation, aParent.transform, aToTransform, _SpriteCoin , _SpriteCoinFlash, aValue));
			yield return new WaitForSeconds (0.3f);
			_RefUiTopBar.SetRewardAnimation(SetRewardType.GRINDCURRENCY, aValue, 0.8f);
			break;
		case SetRewardType.PREMIUMCURRENCY:
			SoundManager.Instance.PlayUISound (SoundManager.UISOUND.GEM_COLLECT);
			StartCoroutine (CreateAnimationClone (aSetRewardType,_GemAnimation, aParent.transform, aToTransform, _SpriteGem , _SpriteGemFlash, aValue));
			yield return new WaitForSeconds (0.3f);
			_RefUiTopBar.SetRewardAnimation(SetRewardType.PREMIUMCURRENCY, aValue, 0.8f);
			break;
		case SetRewardType.INVENTORY_ITEM:
			// Tickets spawn larger and record the current ticket count before their clones fly.
			mStartScale = 1.5f;
			SoundManager.Instance.PlayUISound (SoundManager.UISOUND.EVENTTICKET_COLLECT);

			ProfileManager.Instance.pAnimateEventTicket = ProfileManager.Instance.GetInventoryItemCount (StaticGameData.Instance.pGlobalDataInstance._StoreItemIdForEventTicket);
			StartCoroutine (CreateAnimationClone (aSetRewardType,_EventTicketAnimation, aParent.transform, aToTransform, _SpriteEventTicket , _SpriteEventTicketFlash, aValue));
			yield return new WaitForSeconds (0.3f);

			_RefUiTopBar.SetRewardAnimation(SetRewardType.INVENTORY_ITEM, aValue, 0.8f);

			break;
		case SetRewardType.ENERGY:
			SoundManager.Instance.PlayUISound (SoundManager.UISOUND.ENERGY_COLLECT);
			// Energy only spawns clones; no pause and no top-bar call happen here.
			StartCoroutine (CreateAnimationClone (aSetRewardType,_EnergyAnimation, aParent.transform, aToTransform, _SpriteEnergy , _SpriteEnergyFlash, aValue));

			break;
		case SetRewardType.RP:
			SoundManager.Instance.PlayUISound (SoundManager.UISOUND.RP_COLLECT);
			StartCoroutine (CreateAnimationClone (aSetRewardType,_RpAnimation, aParent.transform, aToTransform, _SpriteRP , _SpriteRPFlash, aValue));
			yield return new WaitForSeconds (0.3f);
			_RefUiTopBar.SetRewardAnimation(SetRewardType.RP, aValue, 0.8f);
			break;
		case SetRewardType.XP:
			SoundManager.Instance.PlayUISound (SoundManager.UISOUND.XP_COLLECT);
			StartCoroutine (CreateAnimationClone (aSetRewardType,_XpAnimation, aParent.transform, aToTransform, _SpriteXP , _SpriteXPFlash, aValue));

			yield return new WaitForSeconds (0.3f);
			// XP waits an extra end of frame before notifying the top bar.
			yield return new WaitForEndOfFrame ();
			_RefUiTopBar.SetRewardAnimation(SetRewardType.XP, aValue, 0.8f);

			break;
		}

		// This pause comes on top of the 0.3 s waits above before the next entry starts.
		StartCoroutine (AnimationComplete(waitTime));
	}

	/// <summary>
	/// This overload continues the chain; the parameterless one ends it.
	/// </summary>
	IEnumerator AnimationComplete(float aWait)
	{
		yield return new WaitForSeconds (aWait);
		startAnimation ();
	}

	void MoveCardAnimation(GameObject aObject , Vector2 aVector2)
	{		
		// Each target is computed from the scale when its tween is created. From scale 1, the pop
		// reaches 1.2 and the three delayed shrinks, built together in the callback, aim at 0.9.
		// The move takes 0.4 s, and the object is destroyed when it arrives.
		LeanTween.scale(aObject, new Vector2(aObject.transform.localScale.x + 0.2f , aObject.transform.localScale.y + 0.2f), 0.1f ).setOnComplete(() =>
		{
			LeanTween.scale(aObject, new Vector2(aObject.transform.localScale.x - 0.3f , aObject.transform.localScale.y - 0.3f), 0.05f ).setDelay(1f/10);
			LeanTween.scale(aObject, new Vector2(aObject.transform.localScale.x - 0.3f , aObject.transform.localScale.y - 0.3f), 0.05f ).setDelay(2*1f/10);
			LeanTween.scale(aObject, new Vector2(aObject.transform.localScale.x - 0.3f , aObject.transform.localScale.y - 0.3f), 0.05f ).setDelay(3*1f/10);

			LeanTween.moveLocal(aObject, aVector2 , 1f/5*2).setOnComplete(() =>
				{
					Destroy(aObject);
				});
		});
	}
		
	IEnumerator CreateAnimationClone(SetRewardType aSetRewardType , GameObject aObjectClone , Transform _ParentTransform , Vector2 aToTransform , Sprite aSprite , Sprite aSpriteFlash ,int aValue)
	{		
		int index = 0;
		int totalCount = aValue;

		// Spawn count is clamped to 1..6: a value of 50 gives 6 clones, 0 gives 1, and 3 gives 3.
		if (aValue > 6) 
		{			
			totalCount = 6;
		}else if (aValue < 1) 
		{			
			totalCount = 1;
		}

		for (int i = 0; i < totalCount; i++) 
		{			
			GameObject animation = Instantiate (aObjectClone, _ParentTransform) as GameObject;			
			// Reparenting keeps the world position, so the clone starts at the source but moves in
			// the same space as aToTransform.
			animation.transform.SetParent (transform.parent.transform);

			if (i == 0) {				
				index = animation.transform.GetSiblingIndex ();
			} else {				
				// Each later clone takes the first clone's sibling index, which pushes the earlier
				// ones up, so newer clones draw beneath older ones.
				animation.transform.SetSiblingIndex (index);
			}

			animation.transform.localScale = new Vector2 (mStartScale, mStartScale);
			StartCoroutine (MoveObjectAnimation(aSetRewardType,animation, aToTransform , aSprite , aSpriteFlash));

			// Spacing of 0.15 s spreads six clones over 0.75 s.
			yield return new WaitForSeconds (0.15f);
		}
	}

	IEnumerator MoveObjectAnimation(SetRewardType aSetRewardType,GameObject aObject, Vector2 aVector2 , Sprite aSprite , Sprite aSpriteFlash)
	{
		// Defers the tweens until at least the next frame.
		yield return new WaitForSeconds (0);

		// Most types fly immediately over 0.4 s. Tickets only start moving after the pop below,
		// over 0.35 s.
		if(aSetRewardType != SetRewardType.INVENTORY_ITEM)
		{			
			LeanTween.moveLocal (aObject, aVector2, 0.4f);
		}

		// The pop target comes from the current scale: from 0.8 it grows to 1.8 in 0.05 s, then
		// drops back by one in 0.005 s before easing to 1 over 0.25 s.
		LeanTween.scale(aObject, new Vector2(aObject.transform.localScale.x + 1 , aObject.transform.localScale.y + 1), 50f/1000 ).setOnComplete(() =>
		{
			LeanTween.scale(aObject, new Vector2(aObject.transform.localScale.x - 1 , aObject.transform.localScale.y - 1), 05f/1000 ).setOnComplete(() =>
			{
				LeanTween.scale (aObject, new Vector2 (1, 1), 250f / 1000);

				if (aSetRewardType == SetRewardType.INVENTORY_ITEM) 
				{					
					LeanTween.moveLocal (aObject, aVector2, 0.35f);
				}

				// Two 0.1 s half-turns make a full spin, followed by a bump to 1.2.
				LeanTween.rotateZ(aObject, 180f, 1f/10).setOnComplete(() =>
					{
						LeanTween.rotateZ(aObject, 360f, 1f/10).setOnComplete(() =>
							{
								LeanTween.scale(aObject, new Vector2(1.2f , 1.2f), 1f/10 ).setOnComplete(() =>
									{
										// The flash sprite shows for 0.05 s, then the original
										// sprite is restored just before the clone is destroyed.
										aObject.transform.GetComponent<UnityEngine.UI.Image>().sprite = aSpriteFlash;
										LeanTween.scale(aObject, new Vector2(1 , 1), 5f/100 );

										LeanTween.delayedCall(aObject, 5f/100, () =>
										{
											aObject.transform.GetComponent<UnityEngine.UI.Image>().sprite = aSprite;
											Destroy(aObject);
										});
									});
							});
					});
			});
		});
	}
}
