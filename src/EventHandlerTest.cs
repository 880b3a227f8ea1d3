/*
 * Creates an EventSource in Start, subscribes CatchEvent to its TextOut event and fires it once,
 * so one line giving the sender and the event text is logged.
 */
using UnityEngine;

public class MyEventArgs : System.EventArgs{
	private string StrText;

	public MyEventArgs(string StrText){
		this.StrText = StrText;
	}

	public string GetStrText{
		get{
			return StrText;
		}
	}

}

class EventSource{
	/// <summary>
	/// One args instance is built up front and passed on every trigger.
	/// </summary>
	private MyEventArgs EvArgs = new MyEventArgs("触发事件");


	public delegate void EventHandler (object from, MyEventArgs e);

	public event EventHandler TextOut;

	public void TriggerEvent(){
		// With no subscribers the event field is null, so invoking it without this check would
		// throw.
		if (TextOut != null) {
						TextOut (this, EvArgs);
				}

	}

}

class EventHandlerTest : MonoBehaviour{

	public void Start(){
		EventSource source = new EventSource();

		source.TextOut += this.CatchEvent;

		source.TriggerEvent();

	}


	public void CatchEvent(object from, MyEventArgs e){
		Debug.Log ("CatchEvent" + "__" + from + "_____" + e.GetStrText );
	}


}
