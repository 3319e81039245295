using UnityEngine;
using Xunit;

public class MenuTests : Play
{
	[Fact]
	public void LogoLoadsMainMenuAfterTwelveSeconds()
	{
		Start("Logo", "wait 11.9");
		Assert.DoesNotContain("level MainMenu", Printed);
		Do("wait 0.2");
		Assert.Contains("level MainMenu", Printed);
	}

	[Fact]
	public void ProgressScrollsThenMainMenuLoads()
	{
		Start("MyLogo", "wait 1");
		float offset = Get<Renderer>("Progress").material.offset.x;
		Do("wait 2");
		Assert.True(Get<Renderer>("Progress").material.offset.x > offset + 1.9f);
		Assert.DoesNotContain("level MainMenu", Printed);
		Do("wait 3.1");
		Assert.Contains("level MainMenu", Printed);
	}

	[Fact]
	public void BannerHandsItsSettingsToTheAdService()
	{
		Start("MainMenu", "wait 0.02");
		AdmobBanner banner = Get<AdmobBanner>("Banner");
		Assert.Contains($"ad {banner.publisherId} {banner.testDevice} {banner.refreshRate}", Printed);
	}
}
