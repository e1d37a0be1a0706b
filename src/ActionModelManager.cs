/*
 * Loads one action model through the model view manager and keeps the resulting view as the
 * current root view. When creation calls back, the view is stored, the camera and model are reset,
 * and OnFinish is raised. Until then, ShowModel, HideModel and the model part of Reset do nothing.
 */
using UnityEngine;
using System;

public class ActionModelManager : SingletonObject<ActionModelManager>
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
    public void Init(string fullName)
    {
        Model.ModelViewManager.Instance.CreateModel(fullName, Model.ModelType.Action, OnFinishModel);
    }

    /// <summary>
    /// Callback for CreateModel. CurView must be assigned before Reset runs, or the model reset
    /// would find no view to act on.
    /// </summary>
    private void OnFinishModel(Model.ModelView modelView)
    {
        CurView = modelView;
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
        CurView.ResetParts();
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
