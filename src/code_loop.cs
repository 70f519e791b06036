/*
 * Each frame polls code_animat.nowAni and objMiku's Animation. Once a pose clip (anything but
 * "Stand" or "Dance") stops playing, it is rewound near its end and played backward. When "Dance"
 * nears its end it fades through "Stand" and restarts with the music. timeLoop sets the timings
 * for the pose first.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class code_loop : MonoBehaviour {
	
	public GameObject objMiku;
	bool check;
	
	float timePose;
	float timeFade;

	float timeStart;


	public GameObject musicPlay;

	void  Start (){
		
	}
	
	void  Update (){
		// A new coroutine starts every frame; the check flag keeps the pose hold and the dance
		// restart from starting again while one waits.
		StartCoroutine(checkLoop());
	
	}
	
	
	
	public IEnumerator checkLoop()
	{
		// For "Intro1" the clip jumps to 0.99 and fades in over 0.3 s at speed -0.3, running
		// backward for 0.5 s. Its speed then becomes 0.3 forward; pose keeps the clip name even if
		// nowAni changes meanwhile.
		if(!(objMiku.animation.isPlaying) && !(check) && code_animat.nowAni!="Stand"  &&  code_animat.nowAni!="Dance"){
			timeLoop();
			check = true;
			string pose = code_animat.nowAni;
			objMiku.animation [code_animat.nowAni].normalizedTime=timeStart;
			objMiku.animation.CrossFade (code_animat.nowAni,timeFade);
			objMiku.animation [code_animat.nowAni].speed = -0.3f;
			yield return new WaitForSeconds(timePose);
			objMiku.animation [pose].speed = timeFade;
			check = false;
		}
		// Past 95% of the dance clip. check is cleared before nowAni is retested, so an early exit
		// still leaves it cleared.
		if(objMiku.animation.isPlaying && !(check) && code_animat.nowAni=="Dance"  &&  objMiku.animation [code_animat.nowAni].normalizedTime>0.95f){
			check = true;
			objMiku.animation.CrossFade ("Stand",0.5f);
			yield return new WaitForSeconds(1);
			check = false;
			if(code_animat.nowAni!="Dance") yield break;
			objMiku.animation.CrossFade (code_animat.nowAni,0.5f);
			objMiku.animation [code_animat.nowAni].speed = 1;
			musicPlay.audio.Play();
		}
	}
	
	
	public void timeLoop()
	{
		switch(code_animat.nowAni){
		case "Intro1": 
			timePose = 0.5f;
			timeFade = 0.3f;
			timeStart = 0.99f;//前に手を気をつける时间-帮おねがい1
			break;
		case "Intro2": 
			timePose = 0.2f;//待つ时间-帮おねがい2
			timeFade = 0.3f;//戻り速度
			timeStart = 0.99f;//前に手を気をつける时间
			break;
		case "Win": 
			timePose = 0.2f;//待つ时间
			timeFade = 0.3f;//戻り速度
			timeStart = 0.99f;//前に手を気をつける时间
			break;
		}
	}
}
