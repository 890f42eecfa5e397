using UnityEngine;

public class wallMovement : MonoBehaviour {
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// Moves the object up and down between y = -0.2 and -0.7, taking 2.5 s each way.
		transform.position = new Vector3(transform.position.x, -Mathf.PingPong(Time.time*0.2f,0.5f)-0.2f,transform.position.z);
	}
}
