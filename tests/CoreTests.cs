/*
 * Unit checks for the shared services: message dispatch, the chained voice player, the delayed
 * callback, the random index helpers, JSON config loading, and the audio manager's effects and
 * background track. TestConfig is the target type for ConfigManagerByJson, and its public fields
 * are filled from the Config/test resource. Each class relies on the EngineTest constructor having
 * reset the engine, PlayerPrefs and the listeners first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Xunit;

public class TestConfig
{
    public string name;
    public int count;
    public string[] tags;
}

public class MessageCenterTests : EngineTest
{
    [Fact]
    public void HandlersRunInOrderUntilRemovedOrCleared()
    {
        List<string> calls = new List<string>();
        // first is kept in a variable so that the same delegate can be passed to
        // RemoveMsgListener.
        MessageCenter.DelMessageDelivery first = e => calls.Add("first " + e.Key);
        MessageCenter.AddMsgListener("Hit", first);
        MessageCenter.AddMsgListener("Hit", e => calls.Add("second " + e.Key));
        MessageCenter.DispatchMessage("Hit", new MessageEntity("a"));
        MessageCenter.RemoveMsgListener("Hit", first);
        MessageCenter.DispatchMessage("Hit", new MessageEntity("b"));
        MessageCenter.DispatchMessage("Unknown", new MessageEntity("c"));
        MessageCenter.ClearMsgListener();
        MessageCenter.DispatchMessage("Hit", new MessageEntity("d"));
        // Handlers run in the order they were added. After removal only the second one answers b.
        // An unknown key calls nothing, and after ClearMsgListener, d reaches no handler.
        Assert.Equal(new[] { "first a", "second a", "second b" }, calls);
    }

    [Fact]
    public void TheNameAloneReachesTheHandlerWithNoEntity()
    {
        // got starts non-null, so the final Assert.Null shows that the handler ran and received
        // null.
        MessageEntity got = new MessageEntity("unset");
        MessageCenter.AddMsgListener("ShowMoreGameItem", e => got = e);
        MessageCenter.DispatchMessage("ShowMoreGameItem");
        Assert.Null(got);
    }
}

public class VoiceManagerTests : EngineTest
{
    VoiceManager Voices()
    {
        // One frame runs after the component is added, and the instance is read only after that
        // frame.
        new GameObject("VoiceManager").AddComponent<VoiceManager>();
        Engine.Frame();
        return VoiceManager.Instance;
    }

    [Fact]
    public void AChainPlaysEachClipForItsLengthThenFinishes()
    {
        VoiceManager voices = Voices();
        voices.PlayVoices(new[] { "59", "60", "61" });
        // At 0.08 s only 59 has sounded. At 0.28 s the chain is still running, and by 0.38 s all
        // three have sounded and IsFinishEffect is true.
        Frames(0.08f);
        Assert.Equal(new[] { "sound: 59" }, Engine.Lines.Where(l => l.StartsWith("sound")));
        Frames(0.2f);
        Assert.False(voices.IsFinishEffect);
        Frames(0.1f);
        Assert.Equal(new[] { "sound: 59", "sound: 60", "sound: 61" }, Engine.Lines.Where(l => l.StartsWith("sound")));
        Assert.True(voices.IsFinishEffect);
    }

    [Fact]
    public void AnUnknownNameEndsTheChain()
    {
        VoiceManager voices = Voices();
        voices.PlayVoices(new[] { "59", "没有这个", "60" });
        Frames(1);
        // The unknown name stops the chain at that point: 60 never plays, yet IsFinishEffect
        // becomes true.
        Assert.Equal(new[] { "sound: 59" }, Engine.Lines.Where(l => l.StartsWith("sound")));
        Assert.True(voices.IsFinishEffect);
    }

    [Fact]
    public void StopDelayCallVoicesEndsTheChain()
    {
        VoiceManager voices = Voices();
        voices.PlayVoices(new[] { "59", "60" });
        Frames(0.04f);
        voices.StopDelayCallVoices();
        Frames(1);
        Assert.Equal(new[] { "sound: 59" }, Engine.Lines.Where(l => l.StartsWith("sound")));
        // Unlike an unknown name, stopping the chain leaves IsFinishEffect false.
        Assert.False(voices.IsFinishEffect);
    }
}

public class HelperTests : EngineTest
{
    [Fact]
    public void WaitToDoSomethingCallsBackAfterItsDelay()
    {
        bool done = false;
        SingletonMono<WaitToDoSomething>.Instance.WaitForTimeToDo(0.5f, () => done = true);
        // With a 0.5 s delay, the callback has not run at 0.46 s but has run by 0.52 s.
        Frames(0.46f);
        Assert.False(done);
        Frames(0.06f);
        Assert.True(done);
    }

    [Fact]
    public void IndexRandomNumGivesEachValueOnce()
    {
        // The upper bound 7 is excluded, so 2 to 6 each come once, in any order. GetRandom(6)
        // gives five distinct values from 0 to 5.
        Assert.Equal(new[] { 2, 3, 4, 5, 6 }, IndexRandomNum2.GetIndexRandomNum(2, 7).OrderBy(i => i));
        int[] five = IndexRandomNum2.GetRandom(6);
        Assert.Equal(5, five.Distinct().Count());
        Assert.All(five, i => Assert.InRange(i, 0, 5));
    }

    [Fact]
    public void ConfigManagerParsesItsJsonResources()
    {
        TestConfig config = ConfigManagerByJson.AnalysisJson<TestConfig>("Config/test");
        Assert.Equal("牙刷", config.name);
        Assert.Equal(3, config.count);
        Assert.Equal(new[] { "a", "b" }, config.tags);
        // A missing resource throws exactly Exception, because Assert.Throws rejects subclasses.
        // An empty path returns null instead.
        Assert.Throws<Exception>(() => ConfigManagerByJson.AnalysisJson<TestConfig>("Config/missing"));
        Assert.Null(ConfigManagerByJson.AnalysisJson<TestConfig>(""));
    }
}

public class AudioManagerTests : EngineTest
{
    static AudioSource Source(string clip)
    {
        // Finds the one source whose clip has the given name. Single throws if none or several
        // match.
        return Singleton<AudioManager>.Instance.GetComponents<AudioSource>().Single(s => s.clip != null && s.clip.name == clip);
    }

    [Fact]
    public void EffectsPlayAndALoopingOneStopsOnStopEffect()
    {
        AudioManager audio = Singleton<AudioManager>.Instance;
        audio.PlayEffect("按钮");
        audio.PlayEffect("火", true);
        audio.PlayEffect("没有这个");
        Assert.True(Printed("sound: 按钮"));
        Assert.True(Printed("sound: 火"));
        // After one second the one-shot 按钮 has stopped, while the looping 火 keeps playing until
        // StopEffect is called.
        Frames(1);
        Assert.False(Source("按钮").isPlaying);
        Assert.True(Source("火").isPlaying);
        audio.StopEffect("火");
        Assert.False(Source("火").isPlaying);
    }

    [Fact]
    public void PlayBGMChangesTheTrack()
    {
        AudioManager audio = Singleton<AudioManager>.Instance;
        audio.PlayBGM("BGM3");
        audio.PlayBGM("遮罩BGM");
        Frames(1);
        AudioSource[] looping = audio.GetComponents<AudioSource>().Where(s => s.isPlaying).ToArray();
        // Playing a second track leaves only that track's source playing.
        Assert.Single(looping);
        Assert.Equal("遮罩BGM", looping[0].clip.name);
    }
}
