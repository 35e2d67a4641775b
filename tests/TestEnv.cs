/*
 * Starts the game once per test process and gives the tests frame-stepping and window helpers.
 * Boot makes a fresh data folder, points GAME_DATA_DIR at it and makes sure an HTTP server is
 * serving the content folder on loopback port 8765. It then loads the Preload scene and steps
 * frames until the main window opens. Run and RunUntil advance time only in fixed 1/30 s frames.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using ThirdSdk;
using UnityEngine;
using UnityEngine.SceneManagement;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// One booted game per test process, as the host starts it: its own data folder, the content
/// server stand-in on 127.0.0.1:8765, the Preload scene, frames stepped until the lobby is open.
/// </summary>
public static class TestEnv
{
    public const int PORT = 8765;
    public const float FRAME = 1f / 30;
    public static string DataDir { get; private set; }
    /// <summary>The analytics events sent by the start, before any test acts.</summary>
    public static List<string> BootEvents { get; private set; }
    static bool _booted;
    static Process _server;

    public static void Boot()
    {
        if (_booted) return;
        // Set before the work begins, so a failed boot is not attempted again by later tests.
        _booted = true;
        // A GUID in the name gives each test process its own empty folder.
        DataDir = Path.Combine(Path.GetTempPath(), "jigsaw-tests-" + Guid.NewGuid().ToString("N"));
        Directory.CreateDirectory(DataDir);
        Environment.SetEnvironmentVariable("GAME_DATA_DIR", DataDir);
        EnsureContentServer();
        Scenes.Register();
        SceneManager.LoadScene(ScenceName.Preload);
        // Up to 20 s of stepped frames.
        Assert.True(RunUntil(() => WindowManager.IsOpened(WindowId.Main), 20), "the lobby did not open");
        Run(1f);
        // Snapshot taken after one more second of frames, so it holds the start's events only.
        BootEvents = ThirdSDK.inst.sentEvents.Select(e => e.Key).ToList();
    }

    public static T Frame<T>(WindowId id) where T : class
    {
        // Null if the window's content pane is not a T.
        return WindowManager.GetWindow(id).contentPane as T;
    }

    public static void CloseAll(params WindowId[] ids)
    {
        foreach (WindowId id in ids)
            while (WindowManager.IsOpened(id)) WindowManager.Close(id, false);
        Run(0.2f);
    }

    public static void Run(float seconds)
    {
        Engine.Run(seconds, FRAME);
    }

    public static bool RunUntil(Func<bool> done, float maxSeconds = 10)
    {
        // Checks before each step and once more at the end; maxSeconds 2 allows about 60 frames.
        for (float t = 0; t < maxSeconds; t += FRAME)
        {
            if (done()) return true;
            Engine.Step(FRAME);
        }
        return done();
    }

    static bool Listening()
    {
        try
        {
            // A successful connection means something is already listening on the port.
            using (var c = new TcpClient()) { c.Connect("127.0.0.1", PORT); return true; }
        }
        catch (SocketException) { return false; }
    }

    static void EnsureContentServer()
    {
        // A server left running by an earlier process is reused.
        if (Listening()) return;
        _server = Process.Start(new ProcessStartInfo("python3",
            "-m http.server " + PORT + " --bind 127.0.0.1 --directory " + Path.Combine(Engine.rootPath, "stubs", "content"))
        { UseShellExecute = false, RedirectStandardError = true, RedirectStandardOutput = true });
        // Reading stderr keeps the redirected pipe from filling with request logs.
        _server.ErrorDataReceived += (s, e) => { };
        _server.BeginErrorReadLine();
        AppDomain.CurrentDomain.ProcessExit += (s, e) => { try { _server.Kill(); } catch (Exception) { } };
        // Waits up to 100 × 100 ms, 10 s, and goes on even if the port never opens.
        for (int i = 0; i < 100 && !Listening(); i++) System.Threading.Thread.Sleep(100);
    }
}
