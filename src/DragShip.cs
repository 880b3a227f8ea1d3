/*
 * Runs one play-through of the scene as a timed sequence. Start plays an intro animation, and
 * after six seconds shows four tug icons and their slots. Once two tugs are dropped onto slots,
 * they are bound to the two BoatControlers and the IsInObj check is switched on. IsInObj then
 * calls BoatInGangKou, which after a five-second pause switches on IsInObj1, and IsInObj1 calls
 * BoatInFinish. BoatInFinish plays the outro and reloads scene 0. Captions go through ZiMuShow and
 * hide themselves five seconds later.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using AnimationOrTween;


public class DragShip: MonoBehaviour {

	/// <summary>
	/// Counts placed tugs and is the next write index into UsingShip; being static it outlives a
	/// scene reload, so Reset must zero it before LoadLevel.
	/// </summary>
	private static int TotalShip = 0;

	public int CurrentControler = 0;

	public Texture2D Icon;
	/// <summary>
	/// True while an icon is held down; OnGUI draws Icon under the cursor only then.
	/// </summary>
	bool IsPicking = false;

	public GameObject WinTouchJoy;
	public GameObject GangKouTarget;
	public GameObject FinishTarget;
	public GameObject BoatingUI;
	public GameObject GoToGangKouUI;

	public Texture2D Black;
	public Animator animator;

	public GameObject ShipModel;
	public GameObject ShipAnim;
	public GameObject ZiMu;

	public GameObject ShipGoods;

	public GameObject[] ShipICONGroup = new GameObject[4];
	public GameObject[] ShipPickingGroup = new GameObject[4];
	public GameObject[] Ship = new GameObject[4];

	/// <summary>
	/// The two placed tugs in placement order, filled by ShipIconPress.
	/// </summary>
	private GameObject[] UsingShip = new GameObject[2];

	public BoatControler[] boatcontroler = new BoatControler[2];

	/// <summary>
	/// Local positions matched by index to Ship, used by GoToGangKou.
	/// </summary>
	Vector3[] ShipPos = new Vector3[4];



	// Use this for initialization
	void Start () {

		UIEventListener.Get(ShipICONGroup[0]).onPress = ShipIconPress;
		UIEventListener.Get(ShipICONGroup[1]).onPress = ShipIconPress;
		UIEventListener.Get(ShipICONGroup[2]).onPress = ShipIconPress;
		UIEventListener.Get(ShipICONGroup[3]).onPress = ShipIconPress;

		
		ShipModel.SetActive(false);
		ShipAnim.SetActive(true);
		
		// A MovIn of 0.6 plays the intro; StopStartAnim sets it back to 0 after six seconds.
		animator.SetFloat("MovIn", 0.6f);
		StartCoroutine("StopStartAnim");

		
		// timeScale is global and survives LoadLevel, and OnColloder sets it to 0, so without this
		// the timed coroutines would never resume after a restart.
		Time.timeScale = 1.0f;

		ShipPos[0] = new Vector3(-332.0f, 29.2332f, -88f);
		ShipPos[1] = new Vector3(187.0f, 29.2332f, -88f);
		ShipPos[2] = new Vector3(-239.0f, 29.2332f, -88f);
		ShipPos[3] = new Vector3(96.0f, 29.2332f, -88f);
		
	}
	void OnGUI(){

		if(IsPicking){
			// GUI y runs downward, so the mouse y is flipped, and -50 centres the 100x100 box; a
			// mouse at (400,300) on a 600-high screen gives a box at (350,250).
			GUI.Label(new Rect(Input.mousePosition.x-50,Screen.height-Input.mousePosition.y-50,100,100),Icon);
		}
	}

	void ShowShipPickingGroup(){

		for(int i = 0; i < 4; i++){
			ShipPickingGroup[i].SetActive(true);
			ShipICONGroup[i].SetActive(true);
		}
	}

	void HideShipPickingGroup(){

		for(int i = 0; i < 4; i++){
			ShipPickingGroup[i].SetActive(false);
			ShipICONGroup[i].SetActive(false);
		}
	}

	void ShowControler(){

		
			// A first tug whose name contains "Tou" goes to controller 1 and the second tug to
			// controller 0; otherwise controllers follow placement order.
			if(UsingShip[0] !=null && UsingShip[1] !=null){

				if(UsingShip[0].name.Contains("Tou")){
					boatcontroler[1].TargetGB = UsingShip[0];
					boatcontroler[0].TargetGB = UsingShip[1];
				}
				else{
					boatcontroler[0].TargetGB = UsingShip[0];
					boatcontroler[1].TargetGB = UsingShip[1];
				}
			}
		

		
			WinTouchJoy.SetActive(true);

		
	}

	void ShowGangKouTarget(){
		GangKouTarget.SetActive(true);

		// Enabling the IsInObj on this object starts its per-frame containment check.
		gameObject.GetComponent<IsInObj>().enabled = true;
	}

	void HideGangKouTarget(){
		GangKouTarget.SetActive(false);
		
		gameObject.GetComponent<IsInObj>().enabled = false;
	}

	void ShowFinishTarget(){
		FinishTarget.SetActive(true);
		
		gameObject.GetComponent<IsInObj1>().enabled = true;
	}
	
	void HideFinishTarget(){
		FinishTarget.SetActive(false);
		
		gameObject.GetComponent<IsInObj1>().enabled = false;
	}

	void HideControler(){
		
	}


	IEnumerator StopStartAnim(){

		yield return new WaitForSeconds(6.0f);
		
		animator.SetFloat("MovIn", 0.0f);
		
		ShipModel.SetActive(true);
		ShipAnim.SetActive(false);

		ShowShipPickingGroup();
		ZiMuShow("把下栏中的拖船拖到蓝色或橙色区域！");

	}

	
	void ShipIconPress(GameObject button, bool pressed){

		
		// onPress reports true on press and false on release, so the drop is handled on release.
		IsPicking = pressed;
		 
		if(!IsPicking){
			Ray ray = Camera.main.ScreenPointToRay (Input.mousePosition);	
			RaycastHit hit;
			// The object hit under the cursor is compared against each slot to find where the icon
			// was dropped.
			if ( Physics.Raycast (ray, out hit ) ) {
				
				for(int i = 0; i < 4; i++){
					
					// Releasing over the slot of the tug already placed does nothing.
					if(ShipPickingGroup[i] == hit.transform.gameObject && UsingShip[0] != Ship[i]){
						Ship[i].SetActive(true);				
						UsingShip[TotalShip] = Ship[i];
						TotalShip++;
						
						if(TotalShip ==2){
							// Deactivated slots are no longer hit by the raycast, which ends
							// placement at two tugs.
							HideShipPickingGroup();
							ShowControler();
							ShowGangKouTarget();
							ZiMuShow("用拖船把集装箱船拖入绿色区域中！");
						}
					}
				}
			}
		}
	}
	
	

	public void BoatInGangKou(){

		ShipGoods.transform.localPosition = new Vector3(-44.7f , 0 , 205.6f);
		// The quaternion (0,1,0,0) is a half turn about Y.
		ShipGoods.transform.localRotation = new Quaternion(0,1,0,0);


		// The joystick stays hidden during the five-second BoatingUI pause, and WaitForMovie
		// brings it back.
		WinTouchJoy.SetActive(false);

		HideGangKouTarget();

		
		BoatingUI.SetActive(true);

		
		StartCoroutine("WaitForMovie");

	}

	IEnumerator WaitForMovie(){

		yield return new WaitForSeconds(5);

		WinTouchJoy.SetActive(true);
		BoatingUI.SetActive(false);
		
		ShowFinishTarget();
		ZiMuShow("用拖船把集装箱船拖入绿色区域中！");

	}


	public void BoatInFinish(){

		WinTouchJoy.SetActive(false);

		HideControler();
		HideFinishTarget();

		FinishMovie();

		// Hides both placed tugs while the outro animation plays.
		for(int i = 0; i < 2; i ++){
			UsingShip[i].SetActive(false);
		}
	}

	public void FinishMovie(){
		
		ShipModel.SetActive(false);
		ShipAnim.SetActive(true);
		
		// A MoveOut of 0.6 plays the outro; StopAnim clears it after six seconds and restarts via
		// Reset.
		animator.SetFloat("MoveOut", 0.6f);
		StartCoroutine("StopAnim");
		
	}

	IEnumerator StopAnim(){
		yield return new WaitForSeconds(6.0f);

		animator.SetFloat("MoveOut",0.0f);

		Reset();
	}

	public void Reset(){
		
		TotalShip = 0;

		// Reloading scene 0 restarts the whole sequence from the intro.
		Application.LoadLevel(0);

	}

	public void GoToGangKou(){

		// Without a second placed tug there is nothing to reposition, so the call is ignored.
		if(UsingShip[1] == null){
			return;
		}

		ShipModel.transform.localPosition = new Vector3(-53.7f, 38.05f, -147.4f);
		ShipModel.transform.localRotation = new Quaternion(0,180,0,0);

		// (0,-0.7,0,0.7) is roughly a quarter turn of -90° about Y.
		UsingShip[0].transform.rotation = new Quaternion(0 , -0.7f , 0 , 0.7f);
		UsingShip[1].transform.rotation = new Quaternion(0 , -0.7f , 0 , 0.7f);
	
		// Each tug takes the ShipPos entry of its index in Ship; for example, Ship[2] goes to
		// (-239, 29.2332, -88).
		for(int i = 0; i < 4; i ++){
			if(UsingShip[0] == Ship[i])
				UsingShip[0].transform.localPosition = ShipPos[i];

			if(UsingShip[1] == Ship[i])
				UsingShip[1].transform.localPosition = ShipPos[i];
		}

		// This skips the harbour step: the finish check is switched on and the harbour check off,
		// so BoatInGangKou is not raised.
		ShowFinishTarget();
		HideGangKouTarget();

		GoToGangKouUI.SetActive(false);

	}

	public void ZiMuShow(string text){
		ZiMu.SetActive(true);

		ZiMu.GetComponent<UILabel>().text = text;

		// A new caption gets its full 5 seconds: the hide timer of an earlier caption is stopped.
		StopCoroutine("ZiMuHide");
		StartCoroutine("ZiMuHide");

	}

	IEnumerator ZiMuHide(){
		yield return new WaitForSeconds(5);

		ZiMu.SetActive(false);
	}

}
