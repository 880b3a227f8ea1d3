/*
 * Works like IsInObj but checks tag2 against the finish area, and it calls BoatInFinish only if
 * tag2 is also turned far enough about Y.
 */
using UnityEngine;
using AnimationOrTween;

public class IsInObj1 : MonoBehaviour {


	
	public GameObject tag2 ;
	public GameObject area;
	
	bool AlreadyinFinish;
	
	DragShip dragship;
	
	// Use this for initialization
	void Start () {
	
		dragship = gameObject.GetComponent<DragShip>();

		AlreadyinFinish = false;
	}
	
	// Update is called once per frame
	void Update () {
	

		Bounds areaBounds = area.collider.bounds;
		Bounds tag2Bounds = tag2.collider.bounds;
		
		if(areaBounds.Contains(tag2Bounds.max) && areaBounds.Contains(tag2Bounds.min) && !AlreadyinFinish){
			

			// For a pure Y turn the quaternion's y is sin(angle/2), so |y| > 0.5 needs a turn
			// between 60° and 300°.
			if(tag2.transform.rotation.y < -0.5f || tag2.transform.rotation.y > 0.5f){
					dragship.BoatInFinish();
					
					AlreadyinFinish = true;
			}
			
		}
	
	}
}
