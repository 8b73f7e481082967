/*
 * Serializable pair of body and rider ids, built from an AssetSave's last choices or from
 * serialized data. The keys written by GetObjectData are the ones the deserialization constructor
 * reads back.
 */
using System;
using System.Runtime.Serialization;

[Serializable]
public class BuilderData : ISerializable {
    public byte body;
    public byte rider;

    public BuilderData() {
    }

    public BuilderData(AssetSave assetCarSave) {
        body = assetCarSave.lastBody;
        rider = assetCarSave.lastRider;
    }

    public BuilderData(SerializationInfo info, StreamingContext context) {
        info.MyGetByte (ref body, "body");
        info.MyGetByte (ref rider, "rider");
    }

    public void GetObjectData(SerializationInfo info, StreamingContext context) {
        info.AddValue ("body", body);
        info.AddValue ("rider", rider);
    }
}
