using System.Collections.Generic;

public class PublicFunction
{
    public static string ListToString(List<byte> list)
    {
        if (list == null)
        {
            return string.Empty;
        }
        return string.Join(",", list);
    }

    /// <summary>
    /// The sensor's translated name with its id, such as "Infrared sensor ID 3".
    /// </summary>
    public static string GetSensorDescription(string name, string id)
    {
        string text = LauguageTool.GetIns().GetText(name) ?? name;
        return text + " ID " + id;
    }
}
