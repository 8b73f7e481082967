/*
 * Stores the player's money, progress, timers and settings, and saves and restores them through
 * ISerializable. GetObjectData writes every field under its own key, and the serialization
 * constructor reads each key back. Field initializers run before that constructor's body, so every
 * field holds its default, such as "hardware" or "medium", when its MyGet call receives it by ref.
 */
using System;
using System.Runtime.Serialization;

/// <summary>
/// BinaryFormatter in StSerializer refuses types that lack this attribute.
/// </summary>
[Serializable]
public class PlayerSave : ISerializable {
    /// <summary>
    /// AddMoney never lets this go below 0.
    /// </summary>
    public int money;
    public string pName = "Player";
    public int premium;
    public int nos;
    public bool uCars;
    /// <summary>
    /// MnRoom uses one of these per race entered free.
    /// </summary>
    public int fRace;
    public int tScore;
    public long pTime;
    public long dailyT;
    public long offerT;

    public string control = "hardware";
    public string layout = "left";
    public bool music = true;
    public bool effects = true;
    /// <summary>
    /// Any value but "1" makes MnMainCam start at point 0.
    /// </summary>
    public string cam = "0";
    public string quality = "medium";

    public PlayerSave() {
    }

    /// <summary>
    /// BinaryFormatter calls this constructor for ISerializable types when loading.
    /// </summary>
    public PlayerSave(SerializationInfo info, StreamingContext context) {
        info.MyGetInt (ref money, "money");
        info.MyGetString (ref pName, "pName");
        info.MyGetInt (ref premium, "premium");
        info.MyGetInt (ref nos, "nos");
        info.MyGetBool (ref uCars, "uCars");
        info.MyGetInt (ref fRace, "fRace");
        info.MyGetInt (ref tScore, "tScore");
        info.MyGetLong (ref pTime, "pTime");
        info.MyGetLong (ref dailyT, "dailyT");
        info.MyGetLong (ref offerT, "offerT");

        info.MyGetString (ref control, "control");
        info.MyGetString (ref layout, "layout");
        info.MyGetBool (ref music, "music");
        info.MyGetBool (ref effects, "effects");
        info.MyGetString (ref cam, "cam");
        info.MyGetString (ref quality, "quality");
    }

    /// <summary>
    /// Each key here must match the key the constructor reads.
    /// </summary>
    public void GetObjectData(SerializationInfo info, StreamingContext context) {
        info.AddValue ("money", money);
        info.AddValue ("pName", pName);
        info.AddValue ("premium", premium);
        info.AddValue ("nos", nos);
        info.AddValue ("uCars", uCars);
        info.AddValue ("fRace", fRace);
        info.AddValue ("tScore", tScore);
        info.AddValue ("pTime", pTime);
        info.AddValue ("dailyT", dailyT);
        info.AddValue ("offerT", offerT);

        info.AddValue ("control", control);
        info.AddValue ("layout", layout);
        info.AddValue ("music", music);
        info.AddValue ("effects", effects);
        info.AddValue ("cam", cam);
        info.AddValue ("quality", quality);
    }
}
