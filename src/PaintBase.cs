/*
 * Paint data with one diffuse colour that takes part in .NET ISerializable serialization.
 * GetObjectData writes the colour under "diffuse", and the serialization constructor reads it back
 * through GetValue.MyGetObject.
 */
using System;
using UnityEngine;
using System.Runtime.Serialization;

[Serializable]
public class PaintBase : ISerializable
{
    public Color diffuse = Color.white; 

    #region << CONSTRUCTOR >>
    public PaintBase()
        : base()
    {
    }

    public PaintBase(SerializationInfo info, StreamingContext context)
    {
        GetValue.MyGetObject<Color>(info, ref diffuse, "diffuse");
    }
    #endregion

    public void GetObjectData(SerializationInfo info, StreamingContext context)
    {
        // This key must match the one read in the serialization constructor.
        info.AddValue("diffuse", diffuse);
    }
}
