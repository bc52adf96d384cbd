// An example of the platform SDK's public calls (src/Evsarix: membership, messaging, screen recording), which no game
// code calls: run by the host's `example sdk`. Each command goes to the device stand-in, which answers on the next
// frame through the command's callback; the example prints what each callback brings back.
using System;
using System.Collections.Generic;
using System.Linq;
using Evsarix;
using Evsarix.Membership;
using Evsarix.Messaging;
using Evsarix.Screenrecorder;
using UnityEngine;

public static class SdkExample
{
    public static void Run()
    {
        Member player = Create("player-1", "Player"), friend = Create("friend-1", "Friend");

        // A mistake the SDK checks: a profile update while no member is current.
        try
        {
            UpdateMemberProfileCommand update = Members.updateProfile(new MemberProfile("New name"));
            update.validate();
            update.execute();
        }
        catch (EvsarixException e)
        {
            Print("update profile: refused", e);
        }

        player.asCurrent()
            .setCallback(new IChangeCurrentMemberCallbackDelegates((member, context, exception) =>
                Print("set current member: " + member?.getMemberId(), exception)))
            .execute();
        Engine.Step();

        Members.find().setMemberIds(new List<string> { player.getMemberId(), friend.getMemberId() })
            .setCallback(new IFindMembersCallbackDelegates((members, more, context, exception) =>
                Print("find members: " + string.Join(", ", members.Select(m => m.getMemberId() + " " + m.getProfile().getName())), exception)))
            .execute();
        Engine.Step();

        // A sent friend request answers through the callback registered for it.
        Callbacks.add(new ISendFriendRequestMessageCallbackDelegates((message, outboxMessage, context, exception) =>
            Print("send friend request to " + friend.getMemberId() + ": message " + message?.GetObjectId(), exception)));
        FriendRequestMessages.send(new MemberTarget(friend)).execute();
        Engine.Step();

        ScreenRecorders.startRecording().setMicrophoneEnabled(true)
            .setCallback(new IStartScreenRecordingCallbackDelegates((context, exception) =>
                Print("start screen recording: recording " + ScreenRecorders.isRecording(), exception), null))
            .execute();
        Engine.Step();
    }

    static Member Create(string identityId, string name)
    {
        Member created = null;
        Members.create(new Identity(identityId, Identity.Provider.Facebook), new MemberProfile(name))
            .setCallback(new ICreateMemberCallbackDelegates((member, context, exception) =>
            {
                created = member;
                Print("create member " + name + ": " + member?.getMemberId(), exception);
            }))
            .execute();
        Engine.Step();
        return created;
    }

    static void Print(string answer, EvsarixException exception = null)
    {
        Console.WriteLine("[sdk] " + answer + (exception == null ? "" : ", error " + exception.GetType().Name + ": " + exception.Message));
    }
}
