/*
 * Shows a splash ad, keeps the screen awake, then loads the Vehicle Selection scene after ten
 * seconds.
 */
using UnityEngine;
using System.Collections;

public class loadgame : MonoBehaviour {

	// Use this for initialization
	
	void Start () {
	AddsCalling.SplasAds();
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
		StartCoroutine("loadSelection");
	}
	IEnumerator loadSelection()
	{
		yield return new WaitForSeconds(10.0f);
		Application.LoadLevel("Vehicle Selection");
	}
}
