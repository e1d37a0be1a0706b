/// <summary>
/// Adds nothing and hands its ID list to the ReadSensorDataBase constructor.
/// </summary>
public class GravitySensor: ReadSensorDataBase
{
	public GravitySensor(System.Collections.Generic.List<byte> ids) : base(ids)
	{
	}
}
