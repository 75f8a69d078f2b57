/*
 * Sways an object while enabled: it rocks about the z axis within about plus or minus rootAng
 * degrees and slides back and forth along TransDirection, spazio units each way. OnEnable records
 * the transform, and four seconds later it puts it back and disables the component, so each
 * enabling gives one short sway. Progress counters are not reset on re-enable, so the motion
 * continues from where it stopped.
 */
using UnityEngine;
using System.Collections;

public class movement : MonoBehaviour {
	

	public Vector2 TransDirection;
	public float speed; 
	
	public float speedRotation;
	int VerseMovement;
	
	float xRight;
	float xLeft;
	
	Transform trasf;
	public int rootAng;
	public float spazio;
	// Use this for initialization

	void Start () {
		VerseMovement = 1;
		trasf = transform;
		xRight = 0;
		xLeft = 0;
	}
	
	void OnEnable()
	{
		// Store the initial transform.
		startRotation = transform.rotation;
		startPosition = transform.position;
		StartCoroutine(DeactivateCountdown());
	}

	IEnumerator DeactivateCountdown()
	{
		yield return new WaitForSeconds(4);
		// When time has elapsed reset the transform to it's initial value, then disable.
		transform.position = startPosition;
		transform.rotation = startRotation;
		enabled = false;
	}
	
	// Update is called once per frame
	void Update () {
		MovimentoAlbero();
	}


	
	float partialRotation = 0;
	int rotationVerse = 1;
	Vector3 startPosition;
	Quaternion startRotation;
	public void MovimentoAlbero()
	{
		// Both checks run in the same frame, so the frame that flips rotationVerse to 2 also
		// rotates back, leaving no net rotation for it.
		if(rotationVerse == 1){
			partialRotation += speedRotation * Time.deltaTime;
			trasf.Rotate (Vector3.forward, speedRotation * Time.deltaTime);
			if(partialRotation > rootAng){
				rotationVerse = 2;
			}
		}
		if(rotationVerse == 2){
			partialRotation -= speedRotation * Time.deltaTime;
			trasf.Rotate (-Vector3.forward, speedRotation * Time.deltaTime);
			if(partialRotation < -rootAng){
				rotationVerse = 1;
			}
		}
		if(VerseMovement == 1)
		{
			Vector2 direz = TransDirection * speed * Time.deltaTime;
			// Translate works in local space here, so the slide direction turns with the sway.
			trasf.Translate (direz);
			xRight = xRight + direz.magnitude;
			// With speed 2 and spazio 1, the slide reverses after about half a second each way.
			if(xRight >= spazio)
			{
				VerseMovement = 2;
				xLeft = 0;
			}
		}
		
		if(VerseMovement == 2)
		{
			Vector2 direz = - TransDirection * speed * Time.deltaTime;
			trasf.Translate (direz);
			xLeft = xLeft + direz.magnitude;
			if(xLeft >= spazio)
			{
				VerseMovement = 1;
				xRight = 0;
			}
		}
		
	}
}
