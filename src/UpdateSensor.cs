/// <summary>
/// A firmware update that also holds the sensor type it is for.
/// </summary>
public class UpdateSensor : UpdateBase
{
    protected TopologyPartType mSensorType;
}
