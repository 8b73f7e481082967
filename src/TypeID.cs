/// <summary>
/// The first header byte of a pack.
/// </summary>
public enum TypeID : byte
{
	Function,
	BytePack,
	SBytePack,
	BoolPack,
	IntPack,
	FloatPack,
	StringPack,
}
