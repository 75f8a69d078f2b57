/*
 * Gathers its transforms once at start and hands back waypoint positions by zero-based index.
 */
using UnityEngine;

public class BufferWaypointsManager : MonoBehaviour {

    Transform[] myWaypoints;

	// Use this for initialization
	void Start () {
        myWaypoints = GetComponentsInChildren<Transform>();
	}
	
	// Update is called once per frame
	void Update () {
	
	}

    /// <summary>
    /// Valid n runs from zero to descendant count minus one; GetComponentsInChildren includes
    /// grandchildren too, in hierarchy order.
    /// </summary>
    public Vector3 GetPositionFromIndex(int n)
    {
        // We start from 1 so we skip this obj.
        return myWaypoints[n + 1].position;
    }
}
