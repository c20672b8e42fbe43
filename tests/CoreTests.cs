/*
 * Tests the game's core helpers: audio groups and playback, delayed calls, list shuffling,
 * external link views and a type check. Each test starts a freshly reset game on an empty scene
 * and reads what the engine prints.
 */
using System.Collections;
using System.Collections.Generic;
using System.IO;
using OBTAVEL;
using OBTAVEL.Audio;
using DG.Tweening;
using UnityEngine;
using Xunit;

public class CoreTests
{
	/// <summary>
	/// An empty script that exists only to run coroutines, which need a MonoBehaviour on an active
	/// object.
	/// </summary>
	class Runner : MonoBehaviour { }

	class View : IExternalLinkView
	{
		/// <summary>
		/// Records every Show call in order, so a test can check how often the view was shown or
		/// hidden and with which value.
		/// </summary>
		public List<bool> shown = new List<bool>();
		public bool IsStatic => false;
		public void Show(bool show) => shown.Add(show);
	}

	// A fresh game started on an empty scene; returns what the engine prints.
	static StringWriter Start()
	{
		Host.Reset();
		var output = new StringWriter();
		Host.Out = output;
		Host.RegisterScene("startup", () => { });
		Host.Start("startup");
		return output;
	}

	[Fact]
	public void VoiceWaitHoldsCoroutineForClipLength()
	{
		StringWriter output = Start();
		bool done = false;
		new GameObject("r").AddComponent<Runner>().StartCoroutine(Say(() => done = true));
		// The wait has to end between 1.9 and 2.1 seconds, which is where the clip's length puts
		// it.
		Host.Wait(1.9f);
		Assert.False(done);
		Host.Wait(0.2f);
		Assert.True(done);
		Assert.Contains("sound: pp - I can manage for 5 minutes", output.ToString());
	}

	static IEnumerator Say(System.Action then)
	{
		// Yielding Wait() holds the coroutine until the voice clip ends, so then runs only after
		// the clip has finished.
		yield return AudioController.Play("pp - I can manage for 5 minutes").Group(StreamGroup.VOICE).Wait();
		then();
	}

	[Fact]
	public void MutedMusicIsReportedAndNotPlayed()
	{
		StringWriter output = Start();
		// Muting through AudioController shows in Common's group checks and is stored in
		// PlayerPrefs under the group name followed by "Muted".
		AudioController.GetGroup(StreamGroup.MUSIC).Mute(true);
		Assert.True(Common.IsGroupSettingsMuted(StreamGroup.MUSIC));
		Assert.False(Common.IsGroupSettingsMuted(StreamGroup.VOICE));
		Assert.True(Common.IsMusicLikeGroup(StreamGroup.MUSIC));
		Assert.False(Common.IsMusicLikeGroup(StreamGroup.FX));
		AudioController.GetGroup(StreamGroup.FX).Volume = 0.25f;
		Assert.Equal(0.25f, Common.GetGroupVolume(StreamGroup.FX));
		Assert.False(Common.IsSoloGroup(StreamGroup.FX));
		// PlaySound still returns 1 on the muted MUSIC group, yet no sound line is printed.
		Assert.Equal(1f, AudioController.PlaySound("CheckoutBeep", StreamGroup.MUSIC));
		Assert.DoesNotContain("sound:", output.ToString());
		Assert.Equal(1, PlayerPrefs.GetInt("MUSICMuted"));
	}

	[Fact]
	public void LoopsPlayWithIntervalsUntilStopped()
	{
		StringWriter output = Start();
		// Eight loops are asked for, but Stop after 2.5 seconds leaves only two beeps. The five
		// further seconds show that none play after Stop.
		PlayingSound beep = AudioController.Play("CheckoutBeep").Intervals(0, 1).Loops(8).Start();
		Host.Wait(2.5f);
		beep.Stop();
		Host.Wait(5f);
		Assert.Equal(2, output.ToString().Split("sound: CheckoutBeep").Length - 1);
	}

	[Fact]
	public void DelayedCallsReplaceAndDropWithTheirOwner()
	{
		Start();
		int calls = 0;
		var owner = new GameObject("o");
		System.Action call = () => calls++;
		// Invoking the same call with the same owner a second time replaces the first, so it runs
		// once. The other call's owner is destroyed before its delay ends, which drops that call,
		// so calls ends at 1 rather than 2 or 12.
		DelayedCallHandler.Invoke(this, call, 1, false, true);
		DelayedCallHandler.Invoke(this, call, 1, false, true);
		DelayedCallHandler.Invoke(owner, () => calls += 10, 1);
		Object.Destroy(owner);
		Host.Wait(1.5f);
		Assert.Equal(1, calls);
	}

	[Fact]
	public void ShuffleCopyKeepsElementsAndLinkShowsView()
	{
		Start();
		var list = new List<int> { 1, 2, 3, 4, 5, 6 };
		// Passing true makes the shuffle return a new list. Sorting the copy then checks that it
		// holds the same six elements.
		List<int> copy = Utils.Shuffle(list, true);
		Assert.NotSame(list, copy);
		copy.Sort();
		Assert.Equal(list, copy);
		var view = new View();
		ExternalLinksManager.AddLink(view);
		ExternalLinksManager.DeleteLink(view);
		// AddLink shows the view once and DeleteLink calls Show no further, so exactly one true is
		// recorded.
		Assert.Equal(new[] { true }, view.shown);
	}

	[Fact]
	public void SameOrSubclassCountsTheTypeItself()
	{
		// The check holds for the type itself as well as for a base type, and it fails from a base
		// type to a derived one.
		Assert.True(typeof(AudioController).IsSameOrSubclassOf(typeof(AudioControllerBase)));
		Assert.True(typeof(AudioController).IsSameOrSubclassOf(typeof(AudioController)));
		Assert.False(typeof(AudioControllerBase).IsSameOrSubclassOf(typeof(AudioController)));
	}
}
