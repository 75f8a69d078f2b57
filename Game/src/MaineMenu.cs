/*
 * Empty MonoBehaviour; its start and per-frame hooks hold no logic.
 */
using UnityEngine;

public class MaineMenu : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
}
