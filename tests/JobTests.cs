/*
 * Drives the scene through Program.Do as typed commands and checks the state line it returns
 * against patterns. The scene is built once for the class, and each test instance first brings the
 * character back to Stand. Every Do runs frames of 0.02 s, so waits add up frame by frame.
 */
using System.IO;
using UnityEngine;
using Xunit;
using static Program;

public class JobTests
{
	static JobTests()
	{
		Scene();
	}

	// The stand-in is static: the state starts as Stand from its first second, with nothing pending.
	public JobTests()
	{
		// ButtonsScaleWithDpi sets dpi to 160, and tests run in no fixed order, so dpi is reset
		// here before the clicks.
		Screen.dpi = 0;
		Do("click 750 40");
		Do("wait 2.1");
		Do("click 750 40");
	}

	[Fact]
	public void StandStopsMusicAndPlaysStand()
	{
		Do("click 750 100");
		Do("wait 1.1");
		Assert.Matches("^Stand time [.0-9]+ speed 1 playing True music \\w+ False$", Do("click 750 40"));
		Do("click 750 100");
		Do("click 750 40");
		Assert.EndsWith("False", Do("wait 1.1"));
	}

	[Fact]
	public void DanceStartsWithMusicAfterOneSecond()
	{
		Assert.Matches("^Dance time 0.00 .* music \\w+ False$", Do("click 750 100"));
		// The click ran one frame and this wait ran 45, about 0.92 s in all, so the music has not
		// started yet; the next 0.2 s brings it to about 1.12 s.
		Assert.Matches("^Dance time 0.00 .* music \\w+ False$", Do("wait 0.9"));
		Assert.Matches("^Dance time 0.0[1-9] speed 1 playing True music \\w+ True$", Do("wait 0.2"));
	}

	[Theory]
	[InlineData(160, "Intro1")]
	[InlineData(220, "Intro2")]
	[InlineData(280, "Win")]
	public void PoseButtonsPlayTheirPose(int y, string pose)
	{
		Do("click 750 " + y);
		Assert.Matches("^" + pose + " time 0.0[1-9] speed 1 playing True", Do("wait 1.1"));
		Do("click 750 " + y);
		Do("wait 0.5");
		Do("click 750 100");
		Assert.StartsWith("Dance time 0.00", Do("wait 0.6"));
	}

	[Fact]
	public void ButtonsScaleWithDpi()
	{
		Assert.StartsWith("Stand ", Do("click 730 78"));
		Screen.dpi = 160;
		// At dpi 160 the buttons move, so this point no longer changes the state, while 730,78,
		// which left Stand unchanged at dpi 0, now hits Dance.
		Assert.StartsWith("Stand ", Do("click 760 84"));
		Assert.StartsWith("Dance ", Do("click 730 78"));
	}

	[Fact]
	public void PoseIsHeldBackwardThenForward()
	{
		Do("click 750 160");
		Do("wait 1.1");
		Assert.Matches("^Intro1 time 0.9[0-9] speed -0.3 playing True", Do("wait 2.1"));
		Assert.Matches("^Intro1 time 0.9[0-9] speed 0.3 playing True", Do("wait 0.5"));
		Do("wait 0.6");
		Do("click 750 40");
		Assert.Matches(" speed 1 ", Do("wait 0.5"));
	}

	[Fact]
	public void DanceLoopsThroughStand()
	{
		Do("click 750 100");
		Do("wait 10.7");
		// Stopped, so that the loop must start it again.
		musicPlay.audio.Stop();
		Assert.Matches("^Dance time 0.00 .* playing True music \\w+ False$", Do("wait 0.1"));
		Assert.Matches("^Dance time 0.0[0-9] speed 1 playing True music \\w+ True$", Do("wait 1"));
		Do("wait 9.5");
		Do("click 750 40");
		Assert.EndsWith("False", Do("wait 1"));
	}

	[Fact]
	public void PlaySoundPlaysTheGivenClip()
	{
		Assert.EndsWith("music beat True", Do("play beat"));
	}

	[Fact]
	public void SnapWritesAScreenSizedPng()
	{
		Application.persistentDataPath = Directory.CreateTempSubdirectory().FullName;
		Do("snap");
		string[] files = Directory.GetFiles(Application.persistentDataPath);
		Assert.Single(files);
		Assert.Matches(@"test_\d{4}-\d\d-\d\d_\d\d-\d\d-\d\d\.png$", files[0]);
		byte[] png = File.ReadAllBytes(files[0]);
		// PNG header bytes 16 to 23 hold the width and height as big-endian integers, so this
		// expects an 800 by 480 image.
		Assert.Equal(new byte[] { 0, 0, 3, 32, 0, 0, 1, 224 }, png[16..24]);
	}
}
