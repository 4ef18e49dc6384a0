using UnityEngine;

/// <summary>
/// Holds the computer's side after a goal: GoalScript sets timer, and it counts down to 0.
/// </summary>
public class AiDelay : MonoBehaviour {
	public static float timer;

	void Update () {
		if (timer > 0) {
			timer -= Time.deltaTime;
		}
		if (timer < 0) {
			timer = 0;
		}
	}
}
