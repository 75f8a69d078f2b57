/*
 * Empty MonoBehaviour whose start and per-frame hooks do nothing.
 */
using UnityEngine;

public class God : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
}
