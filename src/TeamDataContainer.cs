/*
 * Holds one team's serialized data and turns its player list into Cricketer objects on first
 * request. That list is cached until SetCustomCricketerList replaces the players. The rarity and
 * strength totals all read through the cached list.
 */
using System;

[Serializable]
public class TeamDataContainer
{
	public int         _TeamId;
	public string       _DisplayName;
	public string       _CountryShortName;
	public int[]        _PlayerList;
	public string       _JersyId;
	public string       _JsersyDisplayName;
	public string       _FlagId;
	public string       _HomeGround;
	public string       _StadiumScene;
	public GameMode     _GameMode;

	#region RUNTIME INFO
	private Cricketer[] mCricketerRefArray;
	/// <summary>
	/// Starts true. SetUserTeamFlag changes it, but a list that is already built is not rebuilt, so
	/// the flag only affects lookups made before the first build.
	/// </summary>
	private bool        mIsUserTeam = true;
	#endregion

	public void SetUserTeamFlag(bool aFlag)
	{
		mIsUserTeam = aFlag;
	}

	public Cricketer[] GetCricketerList()
	{
		if(mCricketerRefArray == null)
		{
			mCricketerRefArray = new Cricketer[_PlayerList.Length];

			for(int ctr=0; ctr< mCricketerRefArray.Length; ++ctr)
			{
				// In QuickPlay, the current game mode is used in place of the team's own
				// _GameMode. Each entry is passed minus one, so player 7 is looked up as 6.
				if(ProfileManager.Instance.GetCurrGameMode() == GameMode.QuickPlay)
                {
					mCricketerRefArray[ctr] = StaticGameData.Instance.GetCricketerInfo(_PlayerList[ctr] - 1 , GameMode.QuickPlay , mIsUserTeam);
				}
				else
                {
					mCricketerRefArray[ctr] = StaticGameData.Instance.GetCricketerInfo(_PlayerList[ctr] - 1 , _GameMode , mIsUserTeam);
				}

			}
		}

		return mCricketerRefArray;
	}

	public Cricketer GetCricketer(int aIndex)
	{
		// Any lookup builds the list first; an index outside the player list throws.
		if(mCricketerRefArray == null)
			GetCricketerList();

		return mCricketerRefArray[aIndex];
	}

	public void SetCustomCricketerList(int[] aPlayerList)
	{
		this._PlayerList = aPlayerList;
		// Clearing the cache makes the next lookup rebuild from the new players, using the mode
		// and flag current at that time.
		mCricketerRefArray = null;
	}

	public int GetRarityCount(Cricketer.Rarity aRarity)
	{
		int lCount = 0;

		for(int ctr=0; ctr < GetCricketerList().Length; ++ctr)
		{
			if(GetCricketerList()[ctr]._Rarity == aRarity)
				++lCount;
		}

		return lCount;
	}

	/// <summary>
	/// Sums base bowling power over all players; the batting total below does the same with base
	/// batting power.
	/// </summary>
	public int GetBowlingStrength()
	{
		int lStrength = 0;

		for(int ctr=0; ctr < GetCricketerList().Length; ++ctr)
		{
			lStrength += GetCricketerList()[ctr]._BaseBowlingPower;
		}

		return lStrength;
	}

	public int GetBattingStrength()
	{
		int lStrength = 0;

		for(int ctr=0; ctr < GetCricketerList().Length; ++ctr)
		{
			lStrength += GetCricketerList()[ctr]._BaseBattingPower;
		}

		return lStrength;
	}
}
