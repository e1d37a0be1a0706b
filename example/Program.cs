// The host's part, as Unity would do it: lays out the scene the scripts look up, runs the frame loop
// and passes typed clicks and commands on, then prints what the screen shows.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Game.Event;
using Model;
using UnityEngine;

/// <summary>
/// Shared setup and error log for both scenes; Open must run first, as it empties the scene and
/// makes the camera, model root and current robot.
/// </summary>
public static class Program
{
    /// <summary>
    /// Full robot name in "name_type" form; it becomes the current robot and is what
    /// ActionScene.Open passes to Init.
    /// </summary>
    public const string SampleRobot = "SampleBot_default";
    /// <summary>
    /// First lines of error logs since the last TakeErrors, which each description appends and then
    /// empties.
    /// </summary>
    public static readonly List<string> Errors = new List<string>();

    public static void Main(string[] args)
    {
        Open();
        // The word "action" anywhere among the arguments picks the action scene.
        bool action = args.Contains("action");
        if (action)
        {
            ActionScene.Open();
        }
        else
        {
            BuildScene.Open();
        }
        Console.WriteLine(action ? ActionScene.Describe() : BuildScene.Describe());
        string line;
        while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
        {
            Console.WriteLine("> " + line);
            // Missing words ("stage" alone), unparsable numbers ("stage x") and out-of-range ones
            // (servo id 300 for a byte) are reported and the loop goes on; any other exception
            // ends the program.
            try
            {
                Console.WriteLine(action ? ActionScene.Command(line.Trim()) : BuildScene.Command(line.Trim()));
            }
            catch (Exception e) when (e is FormatException || e is IndexOutOfRangeException || e is OverflowException)
            {
                Console.WriteLine("bad command: " + e.Message);
            }
        }
    }

    /// <summary>The screen, the data folder, the camera and the model root; the sample robot is current.</summary>
    public static void Open()
    {
        // Destroys root objects left from an earlier Open, so a second call starts from an empty
        // scene.
        Frames.Clear();
        Errors.Clear();
        // Removing first keeps a single subscription when Open runs more than once.
        Application.logMessageReceived -= OnLog;
        Application.logMessageReceived += OnLog;
        // A fixed screen keeps layout the same on every run: GetWinPos at TopLeft with no inset
        // gives (-960, 540, 0).
        Screen.width = 1920;
        Screen.height = 1080;
        Application.persistentDataPath = Path.Combine(AppContext.BaseDirectory, "sample");
        GameObject cam = new GameObject("Main Camera");
        // Set before the script is added, since its Awake, run by AddComponent, stores the pose
        // that ResetCam returns to.
        cam.transform.localPosition = new Vector3(0, 5, -10);
        cam.AddComponent<CamRotateAroundCircle>();
        new GameObject("ModelViewManager").AddComponent<ModelViewManager>();
        RobotManager.GetInst().RobotFullName = SampleRobot;
    }

    /// <summary>
    /// Only error-level messages count, cut to their first line, so a logged exception shows
    /// without its stack trace.
    /// </summary>
    static void OnLog(string condition, string stackTrace, LogType type)
    {
        if (type == LogType.Error) { Errors.Add(condition.Split('\n')[0]); }
    }

    /// <summary>
    /// Returns "" when nothing was logged, else the errors joined by " | ", then empties the list
    /// so each error shows once.
    /// </summary>
    public static string TakeErrors()
    {
        string text = Errors.Count == 0 ? "" : "\nerrors: " + string.Join(" | ", Errors);
        Errors.Clear();
        return text;
    }
}

public static class BuildScene
{
    public static Transform View;
    public static UIBuildControl Control;

    public static void Open()
    {
        View = ((GameObject)UnityEngine.Object.Instantiate(Resources.Load("Prefab/UI/BuildView"))).transform;
        // Added to the clone's root after Instantiate, so the whole view tree exists when its
        // Awake runs.
        Control = View.gameObject.AddComponent<UIBuildControl>();
        // Ten 0.05 s frames let Start, Update and coroutines run before the first report.
        Frames.Run(10);
    }

    /// <summary>
    /// Matches a plain name, not a path, among active objects only; gives the first match or null.
    /// </summary>
    public static Transform Find(string name) => View.GetComponentsInChildren<Transform>().FirstOrDefault(t => t.name == name);

    /// <summary>A click reaches an active object whose collider is on, as NGUI's camera sends it.</summary>
    public static bool Click(Transform target)
    {
        BoxCollider collider = target == null ? null : target.GetComponent<BoxCollider>();
        UIEventListener listener = target == null ? null : target.GetComponent<UIEventListener>();
        // False for a missing target, collider or listener, or a disabled collider; a listener
        // with no onClick still counts as clicked.
        if (collider == null || !collider.enabled || listener == null) { return false; }
        listener.OnClick();
        return true;
    }

    public static string Command(string line)
    {
        // A first word that matches no case is not a command: the whole line names an object to
        // click.
        string[] words = line.Split(' ');
        string said = "";
        switch (words[0])
        {
            case "slider": View.Find("Bottom/StepSlider").GetComponent<UISlider>().value = float.Parse(words[1]); break;
            case "stage":
                UIGrid grid = View.Find("Left/Grid").GetComponent<UIGrid>();
                // Stages count from 1 among the grid's active buttons: "stage 2" clicks the active
                // child at index 1.
                int stage = int.Parse(words[1]);
                said = stage >= 1 && stage <= grid.transform.childCount && Click(grid.GetChild(stage - 1)) ? "" : "no such stage button\n";
                break;
            case "show": Control.Show(); break;
            case "hide": Control.Hide(); break;
            case "guide": EventMgr.Inst.Trigger(EventID.GuideShutdown, new EventArg()); break;
            default: said = Click(Find(line)) ? "" : "nothing clickable named " + line + "\n"; break;
        }
        // Every command is followed by ten frames, so tweens and coroutines settle before the
        // report.
        Frames.Run(10);
        return said + Describe();
    }

    static string Text(string path) => View.Find(path).GetComponent<UILabel>().text;
    static bool On(string path) => View.Find(path).GetComponent<BoxCollider>().enabled;

    public static string Describe()
    {
        if (!View.gameObject.activeSelf) { return "build view hidden" + Program.TakeErrors(); }
        BuildModelManager manager = BuildModelManager.Inst;
        ModelBuildData data = manager.CurBuildData;
        float value = View.Find("Bottom/StepSlider").GetComponent<UISlider>().value;
        // Slider to step: StepCount 5 and value 0.5 give 0.5 × 4 = 2, so step 2; with no build
        // data the step is 0.
        int step = data == null ? 0 : Mathf.RoundToInt(value * (data.StepCount - 1));
        Transform tips = View.Find("Top/gltips");
        Animation anim = manager.CurView == null ? null : manager.CurView.Root.GetComponent<Animation>();
        TextureAnim glow = manager.CurView == null ? null : manager.CurView.GetComponentInChildren<TextureAnim>();
        return string.Join("\n",
            string.Format("step {0}/{1} stage {2} | NowStep {3} TotalSteps {4} | slider {5:0.000}", step, data == null ? 0 : data.StepCount,
                data == null ? 0 : data.StepToStage(step), Text("Bottom/NowStep"), Text("Bottom/TotalSteps"), value),
            string.Format("Forward {0}, Back {1}, Return {2}", On("Bottom/Forward") ? "on" : "off", On("Bottom/Back") ? "on" : "off", On("Top/Return") ? "on" : "off"),
            View.Find("Bottom/DJNotice").gameObject.activeSelf
                ? string.Format("notice: {0} / {1}", Text("Bottom/DJNotice/notice/djnotice"), Text("Bottom/DJNotice/notice/djnotice2")) : "notice: none",
            View.Find("Bottom/fsNotice").gameObject.activeSelf
                ? string.Format("finish: {0} {1}", Text("Bottom/fsNotice/notice/finishNotice"), Text("Bottom/fsNotice/notice/finishNotice2")) : "finish: none",
            string.Format("part: {0} | parts panel alpha {1} | stage picture {2} alpha {3}", Text("Right/PartsStep/goLabel"),
                View.Find("Right/PartsStep").GetComponent<UIWidget>().color.a, View.Find("Bottom/JuBuStep/gotexture").GetComponent<UITexture>().mainTexture?.name,
                View.Find("Bottom/JuBuStep").GetComponent<UISprite>().color.a),
            "tips: " + (tips != null && tips.gameObject.activeSelf ? tips.Find("gllabel").GetComponent<UILabel>().text.TrimEnd().Replace("\r\n", " | ") : "none"),
            string.Format("clip: {0} | shape glow: {1}", anim == null || anim.clip == null ? "none" : anim.clip.name + (anim.isPlaying ? " playing" : ""),
                glow == null ? "none" : glow.transform.parent.parent.parent.name + " " + glow.name)) + Program.TakeErrors();
    }
}

/// <summary>
/// Sends servo events from typed commands and runs enough frames for the motion to finish before
/// reporting every servo.
/// </summary>
public static class ActionScene
{
    public static void Open()
    {
        ActionModelManager.Inst.Init(Program.SampleRobot);
        Frames.Run(1);
    }

    public static string Command(string line)
    {
        string[] words = line.Split(' ');
        // Commands with no time of their own count as 0.05 s of motion.
        float seconds = 0.05f;
        switch (words[0])
        {
            case "angle":
                EventMgr.Inst.Trigger(EventID.Adjust_Angle_For_UI, new EventArg(int.Parse(words[1]), int.Parse(words[2])));
                break;
            case "action":
            case "readback":
                // "action 1:90,2:-30 500" asks servo 1 for 90 and servo 2 for -30 over 500 ms; a
                // repeated id keeps its last angle.
                Model.Action action = new Model.Action { sportTime = int.Parse(words[2]) };
                foreach (string pair in words[1].Split(','))
                {
                    string[] idAngle = pair.Split(':');
                    action.rotas[byte.Parse(idAngle[0])] = short.Parse(idAngle[1]);
                }
                EventMgr.Inst.Trigger(words[0] == "action" ? EventID.Ctrl_Robot_Action : EventID.Read_Back_Msg_Ack_Success, new EventArg(action));
                seconds = action.sportTime / 1000f;
                break;
            case "reset": ActionModelManager.Inst.Reset(); break;
            case "show": ActionModelManager.Inst.ShowModel(); break;
            case "hide": ActionModelManager.Inst.HideModel(); break;
            // An unknown word returns at once: no frames run, and errors wait for the next report.
            default: return "unknown command " + words[0];
        }
        // Frames for the motion plus one: 500 ms gives 0.5 / 0.05 = 10, the 0.001 keeps float
        // error from pushing the ceiling to 11, and +1 makes 11; 0.05 s gives 2.
        Frames.Run((int)Math.Ceiling(seconds / 0.05f - 0.001) + 1);
        return Describe();
    }

    public static string Describe()
    {
        ModelView view = ActionModelManager.Inst.CurView;
        if (view == null) { return "no model" + Program.TakeErrors(); }
        var lines = new List<string> { "model " + (view.gameObject.activeSelf ? "shown" : "hidden") };
        foreach (ServoData servo in view.Data.servosList)
        {
            lines.Add(string.Format("servo {0} ({1}): angle {2:0.0}", servo.id, servo.name, view.GetServoView(servo.id).CurAngle));
            // Parts hung under this servo's name are listed with their world positions.
            if (view.Data.parentToChildren.TryGetValue(servo.name, out List<PartData> children))
            {
                lines.AddRange(children.Select(c => string.Format("  {0} hangs on it at {1}", c.name, view.GetPartTrans(c.name).position)));
            }
        }
        return string.Join("\n", lines) + Program.TakeErrors();
    }
}
