
namespace ss
{
	/// <summary>
	/// Names of the resources the UI asks for by name. Prefab names are the dialog templates that
	/// UiScreenManager.ShowPopup looks up in its _UiDialog list, so they must match a template
	/// name exactly.
	/// </summary>
	public static class Res
	{
		public static class Prefab
		{
			public const string PFGENERICPOPUP2BTN = "PfGenericPopup2Btn";
		}
	}
}
