/*
 * Pairs two team IDs for one playoff tie, with both scores starting at -1.
 */
using UnityEngine;

public class PlayoffMatch {

	public int[] natIDs;
	public int[] result;

	public PlayoffMatch(int tID1, int tID2){
		result = new int[2];
		natIDs = new int[2];
		natIDs[0] = tID1;
		natIDs[1] = tID2;
		
		result[0] = result[1] = -1;
	}
}
