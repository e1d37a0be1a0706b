/// <summary>
/// Sensor kinds; UpdateManager looks for firmware in a folder named after each.
/// </summary>
public enum TopologyPartType
{
    Color,
    Gravity,
    Humiture,
    Photoresistor,
    Sound,
    Ultrasonic,
}
