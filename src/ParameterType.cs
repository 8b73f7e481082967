/// <summary>
/// Names the value kinds: none, bool, int, float or string.
/// </summary>
public enum ParameterType
{
	NonType,
	Bool,
	Int,
	Float,
	String,
}
