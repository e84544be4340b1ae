/*
 * Holds a mission's kind with time and damage values, each defaulting to zero.
 */
using UnityEngine;

public class Missions{
	public enum name{ Parking, TimeTrial, Damage, Police }
	public name type;
	public float time;
	public float damage;

	public Missions (name _type = 0, float _time = 0, float _damage = 0) {
		type = _type;
		time = _time;
		damage = _damage;
	}
}
