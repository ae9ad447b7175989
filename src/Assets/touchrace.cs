/*
 * Touch controller for the race scene. It runs a countdown before the race, then each frame
 * raycasts every touch from Camra and reacts by collider name, tag or transform. Driving input is
 * written to PlayerPrefs keys (race, wheeling, Gear, camChange, zoom), which serve as the shared
 * state. Presses dim a button sprite to alpha 0.3 and releases restore alpha 1. The pause button
 * freezes time and audio, and the pause dialog's three children resume, restart or return to
 * vehicle selection.
 */
using UnityEngine;
using System.Collections;

public class touchrace : MonoBehaviour {
	
	public Camera Camra;
	RaycastHit hit ;
	private Ray myRay;
	public Touch touch;
	public TextMesh _CountDown;
	/// <summary>
	/// Decremented once per countDown call; see the trace there.
	/// </summary>
	int _count = 3;
public AudioClip adioCountDown;
	public Transform pauseDialog;
	public Transform pausebutton;
	public Transform pauseBackGround;
	
	private int myTouchCount;
	public Transform perfectSwitch;
	public Transform goodSwitch;
	public Transform poorSwitch;
	public Transform head;
	public AudioClip adio;
	void Start()
	{
		// PlayerPrefs persist between runs, so input keys are cleared at scene start; countDown
		// sets race to 1 when it finishes.
		PlayerPrefs.SetInt("race",0);
		PlayerPrefs.SetInt("Gear",0);
		PlayerPrefs.SetInt("WrongGearDecreaseSpeed",0);
		PlayerPrefs.SetInt("wheeling",0);
		// The first call comes after one second, then one each second until countDown cancels it.
		InvokeRepeating("countDown",1.0f,1.0f);
	}
	/// <summary>
	/// With _count starting at 3, the calls show 2, 1 and GO!; the fourth call (count -1) sets race
	/// to 1, hides the text and cancels the repeat.
	/// </summary>
	void countDown()
	{
		_count--;
		if(_count > 0)
		{
			_CountDown.text = _count.ToString();
		}
		else if(_count == 0)
		{
			_CountDown.text = "GO!";
		}
		else
		{
			PlayerPrefs.SetInt("race",1);
			_CountDown.gameObject.SetActive(false);
			CancelInvoke();
		}
	}
	void Update () {
		// Each touch is handled on its own, so several buttons can be held at once; touches that
		// hit no collider do nothing.
		for(int i = 0;i < Input.touchCount; i++)
		{
			
			touch = Input.GetTouch(i);
			myRay=Camra.ScreenPointToRay(touch.position);   
			if(Physics.Raycast(myRay, out hit))
			{
			// A press sets the input flag and dims the sprite; pause-dialog buttons only dim here
			// and act on release.
			if(touch.phase == TouchPhase.Began)
			{
					
					if(hit.collider.name == "cami")
				{
					
						PlayerPrefs.SetInt("camChange",0); 
				}
					if(hit.collider.tag == "race")
				{

					PlayerPrefs.SetFloat("race",1);
					
					
				}
					if(hit.collider.name == "reverse")
				{
					PlayerPrefs.SetFloat("race",-1);
					
				}
					if(hit.collider.name == "Gear")
				{
					PlayerPrefs.SetInt("wheeling",1);
					hit.collider.transform.GetComponent<SpriteRenderer>().color = new Color(1.0f,1.0f,1.0f,0.3f);
					audio.PlayOneShot(adio);
				}
					if(hit.collider.transform == pausebutton)
				{
						
				}
					if(hit.collider.transform == pauseDialog.GetChild(0))
				{
						pauseDialog.GetChild(0).GetComponent<SpriteRenderer>().color = new Color(1.0f,1.0f,1.0f,0.3f);
						
				}
					if(hit.collider.transform == pauseDialog.GetChild(1))
				{
						pauseDialog.GetChild(1).GetComponent<SpriteRenderer>().color = new Color(1.0f,1.0f,1.0f,0.3f);
				}
					if(hit.collider.transform == pauseDialog.GetChild(2))
				{
						pauseDialog.GetChild(2).GetComponent<SpriteRenderer>().color = new Color(1.0f,1.0f,1.0f,0.3f);
				}
			}
			// Stationary touches set the held flags again each frame.
			if(touch.phase == TouchPhase.Stationary)
			{
				
					if(hit.collider.name == "Gear")
				{
					PlayerPrefs.SetInt("wheeling",1);
					hit.collider.transform.GetComponent<SpriteRenderer>().color = new Color(1.0f,1.0f,1.0f,0.3f);
				}
					if(hit.collider.tag == "race")
				{

					PlayerPrefs.SetFloat("race",1);
					
					
				}
					if(hit.collider.name == "reverse")
				{
					PlayerPrefs.SetFloat("race",-1);
					
				}
				
			}
			// A release resets flags to 0 and sprites to full alpha; pause and dialog buttons act
			// only here.
			if(touch.phase == TouchPhase.Ended || touch.phase == TouchPhase.Canceled)
			{
				
					if(hit.collider.name == "cami")
				{
					
					
						PlayerPrefs.SetInt("camChange",1); 
				}
					if(hit.collider.tag == "race")
				{
					PlayerPrefs.SetFloat("race",0);
					hit.collider.transform.GetComponent<SpriteRenderer>().color = new Color(1.0f,1.0f,1.0f,1);
					
				}
					if(hit.collider.name == "Gear")
				{
					PlayerPrefs.SetInt("wheeling",0);
					hit.collider.transform.GetComponent<SpriteRenderer>().color = new Color(1.0f,1.0f,1.0f,1);
					PlayerPrefs.SetFloat("zoom",0);
					PlayerPrefs.SetInt("Gear",0);

					
				}
					if(hit.collider.name == "reverse")
				{
					PlayerPrefs.SetFloat("race",0);
					hit.collider.transform.GetComponent<SpriteRenderer>().color = new Color(1.0f,1.0f,1.0f,1);
					
				}
					// Tapping head's first child or anything tagged hs plays one of the two head
					// animations.
					if(hit.collider.gameObject ==head.GetChild(0).gameObject)
				{
						head.animation.Play("headerAni");
				}
					if(hit.collider.tag == "hs")
				{
						head.animation.Play("headerAni 1");
				}
					if(hit.collider.transform == pausebutton)
				{
						// A timeScale of 0 freezes scaled time; AudioListener.pause keeps audio
						// silent until resume.
						Time.timeScale = 0;
						AudioListener.pause = true;
						pauseDialog.gameObject.SetActive(true);
						pauseBackGround.gameObject.SetActive(true);
						AdMediator.showInterstitial();
						
				}
					if(hit.collider.transform == pauseDialog.GetChild(0))
				{
						// timeScale goes back to 1 before each coroutine starts, because
						// WaitForSeconds counts scaled time and would never elapse at 0.
						Time.timeScale =1;
					pauseDialog.animation.Play();
					StartCoroutine("resume");
						pauseDialog.GetChild(0).GetComponent<SpriteRenderer>().color = new Color(1.0f,1.0f,1.0f,1);
				}
					if(hit.collider.transform == pauseDialog.GetChild(1))
				{
						Time.timeScale =1;
					StartCoroutine("restart");
						pauseDialog.animation.Play();
						pauseDialog.GetChild(1).GetComponent<SpriteRenderer>().color = new Color(1.0f,1.0f,1.0f,1);
				}
					if(hit.collider.transform == pauseDialog.GetChild(2))
				{
						pauseDialog.animation.Play();
						Time.timeScale =1;
						StartCoroutine("backToSelection");
						pauseDialog.GetChild(2).GetComponent<SpriteRenderer>().color = new Color(1.0f,1.0f,1.0f,1);
				}
			}
			}
		}
	}
	/// <summary>
	/// One second after Resume, this unpauses audio and hides the dialog and its background.
	/// </summary>
	IEnumerator resume()
	{
		yield return new WaitForSeconds(1.0f);
		AudioListener.pause = false;
		pauseDialog.gameObject.SetActive(false);
		pauseBackGround.gameObject.SetActive(false);
		StopCoroutine("waitt_RE");
	}
	/// <summary>
	/// Reloads the current scene after a one-second delay.
	/// </summary>
	IEnumerator restart()
	{
		yield return new WaitForSeconds(1.0f);
		Application.LoadLevel(Application.loadedLevel);
	}
	IEnumerator backToSelection()
	{
		yield return new WaitForSeconds(1.0f);
		Application.LoadLevel("Vehicle Selection");
	}
}
