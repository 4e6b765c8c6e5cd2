using UnityEngine;

/// <summary>
/// The player's health, full at 100; zombies take it down and the health bar shows it.
/// </summary>
public class EnergyManager : MonoBehaviour {
	private static EnergyManager instance;
	public float health=100.0f;

	public static EnergyManager Instance
	{
		get {return instance;}
	}
	void Awake()
	{
		instance = this;
	}
}
