/// <summary>
/// Extends the base asset type with an integer price and a byte tier.
/// </summary>
public class AssetBaseM : AssetMainM {
    public int price;
    public byte tier;
}
