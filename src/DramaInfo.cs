/*
 * Holds an interactive drama's info text, current node code and node track.
 */
using UnityEngine;

public class DramaInfo
{
	public string info;
	public string currentNode;
	public System.Collections.Generic.List<string> nodeTrack;
}
