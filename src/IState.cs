/// <summary>
/// A state-machine state with an id and Entry, Update and Exit hooks.
/// </summary>
public interface IState
{
	int pStateId
	{
		get;
	}
	
	void Entry();
	void Exit();
	void Update();
}
