/*
 * Checks two switches on the hidden panel, which Panel opens from a freshly reset Host with an
 * empty startup scene and output sent to a new StringWriter. Clicking "Unlock progress" must leave
 * the product unpurchased. Clicking the button named by the product id toggles the purchase on and
 * off. "Enable Music" toggles the music group's mute.
 */
using System.IO;
using OBTAVEL;
using OBTAVEL.IAP;
using UnityEngine;
using Xunit;

public class HiddenPanelTests
{
	const string Sku = "com.example.carnivalapp.full";

	// The hidden panel on a bare main menu: 8 taps on the hidden target, then the password.
	static void Panel()
	{
		Host.Reset();
		Host.Out = new StringWriter();
		Host.RegisterScene("startup", () => { });
		Host.RegisterScene("main_menu", () => new GameObject("Logo", typeof(RectTransform)).AddComponent<HiddenInformation>());
		Host.Start("main_menu");
		GameObject logo = GameObject.Find("Logo");
		for (int i = 0; i < 8; i++) Host.Click(logo);
		Host.Type("1606");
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
