using UnityEngine;
using AnimationOrTween;

public class IsInObj : MonoBehaviour {

	public GameObject tag ;
	public GameObject area;
	

	bool AlreadyinGangKou;
	DragShip dragship;
	
	// Use this for initialization
	void Start () {
		dragship = gameObject.GetComponent<DragShip>();
		AlreadyinGangKou = false;
	}
	
	// Update is called once per frame
	void Update () {
	
		Bounds tasbonds = tag.collider.bounds;
		Bounds tasAbonds = area.collider.bounds;
		
		// Fires once, when both corners of the tag bounds lie inside the area bounds.
		if(tasAbonds.Contains(tasbonds.max) && tasAbonds.Contains(tasbonds.min) && !AlreadyinGangKou){
			
			dragship.BoatInGangKou();
			
			// Latched, so BoatInGangKou runs only once per component lifetime.
			AlreadyinGangKou = true;
			
		}
	}
}
