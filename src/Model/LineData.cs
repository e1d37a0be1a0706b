/*
 * A line-segment part that reports PartType.Line and adds a num string.
 */
namespace Model
{
    public class LineData : PartData
    {
        public string num;

        public override PartType PartType
        {
            get { return PartType.Line; }
        }
    }
}
