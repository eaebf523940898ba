/*
 * Runs a countdown tied to a wall and a text label. An item whose curColor is listed in color
 * stops and resets the countdown when it enters the trigger, and starts it when it leaves. While
 * running, Update lowers the audio pitch and shows the rounded remaining seconds. When the
 * countdown reaches zero, the sound stops and the wall is flipped. By default the wall is hidden
 * while running or stopped and shown on expiry; reverse inverts this.
 */
using UnityEngine;

public class TimeAction : MonoBehaviour {

	public bool reverse;

	/// <summary>
	/// Each TimeAction runs its own countdown.
	/// </summary>
	public bool action_time;

	public string[] color;

	public int time;

	private float timer;

	public GameObject wall;

	public GameObject text;

	// Use this for initialization
	void Start () {
		// timer holds the running float countdown, while time is the whole-second start value
		// restored on every stop.
		timer = time;
		text.GetComponent<TextMesh>().text = "" + time;
	}

	public void StopTimer(){
		GetComponent<AudioSource>().Stop();
		text.GetComponent<TextMesh>().text = "" + time;
		timer = time;
		action_time = false;
		if(wall != null && !reverse){
			wall.SetActive(false);
		}else if(wall != null){
			wall.SetActive(true);
		}
	}

	public void StartTimer(){
		GetComponent<AudioSource>().Play();
		// Pitch starts at 2.5, and Update lowers it by deltaTime each frame until it is at or
		// below 1.
		GetComponent<AudioSource>().pitch = 2.5f;
		action_time = true;
		if(wall != null && !reverse){
			wall.SetActive(false);
		}else if(wall != null){
			wall.SetActive(true);
		}
	}
	
	void OnTriggerEnter(Collider col){
		if (col.gameObject.name == "Item") {
			// Each matching entry calls StopTimer, so a color listed twice stops the timer twice.
			for(int i = 0; i < color.Length; i++){
				if(col.gameObject.GetComponent<Sphere>().curColor == color[i]){
					StopTimer();
				}	
			}
		}
	}
	
	void OnTriggerExit(Collider col){
		if (col.gameObject.name == "Item") {
			for(int i = 0; i < color.Length; i++){
				if(col.gameObject.GetComponent<Sphere>().curColor == color[i]){
					StartTimer();
				}	
			}
		}
	}

	// Update is called once per frame
	void Update () {

		if(action_time){
			if(GetComponent<AudioSource>().pitch > 1f){
				GetComponent<AudioSource>().pitch -= Time.deltaTime;
			}
			
			// This compares the countdown length with the audio playback position; e.g. time 10
			// and playback 7.5 gives 10 < 10.5, so the pitch drops by a further quarter of
			// deltaTime.
			if(time < GetComponent<AudioSource>().time + 3f){
				GetComponent<AudioSource>().pitch -= Time.deltaTime / 4f;
			}
			
			if(timer > 0){
				timer -= Time.deltaTime;
				text.GetComponent<TextMesh>().text = ""+ Mathf.Round(timer);
				if(wall != null && !reverse){
					wall.SetActive(false);
				}else if(wall != null){
					wall.SetActive(true);
				}
			}else{
				GetComponent<AudioSource>().Stop();
				action_time = false;
				if(wall != null && !reverse){
					wall.SetActive(true);
				}else if(wall != null){
					wall.SetActive(false);
				}
			}
		}

	}
}
