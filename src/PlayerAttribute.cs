using UnityEngine;

/// <summary>
/// A plane's health, and whether its preview may shoot in the main menu.
/// </summary>
public class PlayerAttribute : MonoBehaviour {
	public bool allowToShoot;
	public float health;
	public float maxHealth;
}
