/*
 * Unity component that drives AdSdk from lifecycle events: Awake starts the SDK, Start and every
 * return from background repeat the same setup calls, and going to background stops activity
 * reporting.
 */
using UnityEngine;

public class Demo : MonoBehaviour {

	private void Awake() {
		print("Demo========>Awake");
		// Awake runs before Start, so the SDK is started before its setters are used.
		AdSdk.start ();
	}

	private void OnDestroy() {
		print("Demo========>OnDestroy");
	}

	// Unity3d系统回调方法，当应用进入或退出后台时调用该方法
	void OnApplicationPause(bool pauseStatus) {

		print("Demo========>OnApplicationPause:" + pauseStatus);

		// 判断应用进入或退出后台，true为进入后台，fasle退出后台

		if (pauseStatus) {

			// 应用进入后台
			AdSdk.activityStop ();
		} else {
			// 应用退出后台
			AdSdk.setLocationQuantity (7);
			// This repeats Start's setup, so keep the quantity and order in step with Start.
			AdSdk.activityStart ();
			AdSdk.setTimeChestAnimation (true);
		}

	}

	private void OnApplicationQuit() {
		print("Demo========>OnApplicationQuit");
	}

	// Use this for initialization
	void Start () {
		print("Demo========>Start");

		Debug.Log("Unity Android");

		// 设置广告位数量
		AdSdk.setLocationQuantity (7);
		// 数据上报
		AdSdk.activityStart ();
		// 设置宝箱开启
		AdSdk.setTimeChestAnimation (true);
	}

	// Update is called once per frame
	void Update () {
	}

	void OnGUI() {

	}
}
