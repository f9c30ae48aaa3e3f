/*
 * On start, encodes the cube material's main texture as PNG, writes it to Screenshot.png in the
 * persistent data folder and keeps that path. shareGame wraps the file, a subject and a message in
 * an Android send intent bound to one messaging app's package, then starts it from Unity's current
 * activity. showMoreGames opens a store search page.
 */
using UnityEngine;
using System.IO;

public class ShareButtonScript : MonoBehaviour {

	string path;

	public GameObject cube;
	private Texture2D tempTex;

	string gameLink = "https://play.google.com/store/apps/details?id=com.bralaza.downtown";

	string subject = "DownTown Hero";

	string textContent = "Check out DownTown Hero, The New Action Hero in town.\n https://play.google.com/store/apps/details?id=com.bralaza.downtown";

	void Start () {
	
		// The cast and EncodeToPNG need the main texture to be a readable Texture2D; otherwise
		// Start throws and path stays unset.
		tempTex = (Texture2D)cube.renderer.material.GetTexture("_MainTex");
		
		byte[] bytes = tempTex.EncodeToPNG();
		
		File.WriteAllBytes(Application.persistentDataPath + "/Screenshot.png",bytes);
		
		path = Application.persistentDataPath + "/Screenshot.png";
	}

	public void showMoreGames()
	{
		SoundPlayScript.Instance.playButtonPressed();
		Application.OpenURL("https://play.google.com/store/search?q=%22bralaza%20private%20limited%22&hl=en");
	}

	public void shareGame()
	{
		SoundPlayScript.Instance.playButtonPressed();
		AndroidJavaClass intentClass = new AndroidJavaClass("android.content.Intent");

		AndroidJavaObject intentObject = new AndroidJavaObject("android.content.Intent");
		
		intentObject.Call<AndroidJavaObject>("setAction", intentClass.GetStatic<string>("ACTION_SEND"));

		AndroidJavaClass uriClass = new AndroidJavaClass("android.net.Uri");

		AndroidJavaObject uriObject = uriClass.CallStatic<AndroidJavaObject>("parse", "file://" + path);

		// Setting the package targets that single app, so when it is not installed startActivity
		// fails instead of offering a chooser.
		intentObject.Call<AndroidJavaObject>("setPackage", "com.whatsapp");

		intentObject.Call<AndroidJavaObject>("setType", "image/*");

		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_SUBJECT"), subject);

		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_TEXT"), textContent);

		intentObject.Call<AndroidJavaObject>("putExtra", intentClass.GetStatic<string>("EXTRA_STREAM"), uriObject);

		AndroidJavaClass unity = new AndroidJavaClass("com.unity3d.player.UnityPlayer");
		
		AndroidJavaObject currentActivity = unity.GetStatic<AndroidJavaObject>("currentActivity");
		
		currentActivity.Call("startActivity", intentObject);
	}
}
