/*
 * Loads a build-type model and, when creation calls back, gathers the view, the build animation
 * component on its Root child, and the build data looked up by the model data's name. It then
 * resets the camera and the transform before raising OnFinish, so listeners get a model that is
 * ready to use. Unlike the action manager, reset here restores only the transform and leaves the
 * parts as they are.
 */
using UnityEngine;
using System;

public class BuildModelManager : SingletonObject<BuildModelManager>
{
    public System.Action OnFinish;
    /// <summary>
    /// 当前rootview
    /// </summary>
    public Model.ModelView CurView
    {
        get;
        private set;
    }
    public Model.ModelBuildAnimation CurAnimation
    {
        get;
        private set;
    }
    /// <summary>
    /// 当前的拆组动画数据
    /// </summary>
    public Model.ModelBuildData CurBuildData
    {
        get;
        private set;
    }
    public void Init(string fullName)
    {
        Model.ModelViewManager.Instance.CreateModel(fullName, Model.ModelType.Build, OnFinishModel);
    }

    private void OnFinishModel(Model.ModelView modelView)
    {
        CurView = modelView;
        // Requires a direct child named Root that carries the build animation component.
        CurAnimation = CurView.transform.Find("Root").GetComponent<Model.ModelBuildAnimation>();
        // Build data is keyed by the name of the model's data.
        CurBuildData = SingletonObject<Model.ModelBuildDataManager>.Inst.GetModelBuildData(modelView.Data.name);
        Reset();
        OnFinish.SafeInvoke();
    }

    private void ResetModel()
    {
        if (CurView == null)
        {
            return;
        }
        CurView.ResetTransform();
    }
    /// <summary>
    /// 重置
    /// </summary>
    public void Reset()
    {
        if (CamRotateAroundCircle._instance != null)
        {
            CamRotateAroundCircle._instance.ResetCam();
        }  
        ResetModel();
    }
    /// <summary>
    /// 隐藏模型
    /// </summary>
    public void HideModel()
    {
        if (CurView == null)
        {
            return;
        }

        CurView.Hide();
    }
    /// <summary>
    /// 显示模型
    /// </summary>
    public void ShowModel()
    {
        if (CurView == null)
        {
            return;
        }

        CurView.Show();
    }
}
