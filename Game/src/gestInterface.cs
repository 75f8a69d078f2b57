/*
 * Swaps the sprite between spr[0] and spr[1]; Start stores the latest instance in istance.
 */
using UnityEngine;

public class gestInterface : MonoBehaviour {

	public Sprite[] spr;
	public static gestInterface istance;


	void Start () {
	
		istance = this;
		 
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	public void CambiaSprite0()
	{
		GetComponent <SpriteRenderer>().sprite = spr[0];

	}

	public void CambiaSprite1()
	{
		GetComponent <SpriteRenderer>().sprite = spr[1];
	}
}
