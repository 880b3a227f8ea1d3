/*
 * Each frame tests whether the tag collider's box lies wholly inside the area's box; the first
 * time it does, it calls BoatInGangKou on this object's DragShip.
 */
using UnityEngine;
using AnimationOrTween;

public class IsInObj : MonoBehaviour {

	public GameObject tag ;
	public GameObject area;
	

	/// <summary>
	/// Set once and never cleared here, so BoatInGangKou is raised at most once even if the
	/// component is re-enabled.
	/// </summary>
	bool AlreadyinGangKou;
	DragShip dragship;
	
	// Use this for initialization
	void Start () {
		dragship = gameObject.GetComponent<DragShip>();
		AlreadyinGangKou = false;
	}
	
	// Update is called once per frame
	void Update () {
	
		Bounds tagBounds = tag.collider.bounds;
		Bounds areaBounds = area.collider.bounds;
		
		// Both boxes are axis-aligned, so containing both the min and the max corner means
		// containing the whole box.
		if(areaBounds.Contains(tagBounds.max) && areaBounds.Contains(tagBounds.min) && !AlreadyinGangKou){
			
			dragship.BoatInGangKou();
			
			AlreadyinGangKou = true;
			
		}
	}
}
