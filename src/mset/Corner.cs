/*
 * Names the four corners of a rectangle, from top-left to bottom-right.
 */
using UnityEngine;


namespace mset
{
	public enum Corner
	{
		TopLeft,
		TopRight,
		BottomLeft,
		BottomRight
	}
}
