/*
 * Shows the darkening overlay and flashes the sky sprite between FlashColor and white through
 * chained coroutines. The overlay hides when the chain ends. ActivateWrath resets the shared
 * counter and starts the first cycle.
 */
using UnityEngine;
using System.Collections;

public class GodWrathScript : MonoBehaviour {


    public GameObject Sky;
    public GameObject Darkener;

    public int MaxFlashes;
    public float FlashTime;
    public Color FlashColor;

    private int currentFlashes;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}

    public void ActivateWrath() {

        currentFlashes = 0;
        StartCoroutine(flashWait(FlashTime));
        Darkener.SetActive(true);
    }

    private IEnumerator flashWait(float time)
    {
        yield return new WaitForSeconds(time);
        Sky.GetComponent<SpriteRenderer>().color = FlashColor;
        yield return new WaitForSeconds(time);
        Sky.GetComponent<SpriteRenderer>().color = Color.white;
        currentFlashes++;
        // The test comes after the increment and uses <=, so MaxFlashes 2 gives three flashes:
        // counts 1 and 2 restart, count 3 stops.
        if (currentFlashes <= MaxFlashes)
        {
            // Each cycle waits FlashTime twice, so FlashTime 0.5 with three flashes lasts three
            // seconds.
            StartCoroutine(flashWait(FlashTime));
        }
        else {
            Darkener.SetActive(false);
        }
    }
}
