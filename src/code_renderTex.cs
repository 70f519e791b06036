/*
 * Saves the screen as a PNG in persistentDataPath, named by local time to the second. snap must
 * run as a coroutine so pixels are read after the frame ends.
 */
using UnityEngine;
using System.Collections;
using System.IO;

[System.Serializable]
public class code_renderTex : MonoBehaviour {



	
	void  Start (){
		
	}
	
	public IEnumerator snap (){
		yield return new WaitForEndOfFrame();
		Texture2D tex = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
		tex.ReadPixels(new Rect(0,0,Screen.width,Screen.height),0,0,false);
		tex.Apply();
		byte[] bytes = tex.EncodeToPNG();
		string name = "test_" + System.DateTime.Now.ToString("yyyy-MM-dd_HH-mm-ss") + ".png";
		string path = Path.Combine(Application.persistentDataPath, name);
		File.WriteAllBytes(path, bytes);
		Destroy(tex);
	}
}
