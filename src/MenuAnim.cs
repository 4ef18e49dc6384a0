/*
 * Briefly lights border sprites when something enters their trigger. A hit on a collider tagged
 * "border" enables that sprite and sets a 0.15 s timer; once it runs out, Update hides all six
 * sprites together.
 */
using UnityEngine;

public class MenuAnim : MonoBehaviour {

	private float timer;

	public GameObject one;
	public GameObject two;
	public GameObject three;
	public GameObject four;
	public GameObject five;
	public GameObject six;

	void Start () {
	
		timer = 0;
	
	}

	void Update () {
	
		if (timer > 0) {
			timer -= Time.deltaTime;
		}

		// Each new hit resets the timer to 0.15, so sprites lit earlier stay visible until the
		// latest hit expires.
		if (timer <= 0) {

			one.GetComponent<SpriteRenderer>().enabled = false;
			two.GetComponent<SpriteRenderer>().enabled = false;
			three.GetComponent<SpriteRenderer>().enabled = false;
			four.GetComponent<SpriteRenderer>().enabled = false;
			five.GetComponent<SpriteRenderer>().enabled = false;
			six.GetComponent<SpriteRenderer>().enabled = false;

		
		}
	
	}

	void OnTriggerEnter2D (Collider2D col){

		if(col.gameObject.tag == "border"){
		
			timer = 0.15f;

			col.gameObject.GetComponent<SpriteRenderer>().enabled = true;

			
		}
	
	}
	
}
