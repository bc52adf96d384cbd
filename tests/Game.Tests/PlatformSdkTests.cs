/*
 * Checks the platform SDK's command pattern inside a GameRun. A command is built, given a callback
 * and executed, and its answer only arrives once Engine.Step pumps the bridge, so each SDK test
 * steps once before asserting. CreateMember wraps that sequence for tests that need members as
 * fixtures. The other tests cover a friend request reaching a globally registered callback, and a
 * screen recording start that fails with a not-available exception. The last test opens a
 * privacy-policy takeover that ends only after later frames have run.
 */
using Evsarix;
using Evsarix.Membership;
using Evsarix.Messaging;
using Evsarix.Screenrecorder;
using UnityEngine;
using Xunit;

namespace Game.Tests
{
    /// <summary>The platform SDK's commands through the bridge to the device stand-in and back, and a
    /// takeover that a settings button opens.</summary>
    public class PlatformSdkTests
    {
        /// <summary>
        /// Returns null if the create callback did not fire during the single Step.
        /// </summary>
        static Member CreateMember(string identityId)
        {
            Member created = null;
            Members.create(new Identity(identityId, "FACEBOOK"), new MemberProfile("Player"))
                .setCallback(new ICreateMemberCallbackDelegates((member, context, exception) => created = member))
                .execute();
            // Without this step the callback has not run and created is still null.
            Engine.Step();
            return created;
        }

        [Fact]
        public void CreateMemberCommandAnswersThroughItsCallback()
        {
            using (new GameRun())
            {
                Member member = null;
                EvsarixException error = null;
                int calls = 0;
                Members.create(new Identity("player-1", "FACEBOOK"), new MemberProfile("Player"))
                    .setCallback(new ICreateMemberCallbackDelegates((m, context, exception) => { member = m; error = exception; calls++; }))
                    .execute();
                // A call count of zero right after execute shows the command queues its answer
                // rather than calling back synchronously.
                Assert.Equal(0, calls);
                Engine.Step();
                // One Step delivers exactly one callback.
                Assert.Equal(1, calls);
                Assert.Null(error);
                Assert.False(string.IsNullOrEmpty(member.getMemberId()));
                Assert.Equal("Player", member.getProfile().getName());
            }
        }

        [Fact]
        public void SentFriendRequestReachesTheRegisteredCallback()
        {
            using (new GameRun())
            {
                Member player = CreateMember("player-1");
                player.asCurrent().execute();
                Member friend = CreateMember("friend-1");
                FriendRequestMessage received = null;
                EvsarixException error = null;
                // The callback is registered through Callbacks.add rather than on the command, so
                // the answer must reach it through the global registration.
                Callbacks.add(new ISendFriendRequestMessageCallbackDelegates((message, outboxMessage, context, exception) => { received = message; error = exception; }));

                FriendRequestMessage sent = FriendRequestMessages.send(new MemberTarget(friend)).execute();
                Engine.Step();
                Assert.Null(error);
                // The sent and received messages are matched by object id, not by reference.
                Assert.Equal(sent.GetObjectId(), received.GetObjectId());
            }
        }

        [Fact]
        public void StartScreenRecordingAnswersThatTheDeviceHasNoRecorder()
        {
            using (new GameRun())
            {
                EvsarixException error = null;
                int calls = 0;
                ScreenRecorders.startRecording()
                    .setMicrophoneEnabled(true)
                    .setCallback(new IStartScreenRecordingCallbackDelegates((context, exception) => { error = exception; calls++; }, null))
                    .execute();
                Engine.Step();
                Assert.Equal(1, calls);
                Assert.IsType<ScreenRecorderNotAvailableException>(error);
                // After the failed start, no recording is reported as running.
                Assert.False(ScreenRecorders.isRecording());
            }
        }

        [Fact]
        public void PrivacyPolicyTakeoverEndsOnLaterFrames()
        {
            using (var run = new GameRun())
            {
                // A short run first lets the game finish its start before the takeover is
                // requested.
                run.Run(0.2f);
                PluginWrapper.Instance.ShowPrivacyPolicy();
                // The takeover has not ended in the same frame it was shown.
                Assert.False(PluginWrapper.Instance.IsTakeoverEnd);
                // RunUntil returns false if the condition does not hold within 5 seconds.
                Assert.True(run.RunUntil(() => PluginWrapper.Instance.IsTakeoverEnd, 5f));
            }
        }
    }
}
