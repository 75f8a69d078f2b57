using UnityEngine;

public class SelectMenu : MonoBehaviour {


	public Texture2D sxButton;
	public Texture2D dxButton;

	public GameObject Sx;
	public GameObject Dx;
	
	
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
