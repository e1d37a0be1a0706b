/// <summary>
/// Adds nothing and only passes the ID list to ReadSensorDataBase.
/// </summary>
public class PhotoresistorSensor: ReadSensorDataBase
{
	public PhotoresistorSensor(System.Collections.Generic.List<byte> ids) : base(ids)
	{
	}
}
