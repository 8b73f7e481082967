/*
 * Rider asset that carries the material BuilderRider puts on the rider mesh and the sprite
 * RidersPanel shows on its button.
 */
using UnityEngine;

public class AssetRider : AssetBaseM {
    public Material mat;
    public Sprite buttonSprite;
}
