/// <summary>
/// Adds nothing to UpdateBase, so all of its behavior comes from that base class.
/// </summary>
public class UpdateMotor: UpdateBase
{
}
