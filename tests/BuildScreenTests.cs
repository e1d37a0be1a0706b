/*
 * Drives the build screen through clicks, slider and stage commands and events, then reads back
 * labels, button colliders, the slider value and the model's animation clip. Each test reopens
 * Program and BuildScene and so starts at step zero. Click asserts that the control took the
 * click, then runs ten frames so notices and animations settle before the next check. Tests run
 * one at a time because they share singletons such as EventMgr.Inst, BuildModelManager.Inst and
 * CamRotateAroundCircle._instance.
 */
using System.Linq;
using Game.Event;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>The build screen through the example's build scene on the sample robot.</summary>
public class BuildScreenTests
{
    public BuildScreenTests()
    {
        Program.Open();
        BuildScene.Open();
    }

    static string Label(string name) => BuildScene.Find(name).GetComponent<UILabel>().text;
    /// <summary>
    /// A button counts as enabled when its BoxCollider is.
    /// </summary>
    static bool On(string name) => BuildScene.Find(name).GetComponent<BoxCollider>().enabled;
    static float Slider => BuildScene.View.Find("Bottom/StepSlider").GetComponent<UISlider>().value;
    /// <summary>
    /// Played is the clip on the model root's Animation; Clip gives its name, a frame range such as
    /// 0-20.
    /// </summary>
    static AnimationClip Played => BuildModelManager.Inst.CurView.Root.GetComponent<Animation>().clip;
    static string Clip => Played.name;

    static void Click(string name)
    {
        Assert.True(BuildScene.Click(BuildScene.Find(name)), name);
        Frames.Run(10);
    }

    [Fact]
    public void OpensAtStepZeroWithStageButtonsAndBars()
    {
        Assert.Empty(Program.Errors);
        // NowStep counts from 1, so step zero shows 1 of 3. Back starts disabled and no mask is
        // present.
        Assert.Equal("1", Label("NowStep"));
        Assert.Equal("3", Label("TotalSteps"));
        Assert.Equal(3, BuildScene.View.Find("Left/Grid").childCount);
        Assert.Equal(3, BuildScene.View.Find("Bottom/StepSlider").Cast<Transform>().Count(t => t.name == "stepBar" && t.gameObject.activeSelf));
        Assert.Equal("0-20", Clip);
        Assert.Equal("stage1", BuildScene.Find("gotexture").GetComponent<UITexture>().mainTexture.name);
        Assert.Equal("background", BuildScene.Find("gobgtexture").GetComponent<UITexture>().mainTexture.name);
        Assert.True(On("Forward"));
        Assert.False(On("Back"));
        Assert.False(BuildScene.Find("mask"));
    }

    [Fact]
    public void StepsFollowForwardBackSliderAndStageButtons()
    {
        Click("Forward");
        // Forward moves the slider to 0.125 and plays 20-40. Confirm has to clear the step's
        // notice before Back works, and Back returns the slider to 0.
        Assert.Equal(0.125f, Slider);
        Assert.Equal("20-40", Clip);
        Click("Confirm");
        Click("Back");
        Assert.Equal(0f, Slider);
        Assert.False(On("Back"));

        // A slider value of 1.5 is clamped to 1, the last step, so Forward turns off and the
        // finish notice shows.
        BuildScene.Command("slider 1.5");
        Assert.Equal(1f, Slider);
        Assert.Equal("40-60", Clip);
        Assert.Equal("3", Label("NowStep"));
        Assert.False(On("Forward"));
        Assert.True(BuildScene.Find("fsNotice").gameObject.activeSelf);
        Assert.Equal("Congratulations!", Label("finishNotice"));

        // Picking stage 2 moves the slider to 3/8, shows step 2, removes the finish notice and
        // swaps the second stage button's sprite.
        BuildScene.Command("stage 2");
        Assert.Equal(3 / 8f, Slider);
        Assert.Equal("2", Label("NowStep"));
        Assert.Null(BuildScene.Find("fsNotice"));
        Assert.Equal("Group 14 Copy@1x", BuildScene.View.Find("Left/Grid").GetChild(1).GetComponent<UISprite>().spriteName);

        // Steps 3 and 0 share the frames 0-20 of different clips: the frame clip must replace the arms one.
        AnimationClip arms = Played;
        BuildScene.Command("stage 1");
        Assert.Equal("0-20", Clip);
        Assert.NotSame(arms, Played);
    }

    [Fact]
    public void NoticesLockNavigationUntilConfirmAndShapesGlow()
    {
        // This step shows a servo notice that disables Forward and Back until Confirm removes it.
        Click("Forward");
        Assert.Equal("Take out the servo with ID 1.", Label("djnotice"));
        Assert.False(On("Forward"));
        Assert.False(On("Back"));
        Click("Confirm");
        Assert.True(On("Forward"));
        Assert.True(On("Back"));
        Assert.Null(BuildScene.Find("djnotice"));

        // The next step shows its guide text, with each line ended by CRLF.
        Click("Forward");
        Assert.Equal("Lead the cable under the frame\r\nKeep it clear of the servo horn\r\n", BuildScene.Find("gllabel").GetComponent<UILabel>().text);

        // At the middle of the slider, servo_1's Star renderer gets a TextureAnim and the Sec-Star
        // texture, and its offset moves once the notice is confirmed.
        BuildScene.Command("slider 0.5");
        Renderer star = BuildModelManager.Inst.CurView.GetPartTrans("servo_1").Find("Group/DP/Star").renderer;
        Assert.NotNull(star.GetComponent<TextureAnim>());
        Assert.Equal("Sec-Star", star.material.mainTexture.name);
        Assert.Equal("Fit the part on the glowing shape of servo 1.", Label("djnotice"));
        Assert.Null(BuildScene.Find("gllabel"));
        Click("Confirm");
        Assert.NotEqual(0f, star.material.mainTextureOffset.x);

        // Leaving that step removes the TextureAnim and restores the Star texture with zero
        // offset.
        Click("Forward");
        Assert.Null(star.GetComponent<TextureAnim>());
        Assert.Equal("Star", star.material.mainTexture.name);
        Assert.Equal(0f, star.material.mainTextureOffset.x);
        Assert.Equal("Please use the Infrared sensor ID 3", Label("djnotice"));
    }

    [Fact]
    public void TogglesFinishAndGuide()
    {
        // JuBu and PartsControl each toggle their panel's alpha between 1 and 0.
        UISprite stage = BuildScene.Find("JuBuStep").GetComponent<UISprite>();
        Assert.Equal(1f, stage.color.a);
        Click("JuBu");
        Assert.Equal(0f, stage.color.a);
        Click("JuBu");
        Assert.Equal(1f, stage.color.a);

        UIWidget parts = BuildScene.Find("PartsStep").GetComponent<UIWidget>();
        Click("PartsControl");
        Assert.Equal(0f, parts.color.a);
        Click("PartsControl");
        Assert.Equal(1f, parts.color.a);

        // Refresh puts the camera back at (0, 5, -10) from wherever it was.
        Transform cam = CamRotateAroundCircle._instance.transform;
        cam.localPosition = new Vector3(9, 9, 9);
        Click("Refresh");
        Assert.Equal(new Vector3(0, 5, -10), cam.localPosition);

        // Confirming the finish at the last step, then hiding and showing, brings the screen back
        // to step zero and clip 0-20 with the model visible.
        BuildScene.Command("slider 1");
        Click("fsConfirm");
        BuildScene.Control.Hide();
        Assert.False(BuildScene.View.gameObject.activeSelf);
        Assert.False(BuildModelManager.Inst.CurView.gameObject.activeSelf);
        BuildScene.Control.Show();
        Assert.True(BuildModelManager.Inst.CurView.gameObject.activeSelf);
        Assert.Equal(0f, Slider);
        Assert.Equal("0-20", Clip);

        // A guide shutdown must enable Return again after it has been disabled.
        BuildScene.Find("Return").GetComponent<BoxCollider>().enabled = false;
        EventMgr.Inst.Trigger(EventID.GuideShutdown, new EventArg());
        Assert.True(On("Return"));
    }
}
