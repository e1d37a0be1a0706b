/*
 * Builds model configs from a robot's main-board data through ModelDataManager.Inst, reads them
 * back from disk, deletes them, and checks how ModelMotorData compares motor ids. The constructor
 * clears the manager's cache and points data and the cloud folder at a directory from
 * ModelTests.TempData. Configs are looked up by name and type joined with an underscore, as in
 * MyBot_custom.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Game.Platform;
using Model;
using UnityEngine;
using Xunit;

/// <summary>Model configs made from the main board, deleted, and motor ids checked.</summary>
public class BoardTests
{
    readonly string dir;
    readonly Robot robot = new Robot { Name = "MyBot", ID = "M1", Type = "custom", MotherboardData = new ReadMotherboardDataMsgAck() };

    public BoardTests()
    {
        Program.Open();
        ModelDataManager.Inst.CleanUp();
        dir = ModelTests.TempData();
        CloudSync.Folder = Path.Combine(dir, "cloud");
        // The board reports servos 3 and 1 in that order, and motor 2.
        robot.MotherboardData.servos.AddRange(new byte[] { 3, 1 });
        robot.MotherboardData.motors.Add(2);
    }

    [Fact]
    public void CreatesTheConfigFromTheBoardAndSyncsIt()
    {
        ModelData made = ModelDataManager.Inst.CreateConfig(robot);
        string file = Path.Combine(dir, "custom/MyBot/MyBot.xml");
        Assert.True(File.Exists(file));
        Assert.True(File.Exists(Path.Combine(dir, "cloud/Type_playerdata/MyBot.xml")));
        Assert.Same(made, ModelDataManager.Inst.GetModelData("MyBot_custom"));

        // Clearing the cache makes ParseConfig read the XML back. Servo ids keep the board's order
        // 3, 1, while names follow position as seivo_1 and seivo_2.
        ModelDataManager.Inst.CleanUp();
        ModelData read = ModelDataManager.Inst.ParseConfig("MyBot_custom");
        Assert.Equal(new[] { 3, 1 }, read.servosList.Select(s => s.id));
        Assert.Equal(new[] { "seivo_1", "seivo_2" }, read.servosList.Select(s => s.name));
        Assert.Equal(2, read.motorsList.Single().id);

        // A file whose Level element is removed must still parse to the same servos and motor.
        System.Xml.XmlDocument document = Model.XmlReader.Load(file);
        document.DocumentElement.RemoveChild(Model.XmlReader.GetElement(document, "Level"));
        document.Save(file);
        ModelDataManager.Inst.CleanUp();
        ModelData legacy = ModelDataManager.Inst.ParseConfig("MyBot_custom");
        Assert.Equal(new[] { 3, 1 }, legacy.servosList.Select(s => s.id));
        Assert.Equal(2, legacy.motorsList.Single().id);

        // A null robot, or a robot without MotherboardData, yields no config.
        Assert.Null(ModelDataManager.Inst.CreateConfig(null));
        Assert.Null(ModelDataManager.Inst.CreateConfig(new Robot { Name = "NoBoard" }));
    }

    [Fact]
    public void DeletesTheConfigAndItsCacheEntry()
    {
        ModelDataManager.Inst.CreateConfig(robot);
        // Deletion reports true and removes the file and the cache entry, so a later ParseConfig
        // finds nothing.
        Assert.True(ModelDataManager.Inst.DeleteModelData("MyBot_custom"));
        Assert.False(File.Exists(Path.Combine(dir, "custom/MyBot/MyBot.xml")));
        Assert.Null(ModelDataManager.Inst.GetModelData("MyBot_custom"));
        Assert.Null(ModelDataManager.Inst.ParseConfig("MyBot_custom"));
    }

    [Fact]
    public void ChecksMotorIdsAgainstTheBoard()
    {
        var logged = new List<string>();
        // Captures log messages to see the debug line that SetMotorData writes. The handler is
        // removed afterwards because logMessageReceived is a static event and would otherwise
        // outlive this test.
        Application.LogCallback log = (text, stack, type) => logged.Add(text);
        Application.logMessageReceived += log;
        var motors = new ModelMotorData();
        // Ids are stored sorted, so 3,1,2 becomes 1,2,3, and the log line lists them in that
        // order.
        motors.SetMotorData(new List<byte> { 3, 1, 2 });
        Assert.Equal(new byte[] { 1, 2, 3 }, motors.GetIds());
        Assert.Contains(logged, l => l.Contains("LogTypeDebug") && l.Contains("1,2,3"));
        // EqualsIds ignores order. A different count reports Num_Inconsistent, and the same count
        // with another id reports ID_Inconsistent. GetLackIds returns the stored ids that are
        // absent from the list, so {1} gives 2 and 3.
        Assert.Equal(ErrorCode.Result_OK, motors.EqualsIds(new List<byte> { 2, 3, 1 }));
        Assert.Equal(ErrorCode.Result_Motor_Num_Inconsistent, motors.EqualsIds(new List<byte> { 1, 2 }));
        Assert.Equal(ErrorCode.Result_Motor_ID_Inconsistent, motors.EqualsIds(new List<byte> { 1, 2, 4 }));
        Assert.Equal(new byte[] { 2, 3 }, motors.GetLackIds(new List<byte> { 1 }));
        Application.logMessageReceived -= log;

        motors.SetMotorData(new List<byte> { 2, 1 });
        // With 1 and 2 stored, the expected result is 1 and 3, with the repeated 3 returned only
        // once.
        Assert.Equal(new byte[] { 1, 3 }, motors.GetMoreIds(new List<byte> { 2, 3, 3 }, new List<byte> { 1 }));
        // After Reset the set is empty, and a null list counts as equal to it.
        motors.Reset();
        Assert.Equal(0, motors.Count);
        Assert.Equal(ErrorCode.Result_OK, motors.EqualsIds(null));
    }
}
