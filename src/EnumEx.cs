using System;

/// <summary>
/// 枚举转换工具集
/// </summary>
public class EnumEx
{
    /// <summary>
    /// 有默认值的枚举转换
    /// </summary>
    /// <param name="type">枚举值(字符串）</param>
    /// <param name="defaultEnum">默认值类型</param>
    public static T ToEnum<T>(string type, T defaultEnum)
    {
        // Any parse failure, including a null or unknown name, yields the default instead of
        // throwing.
        try
        {
            return (T) Enum.Parse(typeof (T), type);
        }
        catch (Exception)
        {
            return defaultEnum;
        }
    }
}
