/*
 * Describes a part: the stat it raises, by how much, its text and slot.
 */
using UnityEngine;

public class MonsterPart : MonoBehaviour 
{
	public enum Stats {Stealth, Scariness, Cuteness};
	public enum Locations {Hat, Eyes, Mouth, Arms, Feet, Coat};
	public Stats stat;
	public int strength;
	public string desc;
	public Locations location;
}
