/// <summary>
/// Default is the "hardware" choice, which reads the input axes.
/// </summary>
public enum Control
{
	Mouse,
	Gyro,
	Other,
	Default = Mouse,
}
