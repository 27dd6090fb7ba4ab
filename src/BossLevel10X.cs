using UnityEngine;

/// <summary>
/// The second boss built on Gunshoot guns ("GunBossLevel10X"): the same fight as BossLevel10 with
/// its own guns.
/// </summary>
public class BossLevel10X : BossLevel10 {
}
