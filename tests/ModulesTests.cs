/*
 * Checks two SrpEngine.Modules pieces through the player loop. SRPScheduler runs delayed actions,
 * and tasks posted from other threads, during its frame update. NetClient exchanges messages, each
 * prefixed with a 4-byte length, with a local TCP server. Both facts step one frame before using
 * the module so that the engine is started first.
 */
using System;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using SrpEngine.Modules;
using UnityEngine;
using Xunit;

public class SchedulerTests : PlayerTest
{
    [Fact]
    public void RunsDelayedActionsAndTasksPostedFromOtherThreadsOnItsUpdate()
    {
        PlayerLoop.RunFrame(); // starts the engine through its [RuntimeInitializeOnLoadMethod]
        int next = 0, later = 0, posted = 0;
        SRPScheduler.Instance.Delay(() => next++);
        SRPScheduler.Instance.Delay(() => later++, 0.5f);
        // PostTask is called from a pool thread and Wait ensures the call has returned. posted
        // still being 0 shows that the action was queued, not run on that thread.
        Task.Run(() => SRPScheduler.Instance.PostTask(() => posted = Thread.CurrentThread.ManagedThreadId)).Wait();
        Assert.Equal(0, posted);

        PlayerLoop.RunFrame();
        Assert.Equal(1, next);
        // After one frame the posted action has run on the thread that stepped the frame, and the
        // zero-delay action has run once.
        Assert.Equal(Environment.CurrentManagedThreadId, posted);
        Assert.Equal(0, later);

        var until = Time.realtimeSinceStartup + 0.6f;
        // Frames are stepped for 0.6 s of real time, past the 0.5 s delay, sleeping 20 ms between
        // frames. next staying at 1 shows that a delayed action is not repeated.
        while (Time.realtimeSinceStartup < until) { Thread.Sleep(20); PlayerLoop.RunFrame(); }
        Assert.Equal(1, later);
        Assert.Equal(1, next);
    }
}

public class NetClientTests : PlayerTest
{
    [Fact]
    public void SendsAndReceivesFramedMessagesOverTcp()
    {
        PlayerLoop.RunFrame();
        var listener = Shared.Listen(out int port);
        var server = Task.Run(() =>
        {
            // The server reads a 4-byte length, then exactly that many body bytes, and answers in
            // the same framing.
            using var peer = listener.AcceptTcpClient();
            var stream = peer.GetStream();
            var head = new byte[4];
            stream.ReadExactly(head, 0, 4);
            var body = new byte[BitConverter.ToUInt32(head, 0)];
            stream.ReadExactly(body, 0, body.Length);
            // The body {5, 0, 1, 2, 3} keeps its first two bytes replaced by 7, 0 and the rest
            // reversed, giving {7, 0, 3, 2, 1}.
            var reply = new byte[] { 7, 0 }.Concat(body.Skip(2).Reverse()).ToArray();
            stream.Write(BitConverter.GetBytes((uint)reply.Length).Concat(reply).ToArray());
            stream.Flush();
            return body;
        });

        var client = new NetClient();
        bool? connected = null;
        bool sent = false;
        byte[] received = null;
        client.ReceiveEvent += (buf, len) => received = buf.Take(len).ToArray();
        // Receiving starts only from the connect callback, after the connection result is known.
        client.Connect("127.0.0.1", port, false, ok => { connected = ok; client.StartReceive(); });
        // Frames are stepped until a reply arrives. The message is sent once, on the first step
        // after a successful connect.
        Shared.RunUntil(() => received != null, () =>
        {
            if (connected == true && !sent) { client.SendMsg(new byte[] { 5, 0, 1, 2, 3 }); sent = true; }
        });
        listener.Stop();

        Assert.True(connected);
        Assert.Equal(new byte[] { 5, 0, 1, 2, 3 }, server.Result);
        Assert.Equal(new byte[] { 7, 0, 3, 2, 1 }, received);
        client.Disconnect();
    }
}
