/*
 * A part that reports PartType.MC and adds an integer type field.
 */
namespace Model
{
    /// <summary>
    /// MC 数据
    /// </summary>
    public class MCData : PartData
    {
        public int type;
        public override PartType PartType
        {
            get { return PartType.MC; }
        }
    }
}
