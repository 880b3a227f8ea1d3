/*
 * Each physics step pushes the rigidbody upward at an offset point, with a force that grows with
 * depth and is damped by vertical speed.
 */
using UnityEngine;

public class Floater : MonoBehaviour {

	public float waterLevel;
	
	public float floatHeight;

	public Vector3 buoyancyCentreOffset;
	public float bounceDamp;

	void FixedUpdate () {

		//小船重心添加偏移
		Vector3 actionPoint = transform.position + transform.TransformDirection(buoyancyCentreOffset);
		// The factor is 1 at waterLevel and 0 at floatHeight above it; with floatHeight 2, a point
		// 1 above the water gives 0.5.
		float forceFactor = 1f - ((actionPoint.y - waterLevel) / floatHeight);

		//当力达到0时无浮力
		if (forceFactor > 0f){ 
			// Rising speed lowers the lift and sinking speed raises it, which damps the bobbing.
			Vector3 uplift = -Physics.gravity * (forceFactor - rigidbody.velocity.y * bounceDamp);
			rigidbody.AddForceAtPosition(uplift, actionPoint);
		} 


	}
}
