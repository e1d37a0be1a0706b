/*
 * Renames a line part's joint transforms so each carries the line's number, and leaves other parts
 * unattached because AttachChild does nothing.
 */
namespace Model
{
    public class LineView : PartView
    {
        public LineView()
            : base()
        {
        }

        protected override void Init()
        {
        }

        public override void Build(PartData data)
        {
            LineData lineData = data as LineData;
            if (lineData == null) { return; }
            string showNum = lineData.num;
            if (string.IsNullOrEmpty(showNum))
            {
                return;
            }
            // GetComponentsInChildren includes this transform itself; any name containing "joint"
            // (case-sensitive) gets the suffix, so "joint" with num "3" becomes "joint_3".
            UnityEngine.Transform[] children = transform.GetComponentsInChildren<UnityEngine.Transform>();
            foreach (var child in children)
            {
                if (child.name.Contains("joint"))
                {
                    child.name += "_" + showNum;
                }
            }
        }

        public override void AttachChild(UnityEngine.Transform child)
        {
        }
    }
}
