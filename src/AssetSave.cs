/*
 * Persists the last chosen body and rider ids and the per-id bool arrays for bodies and riders.
 * Save serializes the whole object through the ISerializable path and stores the bytes under one
 * preferences key. Load reads those bytes, copies the fields into this instance and returns it so
 * calls can be chained. The key names written in GetObjectData must match the ones read in the
 * deserialization constructor.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
public class AssetSave : ISerializable {
    public byte lastBody;
    public byte lastRider;

    public bool[] bodies;
    public bool[] riders;

    public AssetSave() {
    }

    public AssetSave(SerializationInfo info, StreamingContext context) {
        info.MyGetByte (ref lastBody, "lastBody");
        info.MyGetByte (ref lastRider, "lastRider");

        info.MyGetObject<bool[]> (ref bodies, "bodies");
        info.MyGetObject<bool[]> (ref riders, "riders");
    }

    public void Save() {
        byte[] data = StSerializer.SerializeObj (this);
        StPlayerPrefs.Set ("AssetSave", data);
    }

    public AssetSave Load() {
        byte[] data = StPlayerPrefs.Get ("AssetSave");
        AssetSave _AssetSave = (AssetSave)StSerializer.DeserializeObj (data);

        // If nothing is stored, the current field values stay as they are.
        if (data != null) {
            lastBody = _AssetSave.lastBody;
            lastRider = _AssetSave.lastRider;

            bodies = _AssetSave.bodies;
            riders = _AssetSave.riders;
        }

        return this;
    }

    public void GetObjectData(SerializationInfo info, StreamingContext context) {
        info.AddValue ("lastBody", lastBody);
        info.AddValue ("lastRider", lastRider);

        info.AddValue ("bodies", bodies);
        info.AddValue ("riders", riders);
    }
}
