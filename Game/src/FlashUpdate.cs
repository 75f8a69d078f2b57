/*
 * Fades a sprite's alpha each physics step, then resets it to opaque and deactivates the object
 * for reuse.
 */
using UnityEngine;

public class FlashUpdate : MonoBehaviour {

    public float AlfaDec;
    SpriteRenderer myRenderer;

    // Use this for initialization
    void Start () {
        myRenderer = gameObject.GetComponent<SpriteRenderer>();
    }
	
	// Update is called once per frame
	void FixedUpdate () {

        Color targetColor = myRenderer.color;
        myRenderer.color = new Color(targetColor.r, targetColor.g, targetColor.b, targetColor.a - AlfaDec * Time.deltaTime);

        // Tests the colour from before this step's decrease, so deactivation comes one step after
        // alpha goes below zero.
        if (targetColor.a <= 0)
        {
            myRenderer.color = new Color(targetColor.r, targetColor.g, targetColor.b, 1);
            gameObject.SetActive(false);
        }
	}
}
