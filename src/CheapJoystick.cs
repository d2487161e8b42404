/*
 * Turns a rendered object into an on-screen button. A mouse button or the first touch counts as a
 * press when its camera ray starts inside the renderer's x/y bounds. tapCount latches at 1 and
 * clears only while forceOff is 1.
 */
using System;
using UnityEngine;

[Serializable]
public class CheapJoystick : MonoBehaviour
{
	public int tapCount;

	public int forceOff;

	public void Start()
	{
	}

	public void Update()
	{
		Vector3 mousePosition = Input.mousePosition;
		bool pressed = Input.GetButton("Fire1");
		if (Input.touchCount > 0)
		{
			pressed = true;
			// A touch replaces the mouse position and counts as pressed even if Fire1 is not held.
			mousePosition = Input.GetTouch(0).position;
		}
		Ray ray = GameObject.Find("cam").camera.ScreenPointToRay(mousePosition);
		int inside = 0;
		// Only x and y of the ray origin are tested, so depth is ignored.
		if (ray.origin.x > renderer.bounds.min.x)
		{
			if (ray.origin.x < renderer.bounds.max.x)
			{
				if (ray.origin.y > renderer.bounds.min.y)
				{
					if (ray.origin.y < renderer.bounds.max.y)
					{
						inside = 1;
					}
				}
			}
		}
		if (pressed && inside == 1)
		{
			tapCount = 1;
		}
		else if (forceOff == 1)
		{
			tapCount = 0;
		}
	}
}
