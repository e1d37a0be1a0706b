/*
 * Tests for the sensor data readers, the sensor firmware update objects and two screen-adaptation
 * components. The firmware tests read private fields of the update objects by reflection and write
 * .bin files under a fresh temp persistentDataPath. The adaptation tests set a screen size, add
 * the component to a new panel and read the result right after AddComponent.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Reflection;
using UnityEngine;
using Xunit;

/// <summary>Sensor readers, sensor firmware updates and screen adaptation.</summary>
public class SensorTests
{
    public SensorTests()
    {
        Program.Open();
    }

    [Fact]
    public void SensorReadersKeepTheirIds()
    {
        var ids = new List<byte> { 1, 4 };
        var readers = new ReadSensorDataBase[] { new ColorSensor(ids), new GravitySensor(ids), new HumitureSensor(ids), new PhotoresistorSensor(ids), new SoundSensor(ids), new UltrasonicSensor(ids) };
        // Each reader keeps the same list it was given rather than a copy.
        Assert.All(readers, r => Assert.Same(ids, r.ids));
    }

    /// <summary>
    /// mSensorType is declared on UpdateSensor and the other fields on UpdateBase, so the lookup
    /// type is chosen by field name. GetField with these flags does not find private fields
    /// declared on a base type.
    /// </summary>
    static object Field(UpdateBase update, string name) =>
        (update is UpdateSensor && name == "mSensorType" ? typeof(UpdateSensor) : typeof(UpdateBase)).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(update);

    [Fact]
    public void UpdatesTakeTheFirmwareOfTheirPartTypeOnly()
    {
        string dir = ModelTests.TempData();
        var updates = new (Func<UpdateSensor>, TopologyPartType)[]
        {
            (() => new UpdateColor(), TopologyPartType.Color), (() => new UpdateGravity(), TopologyPartType.Gravity),
            (() => new UpdateHumiture(), TopologyPartType.Humiture), (() => new UpdatePhotoresistor(), TopologyPartType.Photoresistor),
            (() => new UpdateSound(), TopologyPartType.Sound), (() => new UpdateUltrasonic(), TopologyPartType.Ultrasonic),
        };
        for (int i = 0; i < updates.Length; i++)
        {
            var (make, type) = updates[i];
            // An update built before its file exists has no version or path yet but already knows
            // its sensor type.
            UpdateSensor without = make();
            Assert.Null(Field(without, "mVersion"));
            Assert.Null(Field(without, "mFilePath"));
            Assert.Equal(type, Field(without, "mSensorType"));

            // Each type gets its own version, from 1.0 for Color up to 1.5 for Ultrasonic. Folders
            // from earlier types stay on disk, so a match shows that each update reads only its
            // own folder.
            string file = Path.Combine(dir, "update", type.ToString(), "1." + i + ".bin");
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            File.WriteAllBytes(file, new[] { (byte)i });
            UpdateSensor with = make();
            // The version is the file name without .bin, and the file contents are read into
            // mFileData.
            Assert.Equal("1." + i, Field(with, "mVersion"));
            Assert.Equal(file, Field(with, "mFilePath"));
            Assert.Equal(new[] { (byte)i }, Field(with, "mFileData"));
        }
        // No Motor firmware is written, so the motor update has no data.
        Assert.Null(Field(new UpdateMotor(), "mFileData"));
    }

    /// <summary>
    /// The component is added last, after the screen size, the position and its UIWidget are in
    /// place, because the tests read its effect straight away.
    /// </summary>
    static T Adapt<T>(int width, int height, float x) where T : MonoBehaviour
    {
        Screen.width = width;
        Screen.height = height;
        GameObject go = new GameObject("panel");
        go.transform.localPosition = new Vector3(x, 0, 0);
        go.AddComponent<UIWidget>();
        return go.AddComponent<T>();
    }

    [Fact]
    public void UIScalerScalesByAspectRatioAndNeverShrinks()
    {
        // 1920x1080 has an aspect of 1.7778 against 1.3333 for 4:3, which gives a scale of about
        // 1.2533 after subtracting 0.08. A 4:3 screen stays at 1.
        Assert.Equal(1.7778f / 1.3333f - 0.08f, Adapt<UIScaler>(1920, 1080, 0).transform.localScale.x, 3);
        Assert.Equal(1f, Adapt<UIScaler>(1024, 768, 0).transform.localScale.x);
    }

    [Fact]
    public void AdaptationMovesAnchorsTowardTheCentreOnWideScreens()
    {
        UIWidget left = Adapt<AdaptationIPXScreen>(2436, 1125, -100).GetComponent<UIWidget>();
        // At 2436x1125, a panel left of centre has both anchors moved 20 to the right, and a panel
        // right of centre 20 to the left, so each moves toward the centre.
        Assert.Equal(20, left.leftAnchor.absolute);
        Assert.Equal(20, left.rightAnchor.absolute);
        UIWidget right = Adapt<AdaptationIPXScreen>(2436, 1125, 100).GetComponent<UIWidget>();
        Assert.Equal(-20, right.leftAnchor.absolute);
        Assert.Equal(-20, right.rightAnchor.absolute);
        // A 1920x1080 screen gets no anchor shift, so the offsets stay at 0.
        UIWidget narrow = Adapt<AdaptationIPXScreen>(1920, 1080, -100).GetComponent<UIWidget>();
        Assert.Equal(0, narrow.leftAnchor.absolute);
    }
}
