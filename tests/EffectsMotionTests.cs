/*
 * Checks the motion components by placing them on fresh objects, stepping the simulated host frame
 * by frame, and sampling positions, angles, scales or image alpha into lists. The ranges, extremes
 * and spacing of those samples are then asserted. Angle maps Euler z from 0–360 into −180–180, so
 * a small backward tilt compares as negative. Linear gives an identity curve, so curve-driven
 * motion stays proportional to time. Components whose fields must be set before their enable code
 * runs are added to an inactive object and switched on afterwards.
 */
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

// The effects group's motion effects: wiggle, up-and-down, pulses, white flash, rotation, popup, scrolling background.
public class EffectsMotionTests
{
    /// <summary>
    /// For example, a z of 357 becomes −3, while 3 stays 3.
    /// </summary>
    private static float Angle(Component c) => c.transform.localEulerAngles.z > 180 ? c.transform.localEulerAngles.z - 360 : c.transform.localEulerAngles.z;

    private static AnimationCurve Linear() => new AnimationCurve(new Keyframe(0, 0), new Keyframe(1, 1));

    [Fact]
    public void Motion_WiggleUpDownPulseAndAnimatedObject_StayInTheirRanges()
    {
        UnityHost.Reset();
        // The wiggle must stay within ±5 of (10, 20) and ±3 degrees. More than 100 distinct x
        // samples and extremes past ±2.9 show it moved continuously and reached its full swing
        // within 180 frames.
        var wiggleGo = new GameObject("Wiggle", typeof(RectTransform));
        wiggleGo.transform.localPosition = new Vector3(10, 20, 0);
        wiggleGo.SetActive(false);
        var wiggle = wiggleGo.AddComponent<ConstantWiggleMovement>();
        wiggle.curve = Linear();
        wiggle.movementTime = 1;
        wiggle.rotationTime = 1;
        wiggleGo.SetActive(true);
        // With moveLimit 2 the expected peaks are about ±1, reached within 180 frames at speed
        // 0.1.
        var upDown = Scene.Add<MoveUpAndDown>("UpDown", ("moveLimit", 2f), ("speed", 0.1f));
        var pulseGo = new GameObject("Pulse");
        pulseGo.transform.localScale = new Vector3(2, 2, 2);
        pulseGo.SetActive(false);
        var pulse = pulseGo.AddComponent<PulseButton>();
        pulse.DoOnEnable = true;
        pulse.stepSize = 1;
        // The pulse starts from a scale of 2, but the samples expect it to move between about 1
        // and 1.5.
        pulseGo.SetActive(true);
        var animated = Scene.Add<AnimatedGameObject>("Animated");
        var mirrored = new GameObject("Mirrored");
        mirrored.transform.localScale = new Vector3(-1, 1, 1);
        mirrored.AddComponent<AnimatedGameObject>();

        var xs = new List<float>(); var ys = new List<float>(); var angles = new List<float>(); var upY = new List<float>(); var pulses = new List<float>();
        for (int i = 0; i < 180; i++)
        {
            UnityHost.Frame();
            xs.Add(wiggleGo.transform.localPosition.x);
            ys.Add(wiggleGo.transform.localPosition.y);
            angles.Add(Angle(wiggle));
            upY.Add(upDown.transform.localPosition.y);
            pulses.Add(pulseGo.transform.localScale.x);
        }
        Assert.All(xs, x => Assert.InRange(x, 5, 15));
        Assert.All(ys, y => Assert.InRange(y, 15, 25));
        Assert.All(angles, a => Assert.InRange(a, -3.01f, 3.01f));
        Assert.True(xs.Distinct().Count() > 100 && angles.Max() > 2.9f && angles.Min() < -2.9f);
        Assert.InRange(upY.Max(), 1f, 1.11f);
        Assert.InRange(upY.Min(), -1.11f, -1f);
        Assert.InRange(pulses.Max(), 1.5f, 1.52f);
        Assert.InRange(pulses.Min(), 0.98f, 1.02f);
        // Uses Time.time after the last frame, so it checks the scale set in that same frame: x
        // shrinks while y grows by sin(5t)·0.5.
        var offset = Mathf.Sin(Time.time * 5) * 0.5f;
        Assert.Equal(1 - offset, animated.transform.localScale.x, 4);
        Assert.Equal(1 + offset, animated.transform.localScale.y, 4);
        // The mirrored object follows the same curve but keeps its negative x.
        Assert.Equal(-animated.transform.localScale.x, mirrored.transform.localScale.x, 4);

        // Disabling puts the scale back; enabling again restarts one pulse, not two.
        pulseGo.SetActive(false);
        Assert.Equal(2, pulseGo.transform.localScale.x);
        pulseGo.SetActive(true);
        var before = pulseGo.transform.localScale.x;
        UnityHost.Frame();
        // With stepSize 1 and a 1/60-second frame, one running pulse changes scale by 1/60. Two
        // overlapping pulses would change it by twice that.
        Assert.Equal(1f / 60, System.Math.Abs(pulseGo.transform.localScale.x - before), 4);
    }

    [Fact]
    public void PulseWhite_FlashFadesWaitsAndLoopsAtTheSamePace_StopEndsIt()
    {
        UnityHost.Reset();
        var button = new GameObject("Button");
        // The button is scaled to 2, so Flash's bump to 2.1 is five percent.
        button.transform.localScale = new Vector3(2, 2, 2);
        var go = new GameObject("White");
        go.transform.SetParent(button.transform);
        go.SetActive(false);
        var white = go.AddComponent<PulseWhite>();
        white.flash = go.AddComponent<Image>();
        go.SetActive(true);
        UnityHost.Frame();
        Assert.Equal(0, white.flash.color.a);

        white.Flash();
        Assert.Equal(2.1f, button.transform.localScale.x, 4);
        var alpha = Enumerable.Range(0, 260).Select(i => { UnityHost.Frame(); return white.flash.color.a; }).ToList();
        // Each IndexOf searches from the previous hit, finding the first fade-out, the next full
        // flash, then its fade-out.
        int zero1 = alpha.IndexOf(0), one2 = alpha.IndexOf(1, zero1), zero2 = alpha.IndexOf(0, one2);
        // Frames 45–55 put the first fade at under a second. The 80 zero frames are the wait, and
        // the second fade must take as long as the first.
        Assert.InRange(zero1, 45, 55);
        Assert.All(alpha.Skip(zero1).Take(80), a => Assert.Equal(0, a));
        Assert.InRange(one2 - zero1, 95, 110);
        Assert.InRange(zero2 - one2, 45, 55);

        // Stop must clear the flash and return the button to its own scale of 2.
        white.Stop();
        UnityHost.Run(3f);
        Assert.Equal(0, white.flash.color.a);
        Assert.Equal(2, button.transform.localScale.x);
    }

    [Fact]
    public void Rotation_PerFrame_Paused_Limits_FixedUpdate_AndSmoothing()
    {
        UnityHost.Reset();
        var free = Scene.Add<RotateAroundSelfMovement>("Free");
        var stopsWhenPaused = Scene.Add<RotateAroundSelfMovement>("Paused", ("rotateWhenPaused", false));
        var limited = Scene.Add<RotateAroundSelfMovement>("Limited", ("UseLimits", true), ("minAngle", -20f), ("maxAngle", 20f));
        var fixedStep = Scene.Add<RotateAroundSelfMovement>("Fixed", ("useFixedUpdate", true), ("speed", 60f));
        var smooth = Scene.Add<RotateAroundSelfMovement>("Smooth", ("useFixedUpdate", true), ("speed", 60f),
            ("UseLimits", true), ("minAngle", -90f), ("maxAngle", 90f), ("smoothingForAngles", true), ("time", 1f));
        // At speed 60 a full-speed frame adds 1 degree. A reading of 0.7–0.8 means smoothing
        // starts the rotation slower.
        UnityHost.Frame();
        Assert.InRange(Angle(smooth), 0.7f, 0.8f); // starts at three quarters of full speed
        UnityHost.Run(5f / 60);
        // Six frames (0.1 s) have passed. Free turned 30 degrees; the fixed-update one at 60
        // degrees per second turned 6.
        Assert.Equal(30, Angle(free), 2);
        Assert.Equal(30, Angle(stopsWhenPaused), 2);
        Assert.Equal(6, Angle(fixedStep), 2);

        // With timeScale 0, the free one keeps turning (30 → 60) while rotateWhenPaused = false
        // holds at 30.
        Time.timeScale = 0;
        UnityHost.Run(6f / 60);
        Assert.Equal(60, Angle(free), 2);
        Assert.Equal(30, Angle(stopsWhenPaused), 2);
        Time.timeScale = 1;

        var angles = Enumerable.Range(0, 100).Select(i => { UnityHost.Frame(); return Angle(limited); }).ToList();
        // The limited rotation must cross ±20 but overshoot by no more than about 5 degrees.
        Assert.All(angles, a => Assert.InRange(a, -25.1f, 25.1f));
        Assert.True(angles.Max() > 20 && angles.Min() < -20);
    }

    [Fact]
    public void RandomPopup_KeepsOrHidesItsChildByTheDraw()
    {
        UnityHost.Reset();
        // Percentage 100 always keeps the child and −1 always hides it, so the draw's outcome is
        // fixed.
        foreach (var (percentage, shown) in new[] { (100f, true), (-1f, false) })
        {
            var go = new GameObject("Popup");
            new GameObject("Child").transform.SetParent(go.transform);
            go.SetActive(false);
            go.AddComponent<RandomPopup>().percentage = percentage;
            go.SetActive(true);
            Assert.Equal(shown, go.transform.GetChild(0).gameObject.activeSelf);
            // The draw repeats on each enable: with 100 a previously hidden child comes back.
            go.GetComponent<RandomPopup>().percentage = 100;
            go.SetActive(false);
            go.SetActive(true);
            Assert.True(go.transform.GetChild(0).gameObject.activeSelf);
        }
    }

    [Fact]
    public void ProgressionBackground_GlidesWithTheScroll_ReturnsHome_AndANewFollowStopsTheReturn()
    {
        UnityHost.Reset();
        var go = new GameObject("Background");
        go.transform.position = new Vector3(0, 3, 0);
        new GameObject("Circles").transform.SetParent(go.transform);
        var art = new GameObject("Art");
        // The 200-unit-high sprite sets the travel: scroll at 1 gives y = −100 and scroll at 0.5
        // gives −50.
        art.AddComponent<SpriteRenderer>().sprite = new Sprite { rect = new Rect(0, 0, 50, 200) };
        art.transform.SetParent(go.transform);
        go.SetActive(false);
        var bg = go.AddComponent<ProgressionBackground>();
        UnityHost.Set(bg, "ScrollingCurve", Linear());
        go.SetActive(true);
        var scroll = Scene.Add<ScrollRect>("Scroll");
        scroll.verticalNormalizedPosition = 1;
        UnityHost.Frame();

        // The background glides rather than jumps: after 0.1 s it is only partway from 3 toward
        // −100.
        bg.InitProgressionBackground(scroll);
        UnityHost.Run(0.1f);
        Assert.InRange(go.transform.position.y, -99, 2);
        UnityHost.Run(2f);
        Assert.Equal(-100, go.transform.position.y, 2);
        scroll.verticalNormalizedPosition = 0.5f;
        UnityHost.Run(2f);
        Assert.Equal(-50, go.transform.position.y, 2);

        // ResetPosition restores the exact starting position, (0, 3, 0).
        bg.ResetPosition();
        UnityHost.Run(2f);
        Assert.Equal(new Vector3(0, 3, 0), go.transform.position);

        // Following again one frame into a return must cancel it. A later snap back to y = 3 would
        // fail the final check.
        bg.InitProgressionBackground(scroll);
        UnityHost.Run(0.5f);
        bg.ResetPosition();
        UnityHost.Frame();
        bg.InitProgressionBackground(scroll);
        UnityHost.Frame();
        Assert.True(go.transform.position.y < -10); // the return ended without its snap home
    }
}
