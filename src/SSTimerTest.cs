/*
 * Drives an SSTimer from a button: a click starts it for _DurationInSecs and disables the button,
 * Update shows the elapsed time on the button label while the timer runs, and TimerDone restores
 * the button and resets the timer. On Start, a saved timer is resumed when _Presistant is set,
 * instead of waiting for a click.
 */
using UnityEngine;
using UnityEngine.UI;

public class SSTimerTest : MonoBehaviour {
	public SSTimer timer;
	public Button timerTestButton;
	
	public int _DurationInSecs; 
	public bool _Presistant;

	void OnEnable()
	{
		Debug.Log ("On Enable : Timer Test");
		timer.AddListener (this.TimerDone);
	}

	public void cbTimeStampRequestCallBack(ERestStatus status_)
	{
		if(status_ == ERestStatus.Success)
		{
			Debug.Log ("On Enable : Timer Test");
			timer.AddListener (this.TimerDone);
		} 
	}
	
	void OnDisable()
	{
		timer.RemoveListener (this.TimerDone);
	}

	public void Button1Click()
	{
		this.timer.StartTimer (this._DurationInSecs);
		timerTestButton.interactable = false;
	}

	void Update()
	{
		if(timerTestButton.GetComponentInChildren<Text>().text != null)
		{
			if(timer.IsRunning() )
				timerTestButton.GetComponentInChildren<Text>().text = timer.GetFormattedTime ();

		}
	}
  
	public void TimerDone(){
		Debug.Log ("** TT Done **");
		timerTestButton.interactable = true;
		timerTestButton.GetComponentInChildren<Text>().text = "Start Timer";
		
		timer.StopTimer();
		// ResetTimer deletes the saved keys so Start does not resume a finished timer on the next
		// launch.
		timer.ResetTimer();
	}

	public void Timer_Error()
	{
		if(timerTestButton.GetComponentInChildren<Text>().text != null)
		{
			timerTestButton.GetComponentInChildren<Text>().text = "@@@@@";
		}
	}

	void Start()
	{
		if (_Presistant && this.timer.WasSaved ())
		{
			Debug.Log ("<color=blue> resume </color>");
			this.timer.Resume ();
			this.timerTestButton.interactable = false;
		} 
		else 
		{
			timerTestButton.GetComponentInChildren<Text> ().text = "Start Timer";
		}

	}
}
