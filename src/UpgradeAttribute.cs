using UnityEngine;

/// <summary>
/// Per-ship limits set in the inspector; 10 upgrades of 5 reach 50.
/// </summary>
public class UpgradeAttribute : MonoBehaviour {
	public float defaultSpecial;
	//numer, upgrade to reach max attribute => 50/5 = 10 times! each upgrade define how much attribute upgrade after finish level
	public float maxUpgradeDefense = 10; 
	public float maxUpgradeAttack = 10;

	/// <summary>
	/// No step field exists for special; only defaultSpecial.
	/// </summary>
	public float maxUpgradeSpecial = 10;
	//how much each time upgrade build 50 attack and defensive.
	public float defaultUpgradeDefense = 5;
	public float defaultUpgradeAttack = 5;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	}
}
