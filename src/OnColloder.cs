/*
 * When any object listed in ColGroup enters this trigger, Text is shown and the game freezes
 * through a zero timeScale.
 */
using UnityEngine;


public class OnColloder : MonoBehaviour {

	public GameObject Text;

	public GameObject[] ColGroup;
	
	void OnTriggerEnter(Collider collision){
		for(int i = 0; i < ColGroup.Length; i ++){
			if(ColGroup[i] == collision.gameObject){
				Text.SetActive(true);
				Time.timeScale = 0.0f;
			}
		}
	}
}
