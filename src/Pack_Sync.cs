/*
 * Packet types for PackSerializer. BasePack holds the three one-byte header fields, and each
 * subclass adds one payload field and overrides typeID. PackSerializer writes typeID as the first
 * byte and branches on it to choose the payload conversion.
 */
using System.Collections.Generic;

//베이스 클래스
public class BasePack
{
    //타입을 특정 짓지 못함
    public byte packID;
    public byte subID;
    /// <summary>
    /// This is one byte like packID and subID, so its values run from 0 to 255, and it defaults to
    /// 0.
    /// </summary>
    public byte senderOrder = 0;

    /// <summary>
    /// The property is virtual so that a BasePack reference reports its concrete subclass's type;
    /// the base class itself reports Function.
    /// </summary>
    public virtual TypeID typeID { get { return TypeID.Function; } }
}
//넘길 데이터 없음
public class FunctionPack : BasePack {

    public override TypeID typeID { get { return TypeID.Function; } }
}
//byte만 처리함
public class BytePack : BasePack
{
    public List<byte> data = new List<byte>();

    public override TypeID typeID { get { return TypeID.BytePack; } }
}
//sbyte만 처리함
public class SBytePack : BasePack
{
    public List<sbyte> data = new List<sbyte>();

    public override TypeID typeID { get { return TypeID.SBytePack; } }
}
//True False만 처리함
public class BoolPack : BasePack
{
    public List<bool> data = new List<bool>();

    public override TypeID typeID { get { return TypeID.BoolPack; } }
}
//정수만 처리함
public class IntPack : BasePack
{
    public List<int> data = new List<int>();

    public override TypeID typeID { get { return TypeID.IntPack; } }
}
//실수만 처리함
public class FloatPack : BasePack
{
    public List<float> data = new List<float>();

    public override TypeID typeID { get { return TypeID.FloatPack; } }
}
//문자열만 처리함
public class StringPack : BasePack
{
    /// <summary>
    /// The payload is a single string and starts null, while the list payloads start empty.
    /// </summary>
    public string data;

    public override TypeID typeID { get { return TypeID.StringPack; } }
}
