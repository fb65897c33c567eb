using UnityEngine;
using I2.Loc;

public class SetTip : MonoBehaviour
{
	void OnEnable()
	{	
		if(null != StaticGameData.Instance && StaticGameData.Instance.GetTipInfoCount() > 0)
		{
			int tempCollectionIndex = Random.Range(0,StaticGameData.Instance.GetTipInfoCount());
#if DEBUG_DEVELOPER_RANDOM_TIP
			for(int i = StaticGameData.Instance.GetTipInfoCount()-1;i >= 0;i--)
			{
				Debug.Log("Category : "+StaticGameData.Instance.GetTipInfo(i).Category+" :Count :"+StaticGameData.Instance.GetTipInfo(i).TipIdList.Length);
			}
#endif
			GetComponent<Localize>().Term = StaticGameData.Instance.GetTipInfo(tempCollectionIndex).TipIdList[
				Random.Range(
					0,
					StaticGameData.Instance.GetTipInfo(tempCollectionIndex).TipIdList.Length
					)]; 
		}else
		{
			gameObject.name = "No Tips Found";
		}	
	}
}
