using UnityEngine;

public class AutoDestory : MonoBehaviour
{

	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{
		// Delay is in seconds; the whole GameObject and its children are destroyed.
		Destroy(gameObject, 2f);
	}
}
