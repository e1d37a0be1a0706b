/*
 * Tests for reading robot model configs and build-step configs, building model views from them,
 * and the pool, enum, delegate and XML helpers that the models use. Each test starts from a
 * freshly opened Program with both data managers' caches cleared. Tests that need their own files
 * point persistentDataPath at a new temp folder through TempData before parsing. Logged failures
 * are checked through Program.Errors.
 */
using System;
using System.IO;
using System.Linq;
using Model;
using UnityEngine;
using Xunit;

/// <summary>Model and build-step config reading, and the helpers and views the models rest on.</summary>
public class ModelTests
{
    /// <summary>
    /// xUnit creates a new instance for each test, so this runs before every test. Clearing the
    /// managers matters because ParseConfig returns cached objects, as the Same asserts show, and
    /// another test's cache would hide this test's files.
    /// </summary>
    public ModelTests()
    {
        Program.Open();
        ModelDataManager.Inst.CleanUp();
        ModelBuildDataManager.Inst.CleanUp();
    }

    /// <summary>An empty data folder of the test's own, as persistentDataPath.</summary>
    public static string TempData()
    {
        // A GUID in the folder name keeps each call's folder separate, so one test's files are not
        // found by another.
        string dir = Path.Combine(Path.GetTempPath(), "robotkit-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(dir);
        // Later config lookups resolve under this folder until another test sets the path again.
        Application.persistentDataPath = dir;
        return dir;
    }

    static void Write(string path, string text)
    {
        // Missing parent folders are created first because configs sit several levels deep, for
        // example old/Old/Old.xml.
        Directory.CreateDirectory(Path.GetDirectoryName(path));
        File.WriteAllText(path, text);
    }

    [Fact]
    public void ReadsTheSampleModelConfig()
    {
        ModelData data = ModelDataManager.Inst.ParseConfig(Program.SampleRobot);
        Assert.Equal("SB01", data.id);
        Assert.Equal(2, data.level);
        Assert.Equal(9, data.partsList.Count);
        // The counts are listed in the order controllers, lines, sensors, servos, motors.
        Assert.Equal(new[] { 1, 1, 1, 2, 1 }, new[] { data.mcsList.Count, data.linesList.Count, data.sensorsList.Count, data.servosList.Count, data.motorsList.Count });
        Assert.Equal(1, data.FindServo(1).turnType);
        Assert.Equal(90f, data.FindServo(1).angle);
        // Servo 2 has turnType -1 while servo 1 has 1, so the view tests below exercise both
        // values.
        Assert.Equal(-1, data.FindServo(2).turnType);
        Assert.Equal(120f, data.FindServo(2).angle);
        Assert.Equal(3, data.FindPart<SensorData>(PartType.Sensor, "sensor_1").id);
        Assert.Equal(new Vector3(2, 0, 0), data.FindPart("servo_1").transform.position);
        Assert.Equal(new Vector3(2, 2, 2), data.actionTransform.scale);
        Assert.Equal(new Color(0, 0.5f, 1, 1), data.FindPart("sensor_1").color);
        Assert.Equal("arm_1", data.parentToChildren["servo_1"].Single().name);
        // Parsing the same name a second time returns the same object. An unknown name yields null
        // instead of throwing.
        Assert.Same(data, ModelDataManager.Inst.ParseConfig(Program.SampleRobot));
        Assert.Null(ModelDataManager.Inst.ParseConfig("Nobody_default"));
    }

    [Fact]
    public void ReadsLegacyConfigsAndShortColours()
    {
        string dir = TempData();
        // Old_old splits into name Old and type old, which the reader resolves to old/Old/Old.xml.
        // These legacy parts spell servo as seivo and carry their ids in djid and motorID.
        Write(Path.Combine(dir, "old/Old/Old.xml"), "<Root><GO type=\"seivo\" djid=\"0\" /><GO type=\"seivo\" djid=\"4\" /><GO type=\"motor\" motorID=\"0\" /></Root>");
        ModelData old = ModelDataManager.Inst.ParseConfig("Old_old");
        // Only the djid 4 servo appears in the list, so the djid 0 entry is dropped. A motorID of
        // 0 is still kept as a motor id.
        Assert.Equal(4, old.servosList.Single().id);
        Assert.Equal(0, old.motorsList.Single().id);

        Write(Path.Combine(dir, "new/New/New.xml"), "<Root><Level>1</Level><GO name=\"a\" goColor=\"(1, 0, 0)\" /></Root>");
        // A goColor with only three components is not accepted as a colour, so the part falls back
        // to white.
        Assert.Equal(Color.white, ModelDataManager.Inst.ParseConfig("New_new").partsList.Single().color);
    }

    [Fact]
    public void SplitsFullNamesAtTheLastUnderscore()
    {
        // Only the last underscore splits the name: kit_a_b gives name kit_a and type b. A name
        // with no underscore is kept whole as the name, and null gives an empty type.
        Assert.Equal("kit_a", ModelDataManager.ToName("kit_a_b"));
        Assert.Equal("b", ModelDataManager.ToType("kit_a_b"));
        Assert.Equal("kit", ModelDataManager.ToName("kit"));
        Assert.Equal(string.Empty, ModelDataManager.ToType(null));
    }

    [Fact]
    public void ReadsTheSampleBuildSteps()
    {
        // Steps are read from default/SampleBot/anim/SB01.xml, the same layout the reused-picture
        // test writes for Re/R1.
        ModelBuildData data = ModelBuildDataManager.Inst.ParseConfig("SampleBot", "SB01");
        Assert.Equal(new[] { BuildType.Normal, BuildType.Servo, BuildType.Normal, BuildType.Servo, BuildType.Shape, BuildType.Sensor, BuildType.Normal, BuildType.Normal, BuildType.Normal },
            data.steps.Select(s => s.Type));
        Assert.Equal(new[] { "stage1", "stage2", "stage3" }, data.stageTexNames);
        Assert.Equal(new[] { "frame", "arms", "wiring" }, data.clipNames);
        // Nine steps in three stages of three give a length of 3 for stages 1 to 3. A stage with
        // no steps gives 0 rather than an error.
        Assert.Equal(new[] { 3, 3, 3, 0 }, new[] { 1, 2, 3, 4 }.Select(data.GetStepLength));
        Assert.Equal(new[] { 1, 1, 1, 2, 2, 2, 3, 3, 3 }, data.steps.Select(s => s.stage));
        Assert.Equal("Star", ((ShapeBuildData)data.steps[4]).shape);
        Assert.Equal("Infrared", ((SensorBuildData)data.steps[5]).name);
        Assert.Equal(40, data.steps[5].start);
        Assert.Equal("CableTips", data.steps[2].tips);
        // GetModelBuildData looks up by model name alone and returns the object that ParseConfig
        // cached.
        Assert.Same(data, ModelBuildDataManager.Inst.GetModelBuildData("SampleBot"));
    }

    [Fact]
    public void AReusedPictureKeepsTheCurrentStage()
    {
        string dir = TempData();
        Write(Path.Combine(dir, "default/Re/anim/R1.xml"),
            "<Root><Anim pic=\"a\" start=\"0\" end=\"1\" /><Anim pic=\"b\" start=\"1\" end=\"2\" /><Anim pic=\"a\" start=\"2\" end=\"3\" /></Root>");
        ModelBuildData data = ModelBuildDataManager.Inst.ParseConfig("Re", "R1");
        // Pictures a, b, a give stages 1, 2, 2. A new picture opens the next stage, but going back
        // to a picture already seen stays in the current stage instead of returning to stage 1.
        Assert.Equal(new[] { 1, 2, 2 }, data.steps.Select(s => s.stage));
        Assert.Equal(2, data.GetStepLength(2));
        // The step with the reused picture (start 2, end 3) is reported in Program.Errors but is
        // still kept as a step.
        Assert.Contains(Program.Errors, e => e.Contains("2-3"));
    }

    static ModelView Build(ModelType type)
    {
        ModelView view = null;
        // The view is handed over through the callback. It is read only after Frames.Run(2) has
        // advanced two frames, and the test relies on the callback having run by then.
        ModelViewManager.Instance.CreateModel(Program.SampleRobot, type, v => view = v);
        Frames.Run(2);
        return view;
    }

    [Fact]
    public void BuildsEachPartWithTheViewOfItsType()
    {
        ModelView view = Build(ModelType.Build);
        // Parts hang under Root, and Root is itself a child of the view's own transform.
        Assert.Equal(view.transform, view.Root.parent);
        Assert.IsType<ServoView>(view.GetPartView(view.GetPartTrans("servo_1")));
        Assert.IsType<SensorView>(view.GetPartView(view.GetPartTrans("sensor_1")));
        Assert.IsType<MCView>(view.GetPartView(view.GetPartTrans("mc_1")));
        Assert.IsType<LineView>(view.GetPartView(view.GetPartTrans("line_1")));
        Assert.Null(view.GetPartView(view.GetPartTrans("brick_1")));
        Assert.Equal("servo_2", view.GetServoView(2).name);
        // Servo views are looked up by servo id, and an id with no servo gives null.
        Assert.Null(view.GetServoView(9));
        Assert.Equal(new Vector3(-2, 0, 0), view.GetPartTrans("servo_2").localPosition);
        Assert.Equal(new Color(0, 0.5f, 1, 1), view.GetPartTrans("sensor_1").renderer.material.color);
        // Id digits are shown as textures named after the digit: sensor 3 shows 3 on Num2, and
        // servo 2 shows 0 on Num1.
        Assert.Equal("3", view.GetPartTrans("sensor_1").Find("ID/Num2").renderer.material.mainTexture.name);
        Assert.Equal("0", view.GetPartTrans("servo_2").Find("Group/Box/ID/Num1").renderer.material.mainTexture.name);
        Assert.NotNull(view.GetPartTrans("line_1").Find("joint_1"));
        Assert.Equal("Jimu/bbbb", view.GetPartTrans("mc_1").Find("Num/Num8").renderer.material.shader.name);
    }

    [Fact]
    public void ServoAnglesTurnTheirPartAndClamp()
    {
        ModelView view = Build(ModelType.Build);
        ServoView dp = view.GetServoView(1);
        dp.SetAngle(300);
        // Servo 1 clamps 300 down to 240, which turns its DP part to 30 degrees.
        Assert.Equal(240f, dp.CurAngle);
        Assert.Equal(30f, view.GetPartTrans("servo_1").Find("Group/DP").localEulerAngles.y);
        ServoView box = view.GetServoView(2);
        box.RemoveShapeEffect();
        // Negative angles clamp to 0.
        box.SetAngle(-5);
        Assert.Equal(0f, box.CurAngle);
        Assert.Equal(30f, view.GetPartTrans("servo_2").Find("Group/Box").localEulerAngles.y);
        box.SetAngle(100);
        // Moving the box servo from 0 to 100 takes its Box from 30 to -70 degrees, so the rotation
        // falls one degree for each degree of angle.
        Assert.Equal(-70f, view.GetPartTrans("servo_2").Find("Group/Box").localEulerAngles.y);
        // ResetView returns the servo to 120, the angle given in the sample config.
        box.ResetView();
        Assert.Equal(120f, box.CurAngle);
    }

    [Fact]
    public void ABundleMissingAClipStillFinishesTheBuildModel()
    {
        // The sample folder must be captured before TempData moves persistentDataPath; otherwise
        // it would point into the empty temp folder.
        string sample = Application.persistentDataPath + "/default/SampleBot";
        string dir = TempData() + "/default/SampleBot";
        foreach (string file in new[] { "SampleBot.xml", "anim/SB01.xml" })
        {
            Write(Path.Combine(dir, file), File.ReadAllText(Path.Combine(sample, file)));
        }
        // The bundle text names only frame and arms, so wiring, the third clip of SB01, is
        // missing.
        Write(Path.Combine(dir, "clip/android/SB01.assetbundle"), "frame\narms\n");
        Assert.NotNull(Build(ModelType.Build));
        // The missing clip is logged by name, and the build still completes.
        Assert.Contains(Program.Errors, e => e.Contains("wiring"));
    }

    [Fact]
    public void PoolHandsOutFreshClones()
    {
        GameObject first = PartPoolManager.Inst.GetPart("seivo");
        first.transform.localPosition = new Vector3(1, 1, 1);
        GameObject second = PartPoolManager.Inst.GetPart("seivo");
        // Each request yields a new object, and moving the first clone does not carry over: the
        // second is unparented, sits at the origin and has its full child hierarchy.
        Assert.NotSame(first, second);
        Assert.Null(second.transform.parent);
        Assert.Equal(Vector3.zero, second.transform.localPosition);
        Assert.NotNull(second.transform.Find("Group/Box/ID/Num2"));
        // An unknown prefab name yields null.
        Assert.Null(PartPoolManager.Inst.GetPart("nothing"));
    }

    [Fact]
    public void HelpersFallBackQuietly()
    {
        Assert.Equal(PartType.Servo, EnumEx.ToEnum("Servo", PartType.Normal));
        // An unparsable name returns the given default.
        Assert.Equal(PartType.Normal, EnumEx.ToEnum("Bogus", PartType.Normal));
        ((System.Action)null).SafeInvoke();
        ((System.Action<int>)(i => throw new InvalidOperationException("boom" + i))).SafeInvoke(7);
        // SafeInvoke does nothing on a null delegate. It catches an exception thrown by the call
        // and logs its message, here boom7, to Program.Errors.
        Assert.Contains(Program.Errors, e => e.Contains("boom7"));

        string dir = TempData();
        // Load returns null both for a missing file and for malformed XML such as an unclosed
        // Root.
        Assert.Null(Model.XmlReader.Load(Path.Combine(dir, "missing.xml")));
        File.WriteAllText(Path.Combine(dir, "bad.xml"), "<Root>");
        Assert.Null(Model.XmlReader.Load(Path.Combine(dir, "bad.xml")));
        // Hexagon yields no texture: the loader returns null rather than throwing.
        Assert.Null(ModelViewTexLoader.Inst.GetShapeStaticTexture("Hexagon"));
    }
}
