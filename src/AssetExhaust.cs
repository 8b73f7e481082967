/*
 * Exhaust asset type that adds no fields beyond the inherited price and tier.
 */
using UnityEngine;

public class AssetExhaust : AssetBaseM {
}
