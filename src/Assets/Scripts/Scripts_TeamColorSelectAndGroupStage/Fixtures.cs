/*
 * Holds an array of team ids passed to its constructor.
 */
using UnityEngine;

public class Fixtures  
{
	public int[] tIDs;

	public Fixtures (int[] tIDs)
		{
		this.tIDs = tIDs;
		}
}
