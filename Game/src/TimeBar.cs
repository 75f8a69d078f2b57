/*
 * Shrinks a bar from 1 to 0 at timeValue per second and slides its head and tail ends inward to
 * follow. Each end moves xSize times (1 - value) / 2, so with SetTimeValue(3), after 1.5 s the
 * value is 0.5 and each end has moved 1.11 units. timeValue is 0 until SetTimeValue is called, so
 * the bar stays full.
 */
using UnityEngine;

public class TimeBar : MonoBehaviour {


	// Use this for initialization
	void Start () {
		currentValue = 1.0f;
		myCollider = GetComponent<Collider2D> ();
		headStartX = HeadBar.transform.position.x;
		tailStartX = TailBar.transform.position.x;
		timeValue = 0.0f;
	}
	
	// Update is called once per frame
	void Update () {
		CurrentValue -= timeValue * Time.deltaTime;
		WholeBar.transform.localScale = new Vector3 (currentValue, 1.0f, 1.0f);
		HeadBar.transform.position = new Vector3(headStartX + xSize * (1.0f - currentValue) / 2.0f, HeadBar.transform.position.y, 0.0f);
		TailBar.transform.position = new Vector3(tailStartX - xSize * (1.0f - currentValue) / 2.0f, TailBar.transform.position.y, 0.0f);
	}

	public GameObject WholeBar;
	public GameObject HeadBar;
	public GameObject TailBar;

	private float currentValue;
	private Collider2D myCollider;
	private float headStartX;
	private float tailStartX;
	private float timeValue;

	private float xSize = 4.44f;

	public float CurrentValue{
		get { return currentValue; }
		// The setter clamps to 0..1, so the bar stops at empty; ResetTimer writes the field
		// directly.
		set{ currentValue = Mathf.Clamp(value, 0.0f, 1.0f); }
		
	}

	public void SetTimeValue(float val){
		timeValue = 1.0f / val;
	}

	public void ResetTimer () {
		Debug.Log ("RESET TIME");
		currentValue = 1.0f;
	}
}
