/*
 * Keeps a first-in, first-out queue of pending hazards. Each entry pairs a pose number with its
 * texture, and each has one spawned sprite object. AddElement appends to both lists and places the
 * new sprite at the waypoint slot for its queue position. RemoveElement drops the front of both
 * lists and moves the remaining sprites forward one slot. Both lists must keep the same length and
 * order, because index 0 of each refers to the same hazard.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;

public class CalamityBuffer
{

	private Sprite[] mySprites;
	private Texture2D[] myTextures;
	/// <summary>
	/// Indexed directly by pose number, so 3 gives Colita.
	/// </summary>
	private string[] CalamityGestures = new string[]{"", "RollCall"/*1*/, "Sine"/*2*/, "Colita"/*3*/, "Cosine"/*4*/, "Sun"/*5*/, "Tee"/*6*/};
	private class myElement
	{
		private int index;
		private Texture2D image;

		public myElement(int n, Texture2D tex)
		{
			index = n;
			image = tex;
		}

		public int Index
		{
			get { return index; }
		}
		public Texture2D Image
		{
			get { return image; }
		}
	}
	private List<myElement> myList = new List<myElement>();
	private List<GameObject> myCalamityList = new List<GameObject>();
	public GameObject BufferWaypointContainer;
	public GameObject CalamityContainer;

	public CalamityBuffer(Texture2D[] textures, Sprite[] sprites, GameObject bufferWaypointContainer, GameObject calamityContainer)
	{
		this.myTextures = textures;
		this.mySprites = sprites;
		this.BufferWaypointContainer = bufferWaypointContainer;
		this.CalamityContainer = calamityContainer;
	}

	// Use this for initialization
	void Start()
	{

	}

	// Update is called once per frame
	void Update()
	{

	}

	public void AddElement(int n)
	{
		// Pose numbers start at 1 and the arrays start at 0, so n = 2 uses myTextures[1]; n must
		// be at least 1.
		myList.Add(new myElement(n, myTextures[n - 1]));
		
		// The slot is the new entry's zero-based position, which equals the old count.
		Vector3 position = BufferWaypointContainer.GetComponent<BufferWaypointsManager>().GetPositionFromIndex(myList.Count - 1);
		GameObject g = (GameObject)GameObject.Instantiate(CalamityContainer, position, Quaternion.identity);
		myCalamityList.Add(g);
		g.GetComponent<SpriteRenderer>().sprite = mySprites[myList[myList.Count - 1].Index - 1];
		g.GetComponent<SpriteRenderer>().sortingOrder = 80;
		
	}

	public int Count()
	{
		return myList.Count;
	}

	public int TakeElementIndex()
	{
		// Reads the front without removing it, and throws on an empty queue.
		return myList[0].Index;
	}

	public Texture2D TakeElementImage()
	{
		return myList[0].Image;
	}


	public void RemoveElement()
	{
		myList.RemoveAt(0);

		GameObject.Destroy(myCalamityList[0]);
		myCalamityList.RemoveAt(0);

		//Recalculate global calamity positions
		for (int i = 0; i < myCalamityList.Count; i++)
		{
			myCalamityList[i].transform.position = BufferWaypointContainer.GetComponent<BufferWaypointsManager>().GetPositionFromIndex(i);
		}
	}

	public string GetPoseNameOfIndex(int n)
	{
		return CalamityGestures[n];
	}

}
