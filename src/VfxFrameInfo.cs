/*
 * Holds one serializable timed effect step within a VfxInfo. Float frame values mark the hit,
 * damage and damage-number moments, and name strings give the prefabs and sounds for the
 * projectile and the damage effect. Every member is a plain field with a public get/set accessor,
 * and nothing here checks or converts values.
 */
using System;
using UnityEngine;

[Serializable]
public class VfxFrameInfo
{
	[SerializeField]
	private float _hitFrame;
	[SerializeField]
	private string _projectilePrefab;
	[SerializeField]
	private string _projectileSound;
	[SerializeField]
	private float _damageFrame;
	[SerializeField]
	private string _damagePrefab;
	[SerializeField]
	private string _damageSound;
	[SerializeField]
	private float _damageNumberFrame;

	public float hitFrame
	{
		get { return _hitFrame; }
		set { _hitFrame = value; }
	}

	public string projectilePrefab
	{
		get { return _projectilePrefab; }
		set { _projectilePrefab = value; }
	}

	public string projectileSound
	{
		get { return _projectileSound; }
		set { _projectileSound = value; }
	}

	public float damageFrame
	{
		get { return _damageFrame; }
		set { _damageFrame = value; }
	}

	public string damagePrefab
	{
		get { return _damagePrefab; }
		set { _damagePrefab = value; }
	}

	public string damageSound
	{
		get { return _damageSound; }
		set { _damageSound = value; }
	}

	public float damageNumberFrame
	{
		get { return _damageNumberFrame; }
		set { _damageNumberFrame = value; }
	}
}
