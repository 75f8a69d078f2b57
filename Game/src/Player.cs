/*
 * Drives a networked round loop in which the server queues calamity codes, shows them to every
 * client and then scores the player's gesture. Start finds scene objects by name or tag, caches
 * the sound children of SonoriGestore, fills Pipottini from ContenitorePipottini and builds the
 * CalamityBuffer. On the server it then starts MusicTempo. The server's OnGUI buttons call
 * addToBuffer, which sends RpcAddElement so each client adds the same code to its own buffer copy.
 * Each MusicTempo cycle resets every TimeBar, plays the head code through RpcSendSymbol, waits,
 * compares the head's pose name with GesturesUpdate.GestureName, scores, and removes the head
 * everywhere through RpcRemoveBufferElement.
 */
using UnityEngine;
using UnityEngine.Networking;
using System.Collections;
using System.Collections.Generic;

public class Player : NetworkBehaviour
{
	public GameObject BackGround;
	public GameObject Lightningz;
	public GameObject Raining;
	public GameObject GodWrath;
	public GameObject VolcanoObject;
	public GameObject ContenitorePipottini;
	public GameObject InterfacePlayer;
	public GameObject BufferWaypointContainer;
	public GameObject CalamityContainer;
	public GameObject Timebar;
	
	public GameObject SonoriGestore;
	
	public Transform normalmiao;
	public Transform AngryMiao;
	public Transform ConfirmMiao;
	public Transform[] thunder;
	public Transform Rainz;
	
	/// <summary>
	/// Filled once in Start; RpcStatusPipottino removes entries, so RisanamentoPipottini heals only
	/// those still listed, while PoseCorrect and code 6 walk the container's children directly.
	/// </summary>
	List<Transform> Pipottini = new List<Transform>();

	public int ChoicheType;

	private GesturesUpdate myGestureUpdates;

	/// <summary>
	/// Advanced by Time.deltaTime on every instance; as a SyncVar the server's value is pushed to
	/// clients.
	/// </summary>
	[SyncVar]
	public float Timer;

	[SyncVar]
	public bool ServerTurn = true;

	public static Player instance;

	/// <summary>
	/// Changed only on the server, by +1 in PoseCorrect or -1 in PoseWrong, and synced to clients.
	/// </summary>
	[SyncVar]
	public int point;
	public float ExpSlope;
	public float ExpCoeff;
	public float ExpMin;

	[SyncVar]
	public int NumberSymbol = 1;

	private int SendSymbol;

	public CalamityBuffer BufferCalamita;
	public Texture2D[] Calam;
	public Sprite[] MySprites;
	
	
	// Use this for initialization
	void Start () {
		
		Debug.Log("###### " + Network.connections.Length);
		
		thunder = new Transform[3];
		
		instance = this;
		BackGround = GameObject.Find("BackGround");
		Lightningz = GameObject.Find("fulmine_3");
		Raining = GameObject.Find("RainSystem");
		GodWrath = GameObject.Find("GodWrath");
		VolcanoObject = GameObject.Find ("Volcano");
		ContenitorePipottini = GameObject.Find("ContenitorePrayer");
		
		
		InterfacePlayer = GameObject.Find("sfondosakura_1");	
		
		Timebar = GameObject.FindGameObjectWithTag("Pergamena");
		
		SonoriGestore = GameObject.Find("GestoreSuoni");
		
		// SonoriGestore's children are read by index: 0 normal, 1 angry, 2 confirm, 3 to 5
		// thunder, 6 rain, so that child order must hold.
		normalmiao = SonoriGestore.transform.GetChild(0);
		AngryMiao = SonoriGestore.transform.GetChild(1);
		ConfirmMiao = SonoriGestore.transform.GetChild(2);
		Rainz = SonoriGestore.transform.GetChild(6);
		
		for(int i=0; i<=2; i++)
		{
			thunder[i] = SonoriGestore.transform.GetChild(3+i);
		}
		
		
		normalmiao.gameObject.GetComponent<AudioSource>().Play();
		
		foreach(Transform child in ContenitorePipottini.transform)
		{
			Pipottini.Add(child);
		}
		
		// Calam and MySprites must already be assigned in the inspector, since they are handed to
		// the buffer here.
		BufferCalamita = new CalamityBuffer(Calam, MySprites, GameObject.FindGameObjectWithTag("WaypointManager"), CalamityContainer);

		myGestureUpdates = GameObject.FindGameObjectWithTag ("GestureUpdate").GetComponent<GesturesUpdate> ();
		
		// Only the server runs the loop; clients act only on the RPCs it sends.
		if (isServer)
			StartCoroutine(MusicTempo(currentTimeDelay));
	}

	/// <summary>
	/// One beat in seconds; it is used both as the wait in MusicTempo and, through correctTime, as
	/// the TimeBar drain time, so the bar empties exactly as the pose is judged.
	/// </summary>
	float currentTimeDelay = 3.0f;


	// Update is called once per frame
	void Update ()
	{
		if (BufferCalamita.Count () > 0)
			Debug.Log ("elemento buffer " + BufferCalamita.TakeElementIndex ());

		Timer = Timer + Time.deltaTime;
		if (!isServer)
			return;
	}

	[ClientRpc]
	private void RpcCorrectTime()
	{
		correctTime (currentTimeDelay);
	}

	[ClientRpc]
	private void RpcRemoveBufferElement()
	{
		Debug.Log ("FROM SERVER -> RpcRemoveBufferElement()");
		BufferCalamita.RemoveElement ();
	}

	/// <summary>
	/// With 3.0 the bar's rate becomes 1/3 per second and its value goes back to 1, so it drains to
	/// 0 in 3 seconds.
	/// </summary>
	private float correctTime(float time)
	{
		Timebar.GetComponent<TimeBar>().SetTimeValue(time);
		Timebar.GetComponent<TimeBar>().ResetTimer();
		return time;
	}

	IEnumerator MusicTempo(float time)
	{
		RpcCorrectTime ();
		
		Debug.Log("MusicTempo");

		bool msgSent = false;

		// With an empty buffer this cycle just waits and skips scoring.
		if (BufferCalamita.Count () > 0) 
		{
			RpcSendSymbol(BufferCalamita.TakeElementIndex());
			msgSent = true;

			Debug.Log("Buffer prima: " + BufferCalamita.TakeElementIndex());
		}

		yield return new WaitForSeconds(currentTimeDelay);

		// msgSent limits judging to a symbol that was shown before the wait; a code added to an
		// empty buffer during the wait is first shown next cycle.
		if (msgSent && BufferCalamita.Count () > 0) 
		{
			Debug.Log("Buffer dopo: " + BufferCalamita.TakeElementIndex());
			Debug.Log("Buffer: stringa " + BufferCalamita.GetPoseNameOfIndex(BufferCalamita.TakeElementIndex()));

			// object.Equals also copes with a null on either side; the gesture is read at the end
			// of the wait, not when the symbol appeared.
			if(object.Equals(BufferCalamita.GetPoseNameOfIndex(BufferCalamita.TakeElementIndex()), myGestureUpdates.GestureName))
				PoseCorrect(); 
			else 
				PoseWrong();

			RpcRemoveBufferElement();
		}

		// Each cycle starts a fresh coroutine just before ending, so only one loop runs at a time.
		StartCoroutine(MusicTempo(currentTimeDelay));
	}

	/// <summary>
	/// Codes 1 to 6 trigger one effect each on every client; any other value does nothing.
	/// </summary>
	[ClientRpc]
	private void RpcSendSymbol(int sim)
	{
		Debug.Log (sim);
		switch(sim)
		{
		case (1): {
			// The integer Range excludes 3, giving 0 to 2, which matches the three thunder
			// entries.
			int Randomthunder = Random.Range(0, 3);
			thunder[Randomthunder].gameObject.GetComponent<AudioSource>().Play();
			
			Debug.Log ("LIGHT!");
			Lightningz.GetComponent<SpriteRenderer>().enabled = true;	
			Lightningz.GetComponent<FlashLightning>().enabled = true;
			
			Lightningz.GetComponent<FlashLightning>().Flasha();
			break;
		}
		case (2): {
			// Enabled movement components sway for 4 seconds, then restore their transform and
			// disable themselves, so the same trees can be triggered again.
			BackGround.transform.GetChild(4).gameObject.GetComponent<movement>().enabled = true;
			BackGround.transform.GetChild(5).gameObject.GetComponent<movement>().enabled = true;
			break;
		}
		case (3): {
			BackGround.transform.GetChild(1).gameObject.GetComponent<movement>().enabled = true;
			BackGround.transform.GetChild(2).gameObject.GetComponent<movement>().enabled = true;
			BackGround.transform.GetChild(3).gameObject.GetComponent<movement>().enabled = true;
			BackGround.transform.GetChild(7).gameObject.GetComponent<movement>().enabled = true;
			BackGround.transform.GetChild(8).gameObject.GetComponent<movement>().enabled = true;
			BackGround.transform.GetChild(9).gameObject.GetComponent<movement>().enabled = true;
			BackGround.transform.GetChild(10).gameObject.GetComponent<movement>().enabled = true;
			BackGround.transform.GetChild(11).gameObject.GetComponent<movement>().enabled = true;
			BackGround.transform.GetChild(12).gameObject.GetComponent<movement>().enabled = true;
			BackGround.transform.GetChild(13).gameObject.GetComponent<movement>().enabled = true;
			break;
		}
		case (4): {
			Rainz.gameObject.GetComponent<AudioSource>().Play();
			Raining.GetComponent<ParticleSystem>().Play();
			// The rain sound is stopped after 13 seconds.
			StartCoroutine(BloccaPioggia());
			break;
		}	
			
		case (5): {
			VolcanoObject.GetComponent<SpriteRenderer>().enabled = true;
			VolcanoObject.GetComponent<Animator>().SetBool ("BooleanoVolcano", true);
			StartCoroutine(BloccaVulcano());
			break;
		}
			
		case (6): {
			foreach(Transform child in ContenitorePipottini.transform)
			{
				// Infezione sets status 4; RisanamentoPipottini returns listed rabbits to status 1
				// after 5 seconds.
				child.gameObject.GetComponent<RabbitStatus>().Infezione();
			}
			StartCoroutine(RisanamentoPipottini());
			break;
		}	
		}
	}
	
	private IEnumerator BloccaVulcano()
	{
		yield return new WaitForSeconds(6);
		VolcanoObject.GetComponent<SpriteRenderer>().enabled = false;
		VolcanoObject.GetComponent<Animator>().SetBool ("BooleanoVolcano", false);
	}
	
	private IEnumerator RisanamentoPipottini()
	{
		yield return new WaitForSeconds(5);
		foreach(Transform child in Pipottini)
		{
			child.gameObject.GetComponent<RabbitStatus>().Risanamento();
		}
	}
	
	private IEnumerator BloccaPioggia()
	{
		yield return new WaitForSeconds(13);
		Rainz.gameObject.GetComponent<AudioSource>().Stop();
	}

	[ClientRpc]
	private void RpcSendWrath()
	{	
		GodWrath.GetComponent<GodWrathScript>().ActivateWrath();	
	}
	
	/// <summary>
	/// Called only from the server's MusicTempo, so the sound and Felici state apply to the server
	/// instance; only point reaches clients, via its SyncVar.
	/// </summary>
	private void PoseCorrect()
	{
		ConfirmMiao.gameObject.GetComponent<AudioSource>().Play();

		foreach(Transform child in ContenitorePipottini.transform)
		{
			child.gameObject.GetComponent<RabbitStatus>().Felici();
		}
		StartCoroutine(RisanamentoPipottini());
		point = point + 1;
		ServerTurn = true;
		Debug.Log ("CORRECT");
	}

	private void PoseWrong()
	{
		
		AngryMiao.gameObject.GetComponent<AudioSource>().Play();

		// The index is drawn from the server's list: with 4 entries Range gives 0 to 3; with 0 it
		// returns 0 and the RPC's guard skips it.
		RpcStatusPipottino (Random.Range (0, Pipottini.Count));
		point = point - 1;
		ServerTurn = true;
		Debug.Log ("FAIL");
		RpcSendWrath ();
	}

	[ClientRpc]
	private void RpcStatusPipottino(int i)
	{
		if (Pipottini.Count == 0)
			return;

		Transform moriSB = Pipottini [i];
		
		foreach (Transform child in Pipottini) 
		{
			child.gameObject.GetComponent<RabbitStatus>().Spaventato();
		}
		
		moriSB.gameObject.GetComponent<RabbitStatus>().morte();
		// Removing the dead entry keeps it from being picked again or healed by
		// RisanamentoPipottini.
		Pipottini.Remove(moriSB);
		StartCoroutine(RisanamentoPipottini());
	}

	private void addToBuffer(int n){
		// The limit of 6 is checked against the server's buffer before any client is told to add.
		if (BufferCalamita.Count () < 6) {
			RpcAddElement(n);
		}
	}


	[ClientRpc]
	private void RpcAddElement(int n)
	{
		BufferCalamita.AddElement (n);
		Debug.Log ("Add");
	}
	
	/// <summary>
	/// Button k draws Calam[k-1] and queues code k, so Calam needs at least six textures; buttons
	/// are 70 wide but 50 apart, so neighbours overlap by 20 pixels.
	/// </summary>
	void OnGUI()
	{
		if (isServer) 
		{
			GUI.backgroundColor = Color.clear;
			if (GUI.Button(new Rect(220, 20, 70, 70), Calam[0]))
			{
				addToBuffer(1);
			}
			
			if (GUI.Button(new Rect(270, 20, 70, 70), Calam[1]))
			{
				addToBuffer(2);
			}
			
			if (GUI.Button(new Rect(320, 20, 70, 70), Calam[2]))
			{
				addToBuffer(3);
			}
			
			if (GUI.Button(new Rect(370, 20, 70, 70), Calam[3]))
			{
				addToBuffer(4);
			}
			
			if (GUI.Button(new Rect(420, 20, 70, 70), Calam[4]))
			{
				addToBuffer(5);
			}
			
			if(GUI.Button(new Rect(470, 20, 70, 70), Calam[5]))
			{
				addToBuffer(6);
			}
		}
	}
}
