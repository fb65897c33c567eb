using System;
using System.Collections.Generic;
using CodeStage.AntiCheat.ObscuredTypes;

namespace ss
{

	/// <summary>
	/// One inventory entry; most fields use ObscuredTypes so their values are not stored as plain
	/// memory.
	/// </summary>
	public class InventoryItem
	{
		public ObscuredInt _CategoryID; 		//Category ID for item category. same as docs.db:VirtualCurrency1.category_id
		public ObscuredInt _ItemID; 			//Item ID for this item. same as docs.db:VirtualCurrency1.item_id
		public ObscuredString _Name; 			//name of the item
		public string _Description; 	//description of the item
		public ObscuredLong _Level; 			//upgrade level of item
		public ObscuredLong _Count; 			//number of this item (if stacked, this is count)
		public ObscuredInt _CountDelta; 		//just changed by this amount
		public List<ObscuredString> _TimerKeys; //attribs keys of timers which were added into this item
		public ObscuredString _ExternalID1; 	//User Created, external ID for item
		public string TAG;

		private Dictionary<String, String> mAttributes = new Dictionary<string, string>();
		private Object mUserData;
		public bool isAttribsChanged = false;

		public Dictionary<String, String> _Attributes
		{
			get { return mAttributes; }
		}

		/// <summary>
		/// Adds or replaces one attribute through the dictionary overload.
		/// </summary>
		public void SetAttribs(string attribsKey, string attribValue, bool aUpdateToServer = false)
		{
			Dictionary<String, String> lAttribs = new Dictionary<string, string>();
			lAttribs.Add(attribsKey, attribValue);
			SetAttribs(lAttribs, aUpdateToServer);
		}

		/// <summary>
		/// Keys that already exist are overwritten. aUpdateToServer is ignored here; only
		/// isAttribsChanged is set for whoever syncs.
		/// </summary>
		private void SetAttribs(Dictionary<String, String> attribs, bool aUpdateToServer = false)
		{
			var iter = attribs.GetEnumerator();
			while (iter.MoveNext())
			{
				if (!mAttributes.ContainsKey(iter.Current.Key)) {
					mAttributes.Add(iter.Current.Key, iter.Current.Value);
				} else {
					mAttributes [iter.Current.Key] = iter.Current.Value;
				}
			}
			// Dispose releases the enumerator returned by GetEnumerator once the loop ends.
			iter.Dispose();
			isAttribsChanged = true;
		}

		public void SetUserData(Object inUserData)
		{
			mUserData = inUserData;
		}

		public Object GetUserData()
		{
			return mUserData;
		}

	}
}
