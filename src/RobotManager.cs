/// <summary>
/// The current robot, by its full name ("name_type").
/// </summary>
public class RobotManager : SingletonObject<RobotManager>
{
    public string RobotFullName;

    public string RobotName
    {
        get
        {
            return Model.ModelDataManager.ToName(RobotFullName);
        }
    }
}
