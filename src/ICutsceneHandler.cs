/// <summary>
/// Contract for playing cut-scene sequences and receiving per-scene and overall completion
/// callbacks.
/// </summary>
public interface ICutsceneHandler
{
	void PlayCutScene(CutSceneType[] type_);
	void CbOnSingleIngameCutSceneOver(CutSceneObject cutSceneObject, CutSceneType cutSceneType_);
	void cbCutSceneOver();
}
