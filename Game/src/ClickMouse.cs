/*
 * An empty component: both Unity callbacks do nothing.
 */
using UnityEngine;

public class ClickMouse : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
