/*
 * Plays any passed AudioClip through this object's AudioSource, replacing its clip.
 */
using UnityEngine;

[System.Serializable]
public class code_music : MonoBehaviour {
	

	void  Start (){
		
	}
	
	void  Update (){
		
	}
	public  void playSound (AudioClip clip){
		audio.clip = clip;
		audio.Play ();
	}
}
