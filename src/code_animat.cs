/*
 * Draws five buttons down the right edge of the screen that switch the legacy Animation on objMiku
 * between "Stand" and four other clips, and stop or start the AudioSource on musicPlay. The pose
 * and dance coroutines store their target in the static nowAni and cross-fade to "Stand". After
 * one second they fade to the target only if nowAni still holds it. code_loop reads nowAni to hold
 * finished poses and to restart the dance. Only dance starts the music.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class code_animat : MonoBehaviour
{

	public GameObject objMiku;
	[System.NonSerialized]
	public static string nowAni;
	bool check;
	public GUISkin butSkin;

	float timePose;
	float timeFade;
	float timeStart;
	public GameObject musicPlay;

	public GUIStyle style_stand;
	public GUIStyle style_dance;
	public GUIStyle style_pose1;
	public GUIStyle style_pose2;
	public GUIStyle style_pose3;

	/// <summary>
	/// Static so code_loop reads the same state; it starts as "Stand", which code_loop skips.
	/// </summary>
	void  Start (){
		nowAni = "Stand";
	}

	void  Update (){
		
	}

    void OnGUI () {
	
		GUI.skin = butSkin;

		int butSize_y=40;
		int butSize_x=90;
		int sizeY=20;
		int sizeX=10;
		
		// Screen.dpi reports 0 when it is unknown, so the fixed pixel sizes are the fallback.
		// Otherwise sizes scale in inches: at 160 dpi a button is 64×32 with 8-pixel margins.
		if(Screen.dpi!=0){
		butSize_x=(int)(0.4f*Screen.dpi);
		butSize_y=(int)(0.2f*Screen.dpi);
		sizeY=(int)(0.05f*Screen.dpi);
		sizeX=(int)(0.05f*Screen.dpi);
		}
		


		
		// Buttons stack down the right edge; row n sits at sizeY+(sizeY+butSize_y)*n.
		if(GUI.Button(new Rect ((Screen.width-butSize_x-sizeX), (sizeY+(sizeY+butSize_y)*0), butSize_x, butSize_y),"",style_stand)){
			idle();}
		
		if(GUI.Button(new Rect ((Screen.width-butSize_x-sizeX), (sizeY+(sizeY+butSize_y)*1), butSize_x, butSize_y),"",style_dance)){
			// Each click starts a new coroutine; a pending one stops if another button is clicked first.
			StartCoroutine(dance());}

		// At 160 dpi this third row starts at y = 8 + (8+32)*2 = 88.
		if(GUI.Button(new Rect ((Screen.width-butSize_x-sizeX), (sizeY+(sizeY+butSize_y)*2), butSize_x, butSize_y),"",style_pose1)){
			StartCoroutine(pose1());}
			
		if(GUI.Button(new Rect ((Screen.width-butSize_x-sizeX), (sizeY+(sizeY+butSize_y)*3), butSize_x, butSize_y),"",style_pose2)){
			StartCoroutine(pose2());}
			
		if(GUI.Button(new Rect ((Screen.width-butSize_x-sizeX), (sizeY+(sizeY+butSize_y)*4), butSize_x, butSize_y),"",style_pose3)){
			StartCoroutine(pose3());}



			
    }

 
	
	/// <summary>
	/// Acts at once with no one-second wait. It overwrites nowAni, so any coroutine still waiting
	/// fails its check and exits.
	/// </summary>
	public void idle()
	{
		musicPlay.audio.Stop();
		nowAni = "Stand";
		objMiku.animation.CrossFade (nowAni,0.5f);
		objMiku.animation [nowAni].speed = 1;	
	}
	
	public IEnumerator pose1()
	{
		musicPlay.audio.Stop();
		nowAni = "Intro1";
		objMiku.animation ["Stand"].speed = 1;
		objMiku.animation.CrossFade ("Stand",0.5f);
		yield return new WaitForSeconds(1);
		// Another click during the wait has changed nowAni, so this target is dropped.
		if(nowAni!="Intro1") yield break;
		objMiku.animation.CrossFade (nowAni,1);
		objMiku.animation [nowAni].speed = 1;	
		print(objMiku.animation.clip.name);	

	}
	public IEnumerator pose2()
	{
		musicPlay.audio.Stop();
		nowAni = "Intro2";
		objMiku.animation ["Stand"].speed = 1;
		objMiku.animation.CrossFade ("Stand",0.5f);
		yield return new WaitForSeconds(1);
		if(nowAni!="Intro2") yield break;
		objMiku.animation.CrossFade (nowAni,1);
		objMiku.animation [nowAni].speed = 1;	
	}
	public IEnumerator pose3()
	{
		musicPlay.audio.Stop();
		nowAni = "Win";
		objMiku.animation ["Stand"].speed = 1;
		objMiku.animation.CrossFade ("Stand",0.5f);
		yield return new WaitForSeconds(1);
		if(nowAni!="Win") yield break;
		objMiku.animation.CrossFade (nowAni,1);
		objMiku.animation [nowAni].speed = 1;
	}




	public IEnumerator dance()
	{
	musicPlay.audio.Stop();
	nowAni = "Dance";
	objMiku.animation ["Stand"].speed = 1;
	objMiku.animation.CrossFade ("Stand",0.5f);
	yield return new WaitForSeconds(1);
	if(nowAni!="Dance") yield break;
	objMiku.animation.CrossFade (nowAni,1);
	objMiku.animation [nowAni].speed = 1;
	
	// The music starts together with the dance fade, while idle and every pose stop it first.
	musicPlay.audio.Play();

	}

}
