/*
 * A ScriptableObject asset with one hand's stats and prefabs, read by Weapon and ShootingManager.
 * Range is compared with ray distance in world units; cooldowntime and reloadTime are seconds.
 */
using UnityEngine;
using UnityEngine.UI;

[CreateAssetMenu(fileName = "weaponHand", menuName = "ScriptableObjects/weaponHand", order = 1)]
public class WeaponHand : ScriptableObject
{
    public Weapons HandType;
    public int Damage = 10;
    public float Range = 10;

    public float reloadTime = 1f;
    public float cooldowntime = 1f;
    public int MaxAmmoPerCartridge = 1;
    public int AmmoStartWith = 10;
    public int AmmoInCrate = 3;

    public GameObject Bullet;
    public GameObject VFXOnHit;
    public GameObject FloorDecal;

    public Sprite Icon;
    
}
