/*
 * Drives the logo, main menu and stage selection scenes through command strings and checks what
 * they log, show and save. Each test names a scene and a list of steps, then compares logged
 * lines, textures, sizes, positions and saved prefs with expected values. Later steps in a test
 * run on the state the earlier steps left.
 */
using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void LogoLoadsMainMenuAfterTwelveSeconds()
	{
		// The 11.9 and 0.2 second waits bracket the twelve-second mark, so the main menu must load
		// between 11.9 and 12.1 seconds.
		Start("Logo", "wait 11.9");
		Assert.DoesNotContain("level MainMenu", Printed);
		Do("wait 0.2");
		Assert.Contains("level MainMenu", Printed);
	}

	[Fact]
	public void ProgressScrollsThenMainMenuLoads()
	{
		Start("MyLogo", "wait 1");
		// The offset is read after one second, so the check covers only the next two seconds: it
		// must grow by 2, about one unit per second, within 0.05.
		float offset = Get<Renderer>("Progress").material.offset.x;
		Do("wait 2");
		Near(offset + 2, Get<Renderer>("Progress").material.offset.x, 0.05f);
		Assert.DoesNotContain("level MainMenu", Printed);
		Do("wait 3.1");
		Assert.Contains("level MainMenu", Printed);
	}

	[Fact]
	public void MainMenuIsSizedAndItsButtonsTiltAndTouchWork()
	{
		// At 1600 by 960 the play button must be 480 by 160, that is 0.3 of the width and one
		// sixth of the height.
		Do("screen 1600 960");
		Start("MainMenu", "move GreenBean -0.6768128 0.7469702 2", "tap 800 480");
		Near(480, Get<GUITexture>("PlayBtn").pixelInset.width);
		Near(160, Get<GUITexture>("PlayBtn").pixelInset.height);
		// The tap at the screen centre must leave the menu page showing.
		Assert.True(Get("MenuPage").active);
		Assert.Equal(new Vector3(-0.6768128f, 0.7469702f, 0), Pos("GreenBean"));
		// A 0.5 tilt must move the bean right of -0.6 within 0.2 seconds while z stays 0.
		Do("tilt 0.5 0 0", "wait 0.2");
		Assert.True(Pos("GreenBean").x > -0.6f);
		Assert.Equal(0, Pos("GreenBean").z);
		AudioSource music = Get<AudioSource>("MyCamera");
		Do("tap PlayBtn");
		Assert.False(music.isPlaying);
		Assert.Contains("level SelectionList", Printed);
		Do("load MainMenu", "tap ExitBtn");
		Assert.True(Engine.quit);
		Assert.Contains("quit", Printed);
	}

	[Fact]
	public void BannerHandsItsSettingsToTheAdService()
	{
		Start("MainMenu");
		AdmobBanner banner = Get<AdmobBanner>("Banner");
		Assert.Contains($"ad {banner.publisherId} {banner.testDevice} {banner.refreshRate}", Printed);
	}

	[Fact]
	public void OpenTilesShowTheirRecordAndLoadTheirStage()
	{
		// Tile2 starts closed, so tapping it must not load any stage.
		Start("SelectionList", "tap Tile2");
		Assert.Equal(("open", "closed"), (Texture("Tile1"), Texture("Tile2")));
		Assert.Equal(23, Pref("MaxStage"));
		Assert.DoesNotContain("level Stage", Printed);
		Do("tap Tile1");
		Assert.Contains("play select1", Printed);
		Assert.Contains("level Stage001", Printed);
		Assert.Equal((3, 1), (Pref("SeedNum"), Pref("CurrentStageIndex")));
		// Unlocking up to stage 7 and saving a record for stage 2 lets the reloaded list show that
		// tile's score and two of its three stars.
		Prefs(("CurrentMaxStageIndex", 7), ("Score002", 1234), ("StarNum002", 2));
		Do("load SelectionList");
		// Tile digits put the tens first: stage 2 shows 0 then 2, and 123 shows 2 then 3 with the
		// hundreds dropped.
		Assert.Equal(("digit0", "digit2"), (Texture("Tile2Digit0"), Texture("Tile2Digit1")));
		Assert.Equal("1234", Get<GUIText>("Tile2Score").text);
		Assert.Equal(new[] { true, true, false }, Shown("Tile2Star", 3));
		Do("send Tile2 SetStage 123");
		Assert.Equal(("digit2", "digit3"), (Texture("Tile2Digit0"), Texture("Tile2Digit1")));
		Assert.Equal("closed", Texture("Tile8"));
		Do("tap Tile7");
		Assert.Contains("level Stage007", Printed);
	}
}
