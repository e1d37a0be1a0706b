/*
 * A motor part that reports PartType.Motor and adds an integer id.
 */
namespace Model
{
    /// <summary>
    /// 马达数据
    /// </summary>
    public class MotorData : PartData
    {
        public int id;

        public override PartType PartType
        {
            get { return PartType.Motor; }
        }
    }
}
