/// <summary>
/// REQUIRE_LISTENER makes a broadcast with no listener an error.
/// </summary>
public enum MessengerMode
{
	DONT_REQUIRE_LISTENER,
	REQUIRE_LISTENER,
}
