using UnityEngine;

public class followTarget : MonoBehaviour {
	
	GameObject target;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		// The target is looked up every frame; if none is found, reading its transform throws.
		if(gameObject.name == "MYindi")
		target = GameObject.FindGameObjectWithTag("car");
		else
		target = GameObject.Find("Cylinder");
		if(gameObject.name == "MYindi")
		transform.rotation = target.transform.rotation;
		// Copies only the target's X and Z, keeping this object's own height.
		transform.localPosition = new Vector3(target.transform.localPosition.x,transform.localPosition.y,target.transform.localPosition.z);
	}
}
