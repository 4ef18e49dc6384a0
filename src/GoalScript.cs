/*
 * Drives the puck. Update keeps its collider off for a short grace period, hides border highlight
 * sprites after a brief flash, and moves the puck back to its start when it gets 20 units from the
 * player. When the puck enters a goal trigger, it adds a point on the General component, sets the
 * matching static goal flag and deactivates itself. General's Update then reactivates it two
 * seconds later. Any collision plays a sound, and hitting a "circle" object also spawns an effect.
 */
using UnityEngine;
using UnityEngine.Networking;

public class GoalScript : NetworkBehaviour {
	public GameObject puckstartposition;
	public float timer;
	public static bool goal1;
	public static bool goal2;
	public GameObject player;
	float distance;
	public GameObject effect;
	public GameObject collisionSound,goalSound;
	public GameObject General;
	public GameObject puck2ndStartposition;
	float bordertimer;
	public GameObject b1,b2,b3,b4,b5,b6,b7,b8;
	float collidertimer;
	void Start () {
		timer = 2;
		// These static flags are shared with General and survive scene loads, so they are cleared
		// whenever a scene starts.
		goal1 = false;
		goal2 = false;
		// The object tagged "general" replaces any value set in the inspector.
		General = GameObject.FindGameObjectWithTag ("general");
		bordertimer = 0;
		collidertimer = 2f;
	}
	

	
	// Update is called once per frame
	void Update () {
		// The collider stays off while collidertimer runs: 2 seconds at start and 0.85 seconds after each
		// goal. This stops the puck from hitting anything right after being placed.
		if (collidertimer > 0) {
			gameObject.GetComponent<CircleCollider2D> ().enabled = false;
			collidertimer-=Time.deltaTime;
				}
		if (collidertimer <= 0) {
			gameObject.GetComponent<CircleCollider2D> ().enabled = true;
		}
		// When a border is hit, bordertimer is set to 0.15 seconds. Once it runs out, the sprites
		// of b1 to b8 are switched off on every frame.
		if (bordertimer > 0) {
				bordertimer -= Time.deltaTime;
		}
		if (bordertimer <= 0) {
			b1.GetComponent<SpriteRenderer>().enabled = false;
			b2.GetComponent<SpriteRenderer>().enabled = false;
			b3.GetComponent<SpriteRenderer>().enabled = false;
			b4.GetComponent<SpriteRenderer>().enabled = false;
			b5.GetComponent<SpriteRenderer>().enabled = false;
			b6.GetComponent<SpriteRenderer>().enabled = false;
			b7.GetComponent<SpriteRenderer>().enabled = false;
			b8.GetComponent<SpriteRenderer>().enabled = false;

				}

		// The first object tagged "Player" is looked up on demand, and the search repeats while
		// none is found.
		if (player == null) {
						player = GameObject.FindGameObjectWithTag ("Player");
				}

		distance = Vector3.Distance (player.transform.position, gameObject.transform.position);
		// Once the puck is 20 or more units from that player, it snaps back to puckstartposition.
		if (distance >= 20) {
						gameObject.transform.position = puckstartposition.transform.position;	
				}
	}

    //function for handling goal collisions
	void OnTriggerEnter2D(Collider2D col){
		if (col.gameObject.tag == "goalp1") {
			if(Application.loadedLevel==1){
				// In scene 1 only, a goal sets AiDelay.timer to 3 seconds.
				AiDelay.timer = 3f;
			}
			goal1 = true;
			// The puck is deactivated on the next line and this countdown only runs in Update, so
			// it starts when General reactivates the puck. The collider then stays off for 0.85
			// seconds after the puck reappears.
			collidertimer = 0.85f;
			General.GetComponent<General>().P1_Score+=1;
			gameObject.SetActive(false);
			gameObject.transform.position = puck2ndStartposition.transform.position;
			goalSound.GetComponent<AudioSource>().Play();
				

				
		}
		if (col.gameObject.tag == "goalp2") {
			if(Application.loadedLevel==1){
				AiDelay.timer = 3f;
			}
			collidertimer = 0.85f;
			goal2 = true;
			General.GetComponent<General>().P2_Score +=1;
			gameObject.SetActive(false);
			// A goal in "goalp2" returns the puck to puckstartposition, while a goal in "goalp1"
			// uses puck2ndStartposition.
			gameObject.transform.position = puckstartposition.transform.position;
			goalSound.GetComponent<AudioSource>().Play();
				

		
				
		}
        //handler for collisions with top and down border
		if (col.gameObject.tag == "border") {
						Debug.Log ("hit");
						bordertimer = 0.15f;
			col.gameObject.GetComponent<SpriteRenderer>().enabled = true;
				}
	}

    //handler for collisions with mallets and play the collision sound
	void OnCollisionEnter2D(Collision2D coll) {
		// The sound plays on every collision; the effect is created only for objects tagged
		// "circle".
		collisionSound.GetComponent<AudioSource>().Play();
				if (coll.gameObject.tag == "circle") {
						Instantiate (effect, gameObject.transform.position, gameObject.transform.rotation);
				}
		}


}
