/// <summary>
/// A robot; FullName is "Name_Type", as ModelDataManager.ToName and ToType split it.
/// </summary>
public class Robot
{
    public string Name;
    public string ID;
    public string Type;
    public ReadMotherboardDataMsgAck MotherboardData;

    public string FullName
    {
        get
        {
            return Name + "_" + Type;
        }
    }
}
