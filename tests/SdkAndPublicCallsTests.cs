/*
 * Calls the SDK wrapper classes LyGames, LyAds, LyThread and SdkLoader directly, along with public
 * members the game never calls: the network check, LongLong arithmetic and formatting, the score
 * prompt pool, the prompt dialog and the example config tables. Native output is caught by
 * pointing file descriptor 1 at a temporary file through libc, since that output bypasses Console.
 */
using System;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;
using UnityEngine;
using welvabex;
using Xunit;

/// <summary>The SDK wrapper through the native stand-ins, and the public calls that nothing in the program makes.</summary>
public class SdkAndPublicCallsTests
{
    /// <summary>
    /// Bound to libc.so.6 by name, so these load only where that glibc library exists.
    /// </summary>
    [DllImport("libc.so.6")] static extern int setenv(string p_name, string p_value, int p_overwrite);
    [DllImport("libc.so.6")] static extern int dup(int p_fd);
    [DllImport("libc.so.6")] static extern int dup2(int p_fd, int p_fd2);
    [DllImport("libc.so.6")] static extern int close(int p_fd);

    /// <summary>What the native stand-ins print to standard output while the action runs.</summary>
    static string NativeOut(Action p_action)
    {
        string file = Path.GetTempFileName();
        // A duplicate of descriptor 1 keeps the real stdout; finally points descriptor 1 back at
        // it and closes the duplicate, even if the action throws.
        int saved = dup(1);
        using (FileStream f = new FileStream(file, FileMode.Create))
        {
            dup2((int)f.SafeFileHandle.DangerousGetHandle(), 1);
            try { p_action(); }
            finally { dup2(saved, 1); close(saved); }
        }
        return File.ReadAllText(file);
    }

    [Fact]
    public void LyGamesAndLyAdsAnswerThroughTheStandIn()
    {
        // An overwrite flag of 1 replaces any value already set, so the value getUserId returns is
        // fixed here.
        setenv("WELVABEX_USER_ID", "player-7", 1);
        Assert.Equal("player-7", LyGames.getUserId());
        Assert.Contains("[welvabex] toast 视频在努力加载", NativeOut(() => LyGames.showToast("视频在努力加载")));
        Assert.Equal(new Rect(0, 0, 0, 0), LyGames.getSafeInsets());
        Assert.False(LyGames.isBadWord("x"));
        Assert.Null(LyGames.fetchPromoteAppData("1"));
        bool? confirmed = null;
        LyGames.openExitGame(c => confirmed = c);
        Assert.True(confirmed);

        Assert.False(LyAds.isAdReady("ltzj_reward"));
        bool? opened = null;
        // The close callback throws, so the test fails if an ad that is not ready reports a close.
        LyAds.openAd("ltzj_reward", s => opened = s, r => throw new InvalidOperationException("closed an ad never opened"));
        Assert.False(opened);
    }

    [Fact]
    public void LyThreadPostFromAWorkerRunsOnTheNextFrameAsSdkLoaderUsesIt()
    {
        Game.Reset();
        LyThread.init();
        Thread ranOn = null;
        Thread worker = new Thread(() => LyThread.post(() => ranOn = Thread.CurrentThread));
        worker.Start();
        worker.Join();
        // A post from a worker thread waits for the next engine step, which runs it on the test's
        // thread.
        Assert.Null(ranOn);
        EngineHost.Step(HostProgram.FRAME);
        Assert.Same(Thread.CurrentThread, ranOn);

        // The SDK's init asks for the app thread; its work runs when the posted dispatch does.
        Assert.Contains("[welvabex] sdk ready on app thread", NativeOut(() => { SdkLoader.init(); EngineHost.Step(HostProgram.FRAME); }));
    }

    [Fact]
    public void NetConnectedStateOfAnAddressThatCannotBePinged()
    {
        // The ping of an empty address throws and is caught: 1 with no network up, 5 with a LAN up.
        Assert.Contains(GetNetWorkStatus.GetNetConnectedState(""), new[] { 1, 5 });
    }

    /// <summary>
    /// Left-pads with zeros to 28 characters, maps each character to its digit, then converts the
    /// int array to LongLong, so "1" becomes 27 zeros followed by a 1.
    /// </summary>
    static LongLong N(string p_digits) { return p_digits.PadLeft(28, '0').Select(c => c - '0').ToArray(); }

    [Fact]
    public void LongLongSumsAndShowsUnits()
    {
        // From 1000 up, the text shows one decimal and a unit letter and drops the rest: 1234 × 2
        // = 2468 shows 2.4K, and 11 × 1.5 = 16.5 shows 16.
        Assert.Equal("1.0K", (N("999") + N("1")).ToString());
        Assert.Equal("999", (N("1000") - N("1")).ToString());
        Assert.Equal("2.4K", (N("1234") * 2f).ToString());
        Assert.Equal("16", (N("11") * 1.5f).ToString());
        Assert.Equal("20", ((LongLong)new[] { 1, 0 } * 2f).ToString());   // a short digit array
        Assert.Equal("1.2M", N("1234567").ToString());
        Assert.Equal("12.3T", N("12345678901234").ToString());
        Assert.Equal("1.2Y", N("1234567890123456789012345").ToString());
        Assert.True(N("999") < N("1000"));
        Assert.True(N("1000") > N("999"));
        Assert.False(N("5") > N("5"));
    }

    [Fact]
    public void ScorePromptReturnsToItsPoolAfterItsFadeAndThePromptHides()
    {
        Game.Boot();
        Transform mgr = ScorePromptMgr.Instance.transform;
        // This is the pool's size before any play, so replaying that many prompts must not add a
        // child.
        int pooled = mgr.childCount;
        ScorePromptMgr.Instance.Play(new Vector3(1, 2, 0), 25);
        TMPro.TextMeshPro text = mgr.GetComponentsInChildren<TMPro.TextMeshPro>().Single();
        Assert.Equal("$25", text.text);
        Game.Wait(0.6f);
        Assert.NotEqual(new Vector3(1, 2, 0), text.transform.position);
        Assert.True(text.gameObject.activeSelf);
        // By 1.7 seconds the prompt has faded to zero alpha and is deactivated.
        Game.Wait(1.1f);
        Assert.False(text.gameObject.activeSelf);
        Assert.Equal(0f, text.alpha);
        for (int i = 0; i < pooled; i++) ScorePromptMgr.Instance.Play(Vector3.zero, i);
        Assert.Equal(pooled, mgr.childCount);   // the faded prompt was free again: nothing new was made

        View_prompt.Instance.ShowDialog("Sold");
        Assert.Contains("[view_prompt]\n  text: Sold", HostProgram.Show().Replace("\r", ""));
        // The dialog still shows at 1.4 seconds and is hidden by 1.6.
        Game.Wait(1.4f);
        Assert.True(View_prompt.Instance.gameObject.activeSelf);
        Game.Wait(0.2f);
        Assert.False(View_prompt.Instance.gameObject.activeSelf);
    }

    [Fact]
    public void ConfigExampleRowsById()
    {
        Game.Reset();
        Config_ExampleManager example = new Config_ExampleManager();
        example.LoadData();
        Assert.Equal("example2", example.GetData(2).name);
        // A missing id returns null instead of throwing.
        Assert.Null(example.GetData(4));
        Config_Example2Manager example2 = new Config_Example2Manager();
        example2.LoadData();
        Assert.Equal(20, example2.GetData(2).level);
    }
}
