/*
 * Holds a particle system reference; its constructor and Start do nothing.
 */
using UnityEngine;
using UnityEngine.UI;

public class burnSmoke : MonoBehaviour {

	public ParticleSystem abc;
	public burnSmoke()
	{
	}

	void Start () {
	}
}
