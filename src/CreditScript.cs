/*
 * Runs a credits screen. It fades the "fade" overlay out, waits, then fades it back in before
 * loading level 4, while drifting this object forward.
 */
using System;
using UnityEngine;

[Serializable]
public class CreditScript : MonoBehaviour
{
	public float wait;

	public float inc;
	public CreditScript()
	{
		// Seconds to hold after the fade-out before the fade-in starts.
		this.wait = 3;
	}

	public void Start()
	{
	}

	public void Update()
	{
		if (this.inc == 0 && GameObject.Find("fade").guiTexture.color.a > 0)
		{
			Color color = GameObject.Find("fade").guiTexture.color;
			// Fades out at 2 alpha per second, about half a second from fully opaque.
			color.a -= Time.deltaTime * 2;
			GameObject.Find("fade").guiTexture.color = color;
		}
		if (GameObject.Find("fade").guiTexture.color.a <= 0)
		{
			this.inc = this.inc + Time.deltaTime;
		}
		if (this.inc >= this.wait && GameObject.Find("fade").guiTexture.color.a < 1)
		{
			Color color = GameObject.Find("fade").guiTexture.color;
			// Fades in at 0.5 alpha per second, about two seconds from clear to opaque.
			color.a += Time.deltaTime * 0.5f;
			GameObject.Find("fade").guiTexture.color = color;
		}
		if (this.inc >= this.wait && GameObject.Find("fade").guiTexture.color.a >= 1)
		{
			Application.LoadLevel(4);
		}
		// Moves forward 0.25 units per second along its own z axis on every frame.
		this.transform.Translate(0, 0, Time.deltaTime * 0.25f);
	}
}
