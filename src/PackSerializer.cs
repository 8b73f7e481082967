/*
 * Converts BasePack messages to and from bytes. Every packet starts with a four-byte header of
 * typeID, packID, subID and senderOrder, followed by a payload that StSerializer produces for the
 * concrete pack type. Deserialize reads the header back by position, strips it, and rebuilds the
 * matching subclass from the remaining bytes.
 */
using System.Collections.Generic;
using System.Linq;

public static class PackSerializer
{
    //직렬화
    public static byte[] Serialize(BasePack basePack)
    {
        List<byte> data = new List<byte>();

        // The header order is fixed: Deserialize reads positions 0 to 3 in this order, so both
        // methods must change together. For example, packID 7, subID 1 and senderOrder 2 are
        // written as the type byte followed by 7, 1, 2.
        data.Add((byte)basePack.typeID);
        data.Add(basePack.packID);
        data.Add(basePack.subID);
        data.Add(basePack.senderOrder);

        // A Function pack carries no payload, and a typeID matching no branch also writes only the
        // header.
        if (basePack.typeID == TypeID.Function) { }
        else if (basePack.typeID == TypeID.BytePack)
            data.AddRange(StSerializer.Serialize(((BytePack)basePack).data));
        else if (basePack.typeID == TypeID.SBytePack)
            data.AddRange(StSerializer.Serialize(((SBytePack)basePack).data));
        else if (basePack.typeID == TypeID.BoolPack)
            data.AddRange(StSerializer.Serialize(((BoolPack)basePack).data));
        else if (basePack.typeID == TypeID.IntPack)
            data.AddRange(StSerializer.Serialize(((IntPack)basePack).data));
        else if (basePack.typeID == TypeID.FloatPack)
            data.AddRange(StSerializer.Serialize(((FloatPack)basePack).data));
        else if (basePack.typeID == TypeID.StringPack)
            data.AddRange(StSerializer.Serialize(((StringPack)basePack).data));

        return data.ToArray();
    }

    /// <summary>
    /// Input needs at least four bytes, because dataPack[3] throws IndexOutOfRangeException on
    /// shorter input. The result is typed object, so callers must test its concrete type.
    /// </summary>
    public static object Deserialize(byte[] dataPack)
    {
        BasePack pack = new BasePack();

        //보낸 패킷에서, 타입과 ID만 분류/전달해줌
        TypeID type = (TypeID)(dataPack[0]);
        byte _packId = dataPack[1];
        byte _subId = dataPack[2];
        byte _order = dataPack[3];
        

        // This copies the array and drops the header, leaving only the payload; an exactly
        // four-byte packet leaves the list empty.
        List<byte> newData = dataPack.ToList();
        newData.RemoveRange(0, 4);
        

        if (type == TypeID.Function)
            return new FunctionPack() { packID = _packId, subID = _subId , senderOrder = _order };

        // The byte payload is stored as-is, without any StSerializer conversion.
        if (type == TypeID.BytePack)
            return new BytePack() { packID = _packId, subID = _subId, data = newData, senderOrder = _order };

        if (type == TypeID.SBytePack)
            return new SBytePack() { packID = _packId, subID = _subId, data = StSerializer.ToSBytes(newData.ToArray()), senderOrder = _order };

        if (type == TypeID.BoolPack)
            return new BoolPack() { packID = dataPack[1], subID = dataPack[2], data = StSerializer.ToBools(newData.ToArray()), senderOrder = _order };

        if (type == TypeID.IntPack)
            return new IntPack() { packID = _packId, subID = _subId, data = StSerializer.ToInts(newData.ToArray()), senderOrder = _order };

        if (type == TypeID.FloatPack)
            return new FloatPack() { packID = _packId, subID = _subId, data = StSerializer.ToFloats(newData.ToArray()), senderOrder = _order };

        if (type == TypeID.StringPack)
            return new StringPack() { packID = _packId, subID = _subId, data = StSerializer.ToString(newData.ToArray()), senderOrder = _order };


        // An unrecognized type byte yields a plain BasePack whose typeID reports Function.
        pack.packID = _packId;
        pack.subID = _subId;
        pack.senderOrder = _order;
        return pack;
    }
}
