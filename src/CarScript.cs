/*
 * Animates a player's car for two timed effects, a short shake with sparks and a longer crash spin
 * with smoke, each driven by a float timer that something else sets to 1 to start it. Update
 * advances each timer by frame time and snaps the car back to its starting height and a 180-degree
 * yaw when the timer runs out. A collision with another object whose name starts with "car" posts
 * both player ids and a direction code to Globals and may flip this player's dodge sign in
 * GameLogic.
 */
using System;
using UnityEngine;

[Serializable]
public class CarScript : MonoBehaviour
{
	public int playerid;

	/// <summary>
	/// Crash timer: 0 is idle, 1 starts the effect, and the car rises from 1 to 1.5 and falls from
	/// 1.5 to 2.5.
	/// </summary>
	public float iscrashing;

	/// <summary>
	/// Shake timer: 0 is idle, 1 starts the effect, and it runs until 1.5, about half a second.
	/// </summary>
	public float isshaking;

	/// <summary>
	/// Resting local height; both effects bob or lift from it and restore it when they end.
	/// </summary>
	public float oldpos;

	public Quaternion oldrot;

	public Quaternion oldrot2;

	public int crashdir;

	public GameObject smoke;

	public GameObject sparks;

	public float shakeamount = 0.1f;

	public float waitonreentry;

	public void Start()
	{
		// Taken once at start, so both resets return the car to this height.
		oldpos = this.transform.localPosition.y;
	}

	public void Update()
	{
		if (this.waitonreentry > 0)
		{
			this.waitonreentry -= Time.deltaTime;
		}
		// Exactly 1 only holds on the first active frame, because every later frame adds
		// deltaTime.
		if (this.isshaking == 1)
		{
			this.oldrot2 = this.transform.localRotation;
			this.sparks.particleSystem.Play();
		}
		if (this.isshaking >= 1)
		{
			Vector3 position = this.transform.localPosition;
			// Oscillates at 60 radians per second around the rest height, with amplitude
			// shakeamount (0.1 by default).
			position.y = this.oldpos + Mathf.Sin(Time.time * 60) * this.shakeamount;
			this.transform.localPosition = position;
			if (this.crashdir == 1)
			{
				this.transform.Rotate(Mathf.Sin(Time.time * 60), 0, 0);
			}
			this.isshaking = this.isshaking + Time.deltaTime;
		}
		if (this.isshaking >= 1.5f)
		{
			this.isshaking = 0;
			Vector3 position = this.transform.localPosition;
			position.y = this.oldpos;
			this.transform.localPosition = position;
			// Euler components are written one at a time, which ends in (0, 180, 0).
			Vector3 angles = this.transform.localEulerAngles;
			angles.x = 0;
			this.transform.localEulerAngles = angles;
			angles = this.transform.localEulerAngles;
			angles.y = 180;
			this.transform.localEulerAngles = angles;
			angles = this.transform.localEulerAngles;
			angles.z = 0;
			this.transform.localEulerAngles = angles;
			this.sparks.particleSystem.Stop();
		}
		if (this.iscrashing == 1)
		{
			this.oldrot = this.transform.localRotation;
			this.smoke.particleSystem.Play();
		}
		// Over this half second the car spins 720 degrees per second, one full turn, and rises 2
		// units per second, about 1 unit in total.
		if (this.iscrashing >= 1 && this.iscrashing <= 1.5f)
		{
			if (this.crashdir == 1)
			{
				this.transform.Rotate(0, 0, -(Time.deltaTime * 720));
			}
			else
			{
				this.transform.Rotate(-(Time.deltaTime * 720), 0, 0);
			}
			Vector3 position = this.transform.localPosition;
			position.y += Time.deltaTime * 2;
			this.transform.localPosition = position;
			this.iscrashing = this.iscrashing + Time.deltaTime;
		}
		if (this.iscrashing > 1.5f)
		{
			this.iscrashing = this.iscrashing + Time.deltaTime;
			Vector3 position = this.transform.localPosition;
			position.y -= Time.deltaTime * 1;
			this.transform.localPosition = position;
			if (this.crashdir == 1)
			{
				this.transform.Rotate(0, 0, -(Time.deltaTime * 360));
			}
			else
			{
				this.transform.Rotate(-(Time.deltaTime * 360), 0, 0);
			}
			// Each frame of the falling phase adds 2 to GameLogic.h while GameLogic.i matches this
			// car's player id.
			if (((GameLogic)GameObject.Find("GameLogic").GetComponent(typeof(GameLogic))).i == playerid)
			{
				((GameLogic)GameObject.Find("GameLogic").GetComponent(typeof(GameLogic))).h = ((GameLogic)GameObject.Find("GameLogic").GetComponent(typeof(GameLogic))).h + 2;
			}
		}
		// Roughly a second of falling at 1 unit per second; the height is then set back to oldpos.
		if (this.iscrashing >= 2.5f)
		{
			Vector3 position = this.transform.localPosition;
			position.y = this.oldpos;
			this.transform.localPosition = position;
			Vector3 angles = this.transform.localEulerAngles;
			angles.x = 0;
			this.transform.localEulerAngles = angles;
			angles = this.transform.localEulerAngles;
			angles.y = 180;
			this.transform.localEulerAngles = angles;
			angles = this.transform.localEulerAngles;
			angles.z = 0;
			this.transform.localEulerAngles = angles;
			this.iscrashing = 0;
		}
	}

	public void OnCollisionEnter(Collision collision)
	{
		ContactPoint contactPoint = collision.contacts[0];
		if (contactPoint.otherCollider.gameObject.name.StartsWith("car"))
		{
			Globals.collisionmsgA = playerid;
			Globals.collisionmsgB = ((CarScript)contactPoint.otherCollider.gameObject.GetComponent(typeof(CarScript))).playerid;
			// CeilToInt is nonzero when normal.x is above 0 or exactly -1. A normal.x of 0.3 gives
			// 1 and DIR 1, while -0.3 gives 0 and DIR 2.
			if (Mathf.CeilToInt(contactPoint.normal.x) != 0)
			{
				Globals.collisionmsgDIR = 1;
			}
			else
			{
				Globals.collisionmsgDIR = 2;
			}
			// The dodge sign for this player is flipped under the same normal test that chose DIR
			// 1.
			if (Mathf.CeilToInt(contactPoint.normal.x) != 0)
			{
				((GameLogic)GameObject.Find("GameLogic").GetComponent(typeof(GameLogic))).dodge[playerid] = ((GameLogic)GameObject.Find("GameLogic").GetComponent(typeof(GameLogic))).dodge[playerid] * -1;
			}
		}
	}
}
