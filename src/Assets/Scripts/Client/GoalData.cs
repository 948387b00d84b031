/*
 * Record of one goal: the minute, the scoring team, and the scorer and assist player IDs.
 */
using UnityEngine;

public class GoalData {
	
	public byte min;
	public byte teamScored;
	public int scorerID; 
	public int assistID;
	
	public GoalData(byte min, byte teamScored, int scorerID, int assistID) {
		this.min = min;
		this.teamScored = teamScored;
		this.scorerID = scorerID;
		this.assistID = assistID;
		
	}
}
