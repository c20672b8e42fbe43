using System.IO;
using OBTAVEL;
using OBTAVEL.IAP;
using UnityEngine;
using Xunit;

public class HiddenPanelTests
{
	const string Sku = "com.example.carnivalapp.full";

	// The main menu with the hidden tap target, tapped `taps` times; returns what the engine prints.
	static StringWriter Menu(int taps)
	{
		Host.Reset();
		var output = new StringWriter();
		Host.Out = output;
		Host.RegisterScene("startup", () => { });
		Host.RegisterScene("main_menu", () => new GameObject("Logo", typeof(RectTransform)).AddComponent<HiddenInformation>());
		Host.Start("main_menu");
		GameObject logo = GameObject.Find("Logo");
		for (int i = 0; i < taps; i++) Host.Click(logo);
		return output;
	}

	static void Panel()
	{
		Menu(8);
		Host.Type("1606");
	}

	[Fact]
	public void EightTapsAskThePasswordAndOnly1606OpensThePanel()
	{
		Menu(7);
		Assert.Null(GameObject.Find("AccessWindow"));
		StringWriter output = Menu(8);
		Host.Type("1234");
		Assert.NotNull(GameObject.Find("AccessWindow"));
		Assert.Null(GameObject.Find("HiddenInfo"));
		Host.Type("1606");
		Assert.Null(GameObject.Find("AccessWindow"));
		Assert.NotNull(GameObject.Find("HiddenInfo"));
		Assert.Contains("Rating:<b>Not popular</b>", output.ToString());
	}

	[Fact]
	public void OnlyTheProductToggleMarksItPurchased()
	{
		Panel();
		Host.Click(GameObject.Find("Unlock progress"));
		Assert.False(BillingManagerBase.IsProductPurchased(Sku));
		Host.Click(GameObject.Find(Sku));
		Assert.True(BillingManagerBase.IsProductPurchased(Sku));
		Host.Click(GameObject.Find(Sku));
		Assert.False(BillingManagerBase.IsProductPurchased(Sku));
	}

	[Fact]
	public void EnableMusicTogglesTheMusicMute()
	{
		Panel();
		Host.Click(GameObject.Find("Enable Music"));
		Assert.True(AudioController.GetGroup(StreamGroup.MUSIC).IsMuted());
		Host.Click(GameObject.Find("Enable Music"));
		Assert.False(AudioController.GetGroup(StreamGroup.MUSIC).IsMuted());
	}
}
