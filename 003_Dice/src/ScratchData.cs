/*
 * Stores a pair of 2D positions, given together to its constructor.
 */
using UnityEngine;

public class ScratchData {
	public Vector2 fromPos;
	public Vector2 toPos;

	public ScratchData(Vector2 fromPos, Vector2 toPos)
	{
		this.fromPos = fromPos;
		this.toPos = toPos;
	}
}
