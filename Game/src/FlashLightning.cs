/*
 * Shows a flash object and holds the Animator's LightningAnimator flag up; six seconds after
 * Flasha it clears that flag and hides this sprite. The static instance lets other scripts call
 * Flasha or ActivateLight.
 */
using UnityEngine;
using System.Collections;

public class FlashLightning : MonoBehaviour {

    public float AlfaDec;
    SpriteRenderer myRenderer;
    public GameObject flash;

    //Singleton
    public static FlashLightning instance;

    // Use this for initialization
    void Start () {
        // Holds whichever copy ran Start last; callers before any Start see null.
        instance = this;

        myRenderer = gameObject.GetComponent<SpriteRenderer>();
    }

    public void Flasha() {

        //Play lightning animation
        flash.SetActive(true);
        StartCoroutine(ExecAnimation());
    }

	// Update is called once per frame
	void FixedUpdate () {
        // Set every physics step, up while this sprite shows and down once ExecAnimation hides it.
        gameObject.GetComponent<Animator>().SetBool("LightningAnimator", myRenderer.enabled);
	}

    private IEnumerator ExecAnimation()
    {
        // Scaled game time.
        yield return new WaitForSeconds(6);

        gameObject.GetComponent<Animator>().SetBool("LightningAnimator", false);

        gameObject.GetComponent<SpriteRenderer>().enabled = false;
    }

    public void ActivateLight(){
        flash.gameObject.SetActive(true);
    }

}
