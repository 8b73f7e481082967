/*
 * Traffic car asset type with an integer spawn rate.
 */
using UnityEngine;

public class AssetTrafficCar : AssetMainM {
    public int spawnRate;
}
