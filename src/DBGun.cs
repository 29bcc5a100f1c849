/*
 * Serializable row of one gun's settings in GameDB.DBGus: its display, prefab and audio names,
 * handling and fire numbers, ammo, weight and price.
 */
using System;

[Serializable]
public class DBGun
{
    public GunID id;
    public string icon;
    public STR name;
    public string prefab;
    public float force;
    public float stability;
    public float rotateSpeed;
    public float fireTime;
    public int ammo;
    public int weight;
    public int fireRate;
    public string audioShoot;
    public string BGM;
    public int price;
}
