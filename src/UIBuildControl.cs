/*
 * Drives the NGUI build screen that walks the user through assembling a robot step by step. Start
 * registers a guide event and then runs four steps in order: translate tips, look up widgets, wire
 * clicks, and ask BuildModelManager to build the model. Its OnFinish callback loads stage
 * textures, shows the UI, builds the stage bars and moves to step 0. Every step change goes
 * through MoveToStep, which keeps the step index, buttons, slider, finish panel, stage highlight,
 * notice and model animation in line. Buttons, slider drags, stage buttons and Show all funnel
 * into that one method.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using enumsamples;
using Game.Event;
using Model;
using Game.Resource;
using System.Diagnostics;

/// <summary>
/// build view 的界面控制.
/// </summary>
public class UIBuildControl : MonoBehaviour
{
    /// <summary>
    /// 进度条.
    /// </summary>
    private GameObject slider;

    /// <summary>
    /// 进度条的 UISlider 组件.
    /// </summary>
    private UISlider tempslider;
    /// <summary>
    /// Last slider value this class set itself; the onChange callback skips values within 0.001 of
    /// it, so the code's own slider updates don't re-enter MoveToStep.
    /// </summary>
    private float tempValue;
    /// <summary>
    /// build view 的提示界面.
    /// </summary>
 private Transform Notice;

    /// <summary>
    /// 项目图片展示界面.
    /// </summary>
    private Transform StageBG;

    /// <summary>
    /// 项目图片显示控制器的按钮.
    /// </summary>
    private GameObject stageBtn;

    /// <summary>
    /// 部件种类展示界面控制器的按钮
    /// </summary>
    private GameObject partsSwitchBtn;

    /// <summary>
    /// 部件种类展示界面.
    /// </summary>
    private GameObject partsTex;

    /// <summary>
    /// 搭建完成界面.
    /// </summary>
    private GameObject finishNotice;

    /// <summary>
    /// 搭建完成按钮.
    /// </summary>
    private GameObject finishConfirm;

    /// <summary>
    /// build view 的 按钮集合
    /// </summary>
    private List<string> btnNam = new List<string>();

    /// <summary>
    /// build view 的 按钮集合
    /// </summary>
    private Dictionary<string, GameObject> btns = new Dictionary<string, GameObject>();

    /// <summary>
    /// build view 的 文本集合
    /// </summary>
    private Dictionary<string, UILabel> labels = new Dictionary<string, UILabel>();

    /// <summary>
    /// build view 的 文本组件的集合
    /// </summary>
    private Dictionary<string, UILabel> inputlabels = new Dictionary<string, UILabel>();

    /// <summary>
    /// 当前部件的文本.
    /// </summary>
    private UILabel goLabel;

    /// <summary>
    /// 当前部件的图片.
    /// </summary>
    private UISprite goicon;

    /// <summary>
    /// 当前部件图片的预设体.
    /// </summary>
    private GameObject iconGO;

    /// <summary>
    /// Stage image panel, its toggle icon and its two textures; stageTexs maps each loaded texture
    /// name to its texture and OnDestroy destroys every entry.
    /// </summary>
    private GameObject stageStep;
    private UISprite stageButtonIcon;
    private UITexture stageTex;
    private UITexture stageBgTex;
    private readonly Dictionary<string, Texture2D> stageTexs = new Dictionary<string, Texture2D>();
    /// <summary>
    /// True when the current step is the first of its stage; HideNotice(float) reads it to reveal
    /// the stage image the notice kept hidden.
    /// </summary>
    private bool showStageTex = false;

    private GameObject thumbT;
    private GameObject stepPrefab;
    private UIGrid stepGrid;
    private GameObject stepBar;

    /// <summary>
    /// Set by the finish confirm button; the next Show restarts at step 0 and clears it.
    /// </summary>
    private bool isFinish;
    private int MaxStepCount = 0;
    /// <summary>
    /// Starts at -1 so the first MoveToStep(0) is not skipped by its equal-index check.
    /// </summary>
    private int curStepIndex = -1;
    /// <summary>
    /// Starts at 0, which never equals a 1-based stage number, so the first CheckStageIndex always
    /// highlights a button.
    /// </summary>
    private int curStageIndex;
    private int MaxStageCount = 0;
    /// <summary>
    /// Key snapshots of inputlabels and labels taken by EnterSceneHide and reused by
    /// EnterSceneShow.
    /// </summary>
    List<string> inplabel = new List<string>();
    List<string> notelabel = new List<string>();

    private GameObject selectStepBtn;
    private ServoView servoView;


    private GameObject gltipsgo;
    private GameObject gllabel;
    /// <summary>
    /// jubustepshow is true while the stage image panel sits at alpha 0, and MoveToStep restores
    /// that pair; pstepshow stores the user's choice for the parts panel.
    /// </summary>
    private bool jubustepshow = true;
    private bool pstepshow = true;
    /// <summary>
    /// Tip key to translated text, with an entry only where a translation exists.
    /// </summary>
    private Dictionary<string, string> gltipstranslate = new Dictionary<string, string>();

    void Start()
    {
        EventMgr.Inst.Regist(EventID.GuideShutdown, GuideShutdownCallback);
        
        // Order matters: AddEvents reads the btns filled by InitItem, and CreateModel hides those
        // same widgets. An exception in any step, such as a missing child or a duplicate key,
        // skips the steps after it and is only logged.
        try
        {
            HandleTranslate();
            InitItem();
            AddEvents();
            CreateModel();
        }
        catch (Exception e)
        {
            // Frame 0 of a fresh StackTrace is Start itself, so the log names this method, not
            // where the exception was thrown.
            StackTrace st = new StackTrace();
            Debuger.LogError(this.GetType() + "-" + st.GetFrame(0).ToString() + "- error = " + e);
        }
    }

    /// <summary>
    /// Undoes the event registration made in Start and destroys every texture held in stageTexs.
    /// </summary>
    void OnDestroy()
    {
        EventMgr.Inst.UnRegist(EventID.GuideShutdown, GuideShutdownCallback);

        foreach (var texDic in stageTexs)
        {
            var tex = texDic.Value;
            UnityEngine.Object.Destroy(tex);
        }
        stageTexs.Clear();
    }

    /// <summary>
    /// Finds every widget under the BuildView object by path or by name; any missing path throws
    /// and is caught in Start.
    /// </summary>
    private void InitItem()
    {
        Transform buildView = GameObject.Find("BuildView").transform;

        thumbT = buildView.FindChild("Bottom/StepSlider/Thumb").gameObject;
        slider = buildView.FindChild("Bottom/StepSlider").gameObject;

        stepBar = slider.transform.FindChild("stepBar").gameObject;
        // Background width is twice the slider width plus 110; for a 600-wide slider that is 1310,
        // and the notices below get 1310 / 2 + 96 = 751.
        int width = slider.GetComponent<UISprite>().width * 2 + 110;
        slider.transform.FindChild("Spritebg").GetComponent<UISprite>().SetDimensions(width, 164);
        tempslider = slider.transform.GetComponent<UISlider>();
        tempslider.value = 0;
        // onChange fires for code changes as well as drags; OnChangeSliderValue guards against the
        // first kind.
        tempslider.onChange.Add(OnChangeSliderValue());

        // GetComponentsInChildren walks the whole subtree, so names are matched at any depth; a
        // repeated name makes Dictionary.Add throw.
        Transform[] buildViewIcons = buildView.GetComponentsInChildren<Transform>();
        foreach (Transform item in buildViewIcons)
        {
            if (item.name == "Return" || item.name == "DJID" || item.name == "Confirm" ||
                item.name == "Forward" || item.name == "Back" || item.name == "Refresh" || item.name == "Connect")
            {
                btns.Add(item.name, item.gameObject);
            }
            else if (item.name == "TestLabel" || item.name == "finishNotice2" || item.name == "finishNotice")
            {
                // "finishNotice" matches this branch first, so it never reaches inputlabels even
                // though it is listed there too.
                labels.Add(item.name, FindLabelComponent(item));
            }
            else if (item.name == "TotalSteps" || item.name == "NowStep"
                || item.name == "djnotice" || item.name == "djnotice2" || item.name == "finishNotice" || item.name == "fsName" || item.name == "fsLabel1" || item.name == "fsStay")
            {
                inputlabels.Add(item.name, FindLabelComponent(item));
            }
        }
        Notice = buildView.FindChild("Bottom/DJNotice");
        StageBG = buildView.FindChild("Right/NoticeBG");

        partsSwitchBtn = buildView.FindChild("Right/NoticeBG/PartsControl").gameObject;
        // Starts the parts toggle rotated 180 degrees on X; its TweenRotation turns it when
        // SwitchStepTex shows or hides the parts panel.
        partsSwitchBtn.transform.localEulerAngles = new Vector3(180, 0, 0);

        partsTex = buildView.FindChild("Right/PartsStep").gameObject;
        stageStep = buildView.FindChild("Bottom/JuBuStep").gameObject;
        stageBtn = buildView.FindChild("Bottom/JuBu").gameObject;

        finishNotice = buildView.FindChild("Bottom/fsNotice").gameObject;
        finishConfirm = buildView.FindChild("Bottom/fsNotice/notice/fsConfirm").gameObject;

        finishNotice.SetActive(false);
        // The stage image panel starts at alpha 0, which matches jubustepshow being true.
        stageStep.GetComponent<UISprite>().color = new Color(1, 1, 1, 0);
        stageButtonIcon = stageBtn.transform.GetChild(0).GetComponent<UISprite>();
        stageButtonIcon.spriteName = "btn@2x";
        stageTex = buildView.FindChild("Bottom/JuBuStep/gotexture").GetComponent<UITexture>();
        stageBgTex = buildView.FindChild("Bottom/JuBuStep/gobgtexture").GetComponent<UITexture>();

        stepGrid = buildView.FindChild("Left/Grid").gameObject.GetComponent<UIGrid>();
        stepPrefab = buildView.FindChild("Left/step").gameObject;

        labels["finishNotice"].text = LauguageTool.GetIns().GetText("恭喜完成");
        labels["finishNotice2"].text = LauguageTool.GetIns().GetText("搭建完成");

        finishNotice.transform.FindChild("notice").gameObject.GetComponent<UISprite>().SetDimensions(width / 2 + 96, 80);
        Notice.transform.FindChild("notice").gameObject.GetComponent<UISprite>().SetDimensions(width / 2 + 96, 80);

        // btnNam keeps the button names as a list so EnterSceneHide and EnterSceneShow can loop
        // over them by index.
        foreach (string key in btns.Keys)
        {
            btnNam.Add(key);
        }
        // Enumerating a Transform yields only its direct children, so goLabel and goicon must sit
        // directly under partsTex.
        foreach (Transform item in partsTex.GetComponent<Transform>())
        {
            if (item.name == "goLabel")
            {
                goLabel = item.GetComponent<UILabel>();
            }
            if (item.name == "goicon")
            {
                goicon = item.GetComponent<UISprite>();
                iconGO = item.gameObject;
            }
        }
        // Clears the part label and icon until the first step fills them.
        goLabel.text = null;
        goicon.spriteName = "Clean";
    }


    /// <summary>
    /// Looks up every GLAnimTips name through the language tool and keeps only names that come back
    /// non-null, so a later lookup of a tip with no translation throws.
    /// </summary>
    void HandleTranslate()
    {
        foreach (GLAnimTips glTip in Enum.GetValues(typeof(GLAnimTips)))
        {
            string key = glTip.ToString();
            string value = LauguageTool.GetIns().GetText(key);
            if (value != null)
            {
                gltipstranslate.Add(key, value);
            }
        }
    }

    /// <summary>
    /// Expects btns to hold Forward, Back, Refresh and Confirm; a missing key throws
    /// KeyNotFoundException.
    /// </summary>
    private void AddEvents()
    {
        UIEventListener.Get(btns["Forward"]).onClick += ToForward;
        UIEventListener.Get(btns["Back"]).onClick += ToBack;
        UIEventListener.Get(btns["Refresh"]).onClick += RefreshClick;
        UIEventListener.Get(btns["Confirm"]).onClick += ShowStepBtns;
        UIEventListener.Get(stageBtn).onClick += SwitchStageTex;
        UIEventListener.Get(partsSwitchBtn).onClick += SwitchStepTex;

        UIEventListener.Get(finishConfirm).onClick += ConfirmFinish;
    }

    /// <summary>
    /// Hides the UI before starting the model build; FinishCreate runs once BuildModelManager calls
    /// OnFinish.
    /// </summary>
    private void CreateModel()
    {
        EnterSceneHide();

        SingletonObject<BuildModelManager>.Inst.OnFinish = FinishCreate;
        SingletonObject<BuildModelManager>.Inst.Init(RobotManager.GetInst().RobotFullName);
    }

    /// <summary>
    /// Shows the UI and moves to step 0 only after every stage texture has loaded, because
    /// MoveToStepEffect reads stageTexs by name.
    /// </summary>
    private void FinishCreate()
    {
        List<string> texNames = SingletonObject<BuildModelManager>.Inst.CurBuildData.stageTexNames;
        StartCoroutine(LoadStageTex(texNames, () =>
        {
            EnterSceneShow();

            InirStepBar();
            MoveToStep(0);
        }));
    }

    /// <summary>
    /// Reads step and stage counts from the build data and, when there are two or more stages, adds
    /// one proportional slider bar and one grid button per stage.
    /// </summary>
    private void InirStepBar()
    {
        var buildData = SingletonObject<BuildModelManager>.Inst.CurBuildData;
        MaxStepCount = buildData.StepCount;

        MaxStageCount = buildData.StageCount;
        inputlabels["TotalSteps"].text = MaxStageCount.ToString();

        // With one stage or none, no bars or buttons are made, and MoveToStep skips the stage
        // highlight.
        if (MaxStageCount <= 1)
        {
            return;
        }

        int totalBarWidth = 0;
        int sliderWidth = slider.GetComponent<UISprite>().width;

        for (int i = 0; i < MaxStageCount; i++)
        {
            int stageIndex = i + 1;
            int stepCountInStage = buildData.GetStepLength(stageIndex);
            // Integer share of the slider width; for a 600-wide slider, 30 steps and 10 steps in
            // this stage, 10 * 600 / 30 = 200.
            int barWidth = stepCountInStage * sliderWidth / MaxStepCount;

            GameObject goBar = Instantiate(stepBar) as GameObject;
            goBar.transform.parent = slider.transform;
            goBar.transform.localScale = Vector3.one;
            goBar.transform.localPosition = new Vector3(3 + totalBarWidth - (sliderWidth / 2), 0, 0);

            goBar.GetComponent<UISprite>().width = barWidth - 6;
            goBar.SetActive(true);
            totalBarWidth += barWidth;

            GameObject goStep = Instantiate(stepPrefab) as GameObject;
            goStep.transform.parent = stepGrid.transform;
            goStep.transform.localScale = Vector3.one;

            goStep.transform.FindChild("Label").gameObject.GetComponent<UILabel>().text = stageIndex.ToString();
            goStep.SetActive(true);

            // stageIndex is declared inside the loop, so each lambda keeps its own stage number.
            UIEventListener.Get(goStep).onClick = (go) => { SelectStage(go, stageIndex); };
        }

        stepGrid.Reposition();
    }

    /// <summary>
    /// Turns the previously selected button back to the normal sprite and jumps to the first step
    /// of the clicked stage, then highlights the clicked button. The jump only runs when a button
    /// was already selected, which CheckStageIndex ensures after the first MoveToStep when there
    /// are several stages.
    /// </summary>
    private void SelectStage(GameObject obj, int stageIndex)
    {
        if (selectStepBtn != null)
        {
            selectStepBtn.GetComponent<UISprite>().spriteName = "Group 15 Copy@1x";
            Model.PartBuildData stepData = SingletonObject<BuildModelManager>.Inst.CurBuildData.GetStartStepInStage(stageIndex);
            MoveToStep(stepData.index);
        }
        selectStepBtn = obj;

        selectStepBtn.GetComponent<UISprite>().spriteName = "Group 14 Copy@1x";

    }

    /// <summary>
    /// Loads each named PNG in sequence with WWW, waiting on each. A load that reports an error
    /// maps that name to the Clean texture, and a repeated name keeps the last result.
    /// </summary>
    IEnumerator LoadStageTex(List<string> texNames, System.Action callBack)
    {
        // Appends "background" to the list it is given, so the background texture loads with the
        // stage textures.
        texNames.Add("background");
        var defaultStageTex = Resources.Load("Prefab/Test4/UI/Clean") as Texture2D;
        for (int i = 0; i < texNames.Count; i++)
        {
            string texName = texNames[i];
            string path = "file:///" + ResourcesEx.GetDefaultStageTexPath(RobotManager.GetInst().RobotName, texName + ".png");
            using (WWW www = new WWW(path))
            {
                yield return www;
                if (string.IsNullOrEmpty(www.error))
                {
                    var tex = www.texture;
                    stageTexs[texName] = tex;
                }
                else
                {
                    stageTexs[texName] = defaultStageTex;
                }
            }
        }
        // Stage textures are set per step in MoveToStepEffect; only the background is set here,
        // then the callback runs.
        stageBgTex.mainTexture = stageTexs["background"];
        callBack.SafeInvoke();
    }

    /// <summary>
    /// Restores the Return button to a normal, clickable state when the guide shuts down.
    /// </summary>
    void GuideShutdownCallback(EventArg arg)
    {
        btns["Return"].GetComponent<UIButtonColor>().state = UIButtonColor.State.Normal;
        btns["Return"].GetComponent<BoxCollider>().enabled = true;
    }

    /// <summary>
    /// Only sets a flag; the reset to step 0 happens in the next Show.
    /// </summary>
    void ConfirmFinish(GameObject t)
    {
        isFinish = true;
    }

    private void RefreshClick(GameObject obj)
    {
        CamRotateAroundCircle._instance.ResetCam();
    }

    /// <summary>
    /// Confirm hides the notice and, after 0.35 s, re-enables the step buttons.
    /// </summary>
    private void ShowStepBtns(GameObject t)
    {
        StartCoroutine(HideNotice(0.35f));
    }

    /// <summary>
    /// Toggles the stage image panel, with the icon sprite and jubustepshow tracking which way the
    /// tween last played.
    /// </summary>
    private void SwitchStageTex(GameObject t)
    {
        if (jubustepshow)
        {
            stageStep.GetComponent<TweenAlpha>().PlayReverse();
            stageButtonIcon.spriteName = "btn_press@2x";
            jubustepshow = false;
        }
        else
        {
            stageStep.GetComponent<TweenAlpha>().PlayForward();
            stageButtonIcon.spriteName = "btn@2x";
            jubustepshow = true;
        }
    }

    /// <summary>
    /// Flips the stored parts panel state and stores the new one.
    /// </summary>
    private void SwitchStepTex(GameObject t)
    {
        pstepshow = SwitchStepTex(!pstepshow);
    }

    /// <summary>
    /// Fades the parts panel in or out by rewriting the same TweenAlpha's from and to, rotates the
    /// toggle to match, and returns show so callers can store it.
    /// </summary>
    private bool SwitchStepTex(bool show)
    {
        if (show)
        {
            TweenAlpha alpha = partsTex.GetComponent<TweenAlpha>();
            alpha.from = 0;
            alpha.to = 1;
            alpha.PlayForward();
            partsSwitchBtn.GetComponent<TweenRotation>().PlayReverse();
        }
        else
        {
            TweenAlpha alpha = partsTex.GetComponent<TweenAlpha>();
            alpha.from = 1;
            alpha.to = 0;
            alpha.PlayForward();
            partsSwitchBtn.GetComponent<TweenRotation>().PlayForward();
        }
        return show;
    }

    /// <summary>
    /// Re-activates the view and model; after a confirmed finish it returns to step 0, which
    /// MoveToStep skips if already there.
    /// </summary>
    public void Show()
    {
        gameObject.SetActive(true);
        CamRotateAroundCircle._instance.ResetCam();
        SingletonObject<BuildModelManager>.Inst.ShowModel();
        if (isFinish)
        {
            MoveToStep(0);
            isFinish = false;
        }
    }

    public void Hide()
    {
        gameObject.SetActive(false);
        SingletonObject<BuildModelManager>.Inst.HideModel();
    }

    /// <summary>
    /// Wraps the slider callback in an EventDelegate for NGUI's onChange list.
    /// </summary>
    private EventDelegate OnChangeSliderValue()
    {
        EventDelegate.Callback cb = delegate
        {
            // Ignores changes the code just made and any change before the model animation exists.
            if (Math.Abs(tempslider.value - tempValue) > 0.001f && SingletonObject<BuildModelManager>.Inst.CurAnimation != null)
            {
                // Maps 0..1 onto step indices: with 11 steps, a value of 0.34 gives
                // RoundToInt(3.4) = 3.
                int stepIndex = Mathf.RoundToInt((tempslider.value) * (MaxStepCount - 1));
                MoveToStep(stepIndex);
            }

        };
        return new EventDelegate(cb);
    }
    /// <summary>
    /// Hides the notice, stage panel, slider, all labels and every button but Return while the
    /// model builds, and snapshots label keys for EnterSceneShow.
    /// </summary>
    private void EnterSceneHide()
    {
        HideNotice();
        StageBG.gameObject.SetActive(false);
        for (int i = 0; i < btnNam.Count; i++)
        {
            if (btnNam[i] != "Return")
            {
                btns[btnNam[i]].SetActive(false);
            }
        }
        foreach (string key in inputlabels.Keys)
        {
            inplabel.Add(key);
        }
        for (int i = 0; i < inplabel.Count; i++)
        {
            inputlabels[inplabel[i]].enabled = false;
        }
        foreach (string key in labels.Keys)
        {
            notelabel.Add(key);
        }
        for (int i = 0; i < notelabel.Count; i++)
        {
            labels[notelabel[i]].gameObject.SetActive(false);
        }

        slider.SetActive(false);

    }

    /// <summary>
    /// Reverses EnterSceneHide and turns off the BuildView/mask object; GameObject.Find only
    /// returns active objects.
    /// </summary>
    private void EnterSceneShow()
    {
        GameObject goShade = GameObject.Find("BuildView/mask");
        goShade.SetActive(false);
        for (int i = 0; i < btnNam.Count; i++)
        {
            btns[btnNam[i]].SetActive(true);
        }
        for (int i = 0; i < inplabel.Count; i++)
        {
            inputlabels[inplabel[i]].enabled = true;
        }
        for (int i = 0; i < notelabel.Count; i++)
        {
            labels[notelabel[i]].gameObject.SetActive(true);
        }
        StageBG.gameObject.SetActive(true);

        slider.SetActive(true);

    }

    /// <summary>
    /// Greys a button to half alpha and blocks its clicks by turning off its collider and
    /// UIButtonColor. The alpha also goes on each direct child that has a UISprite.
    /// </summary>
    private void DisableBtnClick(GameObject btn)
    {
        btn.GetComponent<BoxCollider>().enabled = false;
        if (btn.GetComponent<UIButtonColor>() != null && btn.GetComponent<UIButtonColor>().enabled)
        {
            btn.GetComponent<UIButtonColor>().enabled = false;
        }
        btn.transform.GetComponent<UISprite>().color = new Color(1, 1, 1, 0.5f);

        // Direct children only; deeper sprites keep their colour.
        foreach (Transform item in btn.GetComponent<Transform>())
        {
            if (item.GetComponent<UISprite>() != null)
            {
                item.transform.GetComponent<UISprite>().color = new Color(1, 1, 1, 0.5f);
            }
        }
    }

    /// <summary>
    /// Undoes DisableBtnClick: collider and UIButtonColor on, full alpha on the button and its
    /// direct child sprites.
    /// </summary>
    private void EnableBtnClick(GameObject btn)
    {
        btn.GetComponent<BoxCollider>().enabled = true;
        if (btn.GetComponent<UIButtonColor>() != null && !btn.GetComponent<UIButtonColor>().enabled)
        {
            btn.GetComponent<UIButtonColor>().enabled = true;
        }
        btn.transform.GetComponent<UISprite>().color = new Color(1, 1, 1, 1);

        foreach (Transform item in btn.GetComponent<Transform>())
        {
            if (item.GetComponent<UISprite>() != null)
            {
                item.transform.GetComponent<UISprite>().color = new Color(1, 1, 1, 1);
            }
        }
    }

    /// <summary>
    /// Central step change: it clamps the index to 0..MaxStepCount-1 and sets buttons and panels
    /// for the first, last or middle step. It then updates the stage highlight, slider, stage
    /// label, notice and model animation.
    /// </summary>
    private void MoveToStep(int stepIndex)
    {
        // The check runs before clamping, so Back at step 0 passes -1, clamps back to 0 and redoes
        // step 0's work.
        if (curStepIndex == stepIndex)
        {
            return;
        }
        CamRotateAroundCircle._instance.ResetCam();

        // First step: Back is disabled, any finish panel is hidden and the parts panel is forced
        // visible.
        if (stepIndex <= 0)
        {
            curStepIndex = 0;
            EnableBtnClick(btns["Forward"]);
            DisableBtnClick(btns["Back"]);

            if (finishNotice.activeInHierarchy)
            {
                finishNotice.GetComponent<TweenAlpha>().PlayReverse();
                finishNotice.GetComponent<TweenPosition>().PlayReverse();
                finishNotice.SetActive(false);
            }
            pstepshow = SwitchStepTex(true);
        }
        else if (stepIndex >= MaxStepCount - 1)
        {
            // Last step: the finish panel shows and the parts panel hides, without storing into
            // pstepshow, so the user's choice comes back on the next middle step.
            curStepIndex = MaxStepCount - 1;
            EnableBtnClick(btns["Back"]);
            DisableBtnClick(btns["Forward"]);

            finishNotice.SetActive(true);
            finishNotice.GetComponent<TweenAlpha>().PlayForward();
            finishNotice.GetComponent<TweenPosition>().PlayForward();

            SwitchStepTex(false);
        }
        else
        {
            curStepIndex = stepIndex;
            EnableBtnClick(btns["Back"]);
            EnableBtnClick(btns["Forward"]);

            if (finishNotice.activeInHierarchy)
            {
                finishNotice.GetComponent<TweenAlpha>().PlayReverse();
                finishNotice.GetComponent<TweenPosition>().PlayReverse();
                finishNotice.SetActive(false);
            }
            // Middle steps re-show the parts panel only if the user left it shown.
            if (pstepshow)
            {
                SwitchStepTex(pstepshow);
            }
        }

        Model.PartBuildData item = SingletonObject<BuildModelManager>.Inst.CurBuildData.GetStepData(curStepIndex);
        int stageIndex = item.stage;
        // The stage grid only exists with two or more stages, so the highlight is skipped
        // otherwise.
        if (MaxStageCount > 1)
        {
            CheckStageIndex(stageIndex);
        }
        // Any visible stage image is reset to alpha 0 before MoveToStepEffect decides whether this
        // step should reveal it again.
        if (stageStep.GetComponent<UISprite>().color.a != 0)
        {
            stageStep.GetComponent<UISprite>().color = new Color(1, 1, 1, 0);
            jubustepshow = true;
            stageButtonIcon.spriteName = "btn@2x";

        }
        // Slider position is stored in tempValue first so the onChange it triggers is ignored:
        // step 3 of 11 gives 3 / 10 = 0.3.
        tempValue = curStepIndex * 1.0f / (MaxStepCount - 1);
        tempslider.value = tempValue;
        // NowStep shows the stage number, matching TotalSteps, which holds the stage count.
        inputlabels["NowStep"].text = stageIndex.ToString();
        MoveToStepEffect(item);
        // Steps the model animation to the clamped index last, after the UI reflects it.
        SingletonObject<BuildModelManager>.Inst.CurAnimation.JumpToStep(curStepIndex); 
    }

    /// <summary>
    /// Shows the part notice and disables Forward and Back until Confirm runs HideNotice(float).
    /// </summary>
    private void ShowNotice()
    {
        Notice.gameObject.SetActive(true);
        Notice.GetComponent<TweenPosition>().PlayForward();
        Notice.GetComponent<TweenAlpha>().PlayForward();

        DisableBtnClick(btns["Forward"]);
        DisableBtnClick(btns["Back"]);
    }

    /// <summary>
    /// Immediate hide used for normal steps and setup; it does not re-enable the step buttons.
    /// </summary>
    private void HideNotice()
    {
        Notice.GetComponent<TweenPosition>().PlayReverse();
        Notice.GetComponent<TweenAlpha>().PlayReverse();
        Notice.gameObject.SetActive(false);
    }

    /// <summary>
    /// Confirm's delayed hide: it reveals the stage image the notice held back, waits t seconds,
    /// then re-enables only the buttons the step bounds allow.
    /// </summary>
    private IEnumerator HideNotice(float t)
    {
        Notice.GetComponent<TweenPosition>().PlayReverse();
        Notice.GetComponent<TweenAlpha>().PlayReverse();

        if (showStageTex)
        {
            stageStep.GetComponent<TweenAlpha>().PlayReverse();
            stageButtonIcon.spriteName = "btn_press@2x";
            jubustepshow = false;
        }

        yield return new WaitForSeconds(t);
        Notice.gameObject.SetActive(false);

        if (curStepIndex < MaxStepCount - 1)
        {
            EnableBtnClick(btns["Forward"]);
        }

        if (curStepIndex > 0)
        {
            EnableBtnClick(btns["Back"]);
        }
    }

    private void MoveToStepEffect(Model.PartBuildData stepData)
    {
        // Clears the previous step's shape highlight before applying this one's.
        if (servoView != null)
        {
            servoView.RemoveShapeEffect();
            servoView = null;
        }
        // Only Servo, Sensor and Shape steps show the notice, which blocks stepping until Confirm;
        // each casts to its own data type to fill the two notice lines.
        switch (stepData.Type)
        {
            case BuildType.Normal:
                HideNotice();
                break;
            case BuildType.Servo:
                ShowNotice();
                ServoBuildData item_Servo = stepData as ServoBuildData;
                inputlabels["djnotice"].text = string.Format(LauguageTool.GetIns().GetText("取出ID为："), item_Servo.id);
                inputlabels["djnotice2"].text = LauguageTool.GetIns().GetText("取出舵机注意");
                break;
            case BuildType.Sensor:
                ShowNotice();
                SensorBuildData item_Sensor = stepData as SensorBuildData;
                string name = PublicFunction.GetSensorDescription(item_Sensor.name, item_Sensor.id.ToString());
                inputlabels["djnotice"].text = LauguageTool.GetIns().GetText("请使用") + " " + name;
                inputlabels["djnotice2"].text = string.Format(LauguageTool.GetIns().GetText("取出物体注意"), name);
                break;
            case BuildType.Shape:
                ShowNotice();
                ShapeBuildData item_Shape = stepData as ShapeBuildData;
                ModelView view = SingletonObject<BuildModelManager>.Inst.CurView;
                servoView = view.GetServoView(item_Shape.id);
                servoView.AttachShapeEffect(item_Shape.shape);
                inputlabels["djnotice"].text = string.Format(LauguageTool.GetIns().GetText("的发光位置进行装配"), item_Shape.id);
                inputlabels["djnotice2"].text = LauguageTool.GetIns().GetText("舵机位置注意");
                break;
            default:
                break;
        }
        string partType = stepData.parts;
        goLabel.text = RobotMgr.GoType(partType);
        iconGO.SetActive(true);
        goicon.spriteName = partType;

        // Throws if the step's map name was not in the loaded list.
        stageTex.mainTexture = stageTexs[stepData.map];

        // On a stage's first step, the stage image is revealed now unless the notice is up, in
        // which case HideNotice(float) reveals it.
        showStageTex = SingletonObject<BuildModelManager>.Inst.CurBuildData.IsStartStepInStage(stepData);
        if (showStageTex && !Notice.gameObject.activeSelf)
        {
            stageStep.GetComponent<TweenAlpha>().PlayReverse();
            stageButtonIcon.spriteName = "btn_press@2x";
            jubustepshow = false;
        }

        // The tips object is built from a prefab on first use, then reused and hidden again on
        // steps without tips.
        if (!string.IsNullOrEmpty(stepData.tips))
        {
            if (gltipsgo == null)
            {
                GameObject rs = Resources.Load("Prefab/UI/gltips") as GameObject;
                gltipsgo = Instantiate(rs, new Vector3(0, 0, 0), Quaternion.identity) as GameObject;
                gltipsgo.transform.parent = GameObject.Find("BuildView/Top").transform;
                gltipsgo.transform.localPosition = UIManager.GetWinPos(gltipsgo.transform, UIWidget.Pivot.TopLeft, 80, 500);
                gllabel = gltipsgo.transform.FindChild("gllabel").gameObject;

            }
            else
            {
                gltipsgo.SetActive(true);
            }
            string tips = gltipstranslate[stepData.tips];
            string str = null;
            // Each '/'-separated part is followed by CRLF: "a/b" becomes "a\r\nb\r\n"; str starts
            // null and C# string concatenation treats null as empty.
            if (tips.Contains("/"))
            {

                string[] strs = tips.Split('/');
                for (int i = 0; i < strs.Length; i++)
                {
                    str += strs[i] + "\r\n";
                }
            }
            else
            {
                str = tips;
            }

            gllabel.GetComponent<UILabel>().text = str;
        }
        else if (gltipsgo != null)
        {
            gltipsgo.SetActive(false);
        }

    }

    /// <summary>
    /// Forward and Back pass unclamped indices; MoveToStep clamps them.
    /// </summary>
    private void ToForward(GameObject go)
    {
        MoveToStep(curStepIndex + 1);
    }

    private void ToBack(GameObject go)
    {
        MoveToStep(curStepIndex - 1);
    }

    /// <summary>
    /// Moves the stage grid highlight when the step's stage changes; stage numbers are 1-based, so
    /// stage 2 selects grid child 1.
    /// </summary>
    private void CheckStageIndex(int stageIndex)
    {
        if (curStageIndex != stageIndex)
        {
            if (selectStepBtn != null)
            {
                selectStepBtn.GetComponent<UISprite>().spriteName = "Group 15 Copy@1x";
            }
            selectStepBtn = stepGrid.GetChild(stageIndex - 1).gameObject;

            selectStepBtn.GetComponent<UISprite>().spriteName = "Group 14 Copy@1x";
            curStageIndex = stageIndex;
        }
    }

    /// <summary>
    /// Returns the UILabel of the last direct child of the button's transform named "Label", or
    /// null when there is none.
    /// </summary>
    public static UILabel FindLabel(GameObject button)
    {
        UILabel label = null;
        foreach (Transform item in button.transform.GetComponentInChildren<Transform>())
        {
            if (item.name == "Label")
            {
                label = item.GetComponent<UILabel>();
            }
        }
        return label;
    }
    /// <summary>
    /// Returns null when the transform has no UILabel, and a null lands in the label dictionaries.
    /// </summary>
    public UILabel FindLabelComponent(Transform m)
    {
        return m.GetComponent<UILabel>();
    }
    public static UISprite FindSpriteComponent(Transform m)
    {
        return m.GetComponent<UISprite>();
    }

}
