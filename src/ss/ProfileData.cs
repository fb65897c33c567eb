/*
 * Holds a player's profile scores and attributes in memory and mirrors score strings through
 * PlayerPrefsPlus. Init marks the object initialized and copies each stored value whose key is in
 * mProfileScores into mUnsyncedScores. SaveScoresLocal writes those entries back, and
 * ResetLocalSaves deletes their keys and empties the dictionary. ShutDown drops the score and
 * attribute dictionaries, so Init must not run after it.
 */
using System;
using System.Collections.Generic;
using UnityEngine;

namespace ss
{
    public class ProfileData
    {
        public const string pParticipatedEventKey = "participated_events";

        public System.Action<CallBacktype, string> _ScoreSubmissionSuccessFull;
        public System.Action<string, string> _ScoreSubmissionFailed;
        public System.Action<CallBacktype, string> _AttribSubmissionSuccessFull;
        public System.Action<string, string> _AttribSubmissionFailed;

        private Dictionary<string, double> mProfileScores = new Dictionary<string, double>();
        private IDictionary<string, string> mPlayerAtrribs = new Dictionary<string, string>();

        public ProfileData()
        {

        }

        public bool pBusy
        {
            get { return mBusy; }
        }

        public bool _Initialized;
        public enum FTUEMode
        {
            EVENT,
            LEGENDARY
        }

        public void Init()
        {
            _Initialized = true;
            LoadLocalScores();

        }
        public void ShutDown()
        {
            // mUnsyncedScores is kept; only the score and attribute dictionaries are dropped.
            mProfileScores = null;
            mPlayerAtrribs = null;
        }

        private Dictionary<string, string> mUnsyncedScores = new Dictionary<string,string>();

        public void SaveScoresLocal()
        {
            foreach(KeyValuePair<string, string> curPair in mUnsyncedScores)
            {
                PlayerPrefsPlus.SetString(curPair.Key, curPair.Value);
            }
        }

        private void LoadLocalScores()
        {
            // Only keys already in mProfileScores are looked up; stored keys outside it are
            // ignored.
            foreach (KeyValuePair<string, double> curPair in mProfileScores)
            {
                if (PlayerPrefsPlus.HasKey(curPair.Key))
                {
                    Debug.LogError(curPair.Key);
                    // Add throws if the key is already in mUnsyncedScores, so a second Init on the
                    // same instance with the same stored keys would throw.
                    mUnsyncedScores.Add(curPair.Key, PlayerPrefsPlus.GetString(curPair.Key, string.Empty));
                }
            }
        }


        private void ResetLocalSaves()
        {
            foreach (KeyValuePair<string, string> curPair in mUnsyncedScores)
            {
                PlayerPrefsPlus.DeleteKey(curPair.Key);
            }
            // The dictionary is cleared only after the loop, because changing it during foreach
            // would throw.
            mUnsyncedScores.Clear();
        }

	    private bool mBusy;
    }
}
