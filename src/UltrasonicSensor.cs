/// <summary>
/// Adds nothing and passes its ID list to the ReadSensorDataBase constructor.
/// </summary>
public class UltrasonicSensor: ReadSensorDataBase
{
	public UltrasonicSensor(System.Collections.Generic.List<byte> ids) : base(ids)
	{
	}
}
