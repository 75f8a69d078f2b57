/*
 * Keeps a god reference and round-scoring counters. No method has a body, so the counters are
 * never set, read or changed.
 */
using UnityEngine;

public class GameManager : MonoBehaviour {

    public GameObject MyGod;


    int points; // total points for the game
    int currentChain; // current chain of correct poses in one round
    int currentRound; // current round
    int numberOfPoses; // total number of poses left to do for the round
    int timePerPoseThisRound; // time per pose (decreases with the rounds)

	// Use this for initialization
	void Start () {

	}
	
	// Update is called once per frame
	void Update () {
	}

    private void poseCorrect()
    {

    }

    private void poseWrong()
    { 
    
    }
}
