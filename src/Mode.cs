/// <summary>
/// Race modes, kept in MnRoom.raceMode as a byte.
/// </summary>
public static class Mode
{
	public const byte Single = 0;
	public const byte Bot = 1;
	public const byte Multi = 2;
}
