/*
 * Shows a model in its build layout: ResetTransform applies the build transform, and after loading
 * a ModelBuildAnimation is added to the root, with OnFinish invoked from its completion callback,
 * so no build config means OnFinish is not invoked.
 */
namespace Model
{
    public class BuildModel : ModelView
    {
        public BuildModel()
            : base()
        {
        }

        public override void ResetTransform()
        {
            SetTransform(Data.buildTransform);
        }

        protected override void OnLoadEnd()
        {
            AttachAnimation();
        }

        void AttachAnimation()
        {
            ModelBuildData buildData = ModelBuildDataManager.Inst.ParseConfig(Data.name,Data.id);
            if (buildData == null) { return; }
            UnityEngine.GameObject root = Root.gameObject;
            ModelBuildAnimation animation = root.AddComponent<ModelBuildAnimation>();
            animation.Init(buildData, 0, (result) =>
            {
                this.OnFinish.SafeInvoke(this);
            });
        }
    }
}
