/*
 * Shows a rabbit sprite chosen by a status code that other scripts set through the public methods.
 * Codes 1 to 4 pick ImageStatus[0] to [3]. Code 5 reuses ImageStatus[2] and moves the first child
 * down each frame until it reaches the object's height. At that point the sprite is hidden and the
 * status becomes 6, which no branch handles, so it stays hidden.
 */
using UnityEngine;

public class RabbitStatus : MonoBehaviour {


	private int status;
	public static RabbitStatus instance;
	public Sprite[] ImageStatus;
	private Transform Tomba;
	public float SpeedFall;

	// Use this for initialization
	void Start () {

		instance = this;
		status = 1; //status porco felice
		Tomba = transform.GetChild (0);
	}
	
	// Update is called once per frame
	void Update () {

		//cambiare le texture del porco a seconda dello status
		if (status == 1) {
		
			GetComponent<SpriteRenderer>().sprite = ImageStatus[0];	
		}

		if (status == 2) {
			
			GetComponent<SpriteRenderer>().sprite = ImageStatus[1];
		}

		if (status == 3) {
			
			GetComponent<SpriteRenderer>().sprite = ImageStatus[2];
		}

		if (status == 4) {
			
			GetComponent<SpriteRenderer>().sprite = ImageStatus[3];
		}
		if (status == 5) {
		
			GetComponent<SpriteRenderer>().sprite = ImageStatus[2];
			// Moves at SpeedFall units per second in local space, so it needs Tomba to start above
			// the object.
			Tomba.Translate(Vector2.down * SpeedFall * Time.deltaTime);
			
			if(Tomba.position.y <= transform.position.y)
			{
				GetComponent<SpriteRenderer>().enabled = false;
				status = 6;
			}
		}
	
	}

	public void Risanamento()
	{
		status = 1;		
	}

	public void Felici()
	{
		status = 2;		
	}

	public void Spaventato()
	{
		status = 3;		
	}
	
	public void Infezione()
	{
		status = 4;		
	}
	
	public void morte()
	{
		status = 5;		
	}
}
