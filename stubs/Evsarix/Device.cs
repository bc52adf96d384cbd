// Stand-in for the Evsarix SDK's native side: the Java bridge classes that JniHelper calls, and the membership and
// messaging service behind them, kept in memory. A call "name___Return_Params" on "evsarix.bridge.<pkg>.<Class>Bridge"
// creates native objects (constructors, factories), stores and reads their fields (set/add/get), validates and
// executes commands. An executed command answers on a later frame through its callback proxy (the C# CallbackProxy
// registered under "evsarix.bridge.<pkg>.<Callback>Proxy"): Invoke(method, [callbackType, callbackId, results...,
// context, exception]). Values cross as the bridge's JSON (Evsarix.Bridge.JsonHelper).
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;
using Evsarix.Messaging;
using Evsarix.Unity;

namespace Evsarix.Bridge.Impl
{
    internal static class Device
    {
        sealed class NativeObject
        {
            public readonly long Id;
            public readonly string Package;
            public readonly string Name;
            public readonly Dictionary<string, object> Fields = new Dictionary<string, object>();

            public NativeObject(long id, string package, string name)
            {
                Id = id;
                Package = package;
                Name = name;
            }

            public string NativeClass => "evsarix.android." + Package + "." + Name;

            public object this[string field]
            {
                get
                {
                    object value;
                    return Fields.TryGetValue(field, out value) ? value : null;
                }
                set { Fields[field] = value; }
            }
        }

        /// <summary>A JSON value kept as its text (a callback context, cargo, a descriptor).</summary>
        sealed class JsonText
        {
            public readonly string Text;

            public JsonText(string text)
            {
                Text = text;
            }
        }

        /// <summary>A native exception: its class (under evsarix.android) and message.</summary>
        sealed class Failure
        {
            public readonly string NativeClass;
            public readonly string Message;

            public Failure(string nativeClass, string message)
            {
                NativeClass = "evsarix.android." + nativeClass;
                Message = message;
            }
        }

        /// <summary>How a command answers: its callback interface and method, a check, and what it does.</summary>
        sealed class Command
        {
            public readonly string Callback;
            public readonly string Method;
            public readonly Func<NativeObject, Failure> Check;
            public readonly Func<NativeObject, object[]> Run;
            public readonly object[] Failed;

            public Command(string callback, string method, Func<NativeObject, Failure> check, Func<NativeObject, object[]> run, params object[] failed)
            {
                Callback = callback;
                Method = method;
                Check = check;
                Run = run;
                Failed = failed;
            }
        }

        static readonly Dictionary<long, NativeObject> objects = new Dictionary<long, NativeObject>();
        static long lastId;
        static readonly Dictionary<string, AndroidJavaProxy> proxies = new Dictionary<string, AndroidJavaProxy>();
        static readonly List<NativeObject> members = new List<NativeObject>();
        static readonly List<NativeObject> communities = new List<NativeObject>();
        static readonly List<NativeObject> friendRequests = new List<NativeObject>();
        static NativeObject currentMember;

        internal static void RegisterProxy(string javaClass, AndroidJavaProxy proxy)
        {
            proxies[javaClass] = proxy;
        }

        internal static void Reset()
        {
            objects.Clear();
            members.Clear();
            communities.Clear();
            friendRequests.Clear();
            currentMember = null;
        }

        internal static object CallStatic(string bridgeClass, string method, object[] args, Type replyType)
        {
            Dispatcher.Touch();
            string[] path = bridgeClass.Split('.');
            string package = path[2];
            string cls = path[3].Substring(0, path[3].Length - "Bridge".Length);
            int split = method.IndexOf("___", StringComparison.Ordinal);
            string name = method.Substring(0, split);
            string[] signature = method.Substring(split + 3).Split('_');
            string ret = signature[0];
            string[] parameters = signature.Skip(1).ToArray();
            NativeObject self = args.Length > 0 && args[0] is ObjectId id ? Find(id.value) : null;
            object[] values = args.Skip(self != null ? 1 : 0).Select(Decode).ToArray();

            if (ret.Length == 0)
            {
                Failure failure;
                NativeObject created = Construct(package, cls, parameters, values, out failure);
                return replyType == typeof(string) ? Wrapped(created == null ? null : (object)created.Id, failure) : (object)(created == null ? 0L : created.Id);
            }
            switch (name)
            {
                case "validate":
                    Command command;
                    return Wrapped(null, commands.TryGetValue(self.Name, out command) && command.Check != null ? command.Check(self) : null);
                case "execute":
                    return Reply(Execute(self), replyType);
                case "toJson":
                    var json = new JsonText(ToJson(self).ToString(Formatting.None));
                    return cls == "Identity" ? Reply(json, replyType) : Wrapped(json, null);
                case "parse":
                    return ParseIdentities(values[0] as JsonText);
                case "getManagerId":
                    return Wrapped((self["Manager"] as NativeObject)?["MemberId"], null);
                case "getCurrent":
                    return Reply(currentMember, replyType);
                case "isCurrent":
                    return currentMember != null && self == currentMember;
                case "getText":
                    return self["Text"] ?? values[0];
                case "getCargo":
                    return Reply(self["Cargo"] ?? new JsonText("{}"), replyType);
            }
            if (name.StartsWith("get", StringComparison.Ordinal) || name.StartsWith("is", StringComparison.Ordinal))
            {
                string field = name.Substring(name[0] == 'g' ? 3 : 2);
                string key = values.Length == 1 ? field + ":" + values[0] : field;
                // A service's own query (no object, e.g. ScreenRecorders.isRecording) finds nothing set: false, 0, null.
                return Reply(self?[key] ?? self?[ret], replyType);
            }
            if ((name.StartsWith("set", StringComparison.Ordinal) || name.StartsWith("add", StringComparison.Ordinal)) && (ret == cls || ret == "void"))
            {
                string field = name.Substring(3);
                string key = values.Length == 2 ? field + ":" + values[0] : field;
                object value = values[values.Length - 1];
                if (name[0] == 'a')
                {
                    var list = new List<object>(self[key] as List<object> ?? self[parameters.Last()] as List<object> ?? new List<object>());
                    list.AddRange(value as List<object> ?? new List<object> { value });
                    value = list;
                }
                self[key] = value;
                return ret == "void" ? null : Reply(self, replyType);
            }
            // A factory: a new object of the returned class holding the object it was asked of and the arguments.
            NativeObject made = New(package, ret);
            if (self != null)
            {
                made[self.Name] = self;
            }
            for (int i = 0; i < parameters.Length && parameters.Length == values.Length; i++)
            {
                made[parameters[i]] = values[i];
            }
            return Reply(made, replyType);
        }

        // ------------------------------------------------------------------ objects and values

        static NativeObject New(string package, string name)
        {
            var o = new NativeObject(++lastId, package, name);
            objects[o.Id] = o;
            return o;
        }

        static NativeObject Find(long id)
        {
            NativeObject o;
            return objects.TryGetValue(id, out o) ? o : null;
        }

        static NativeObject Construct(string package, string cls, string[] parameters, object[] values, out Failure failure)
        {
            failure = null;
            NativeObject o = New(package, cls);
            switch (cls)
            {
                case "Identity":
                    if (parameters[0] == "JSONObject")
                    {
                        JObject json = values[0] is JsonText text ? JObject.Parse(text.Text) : new JObject();
                        o["IdentityId"] = (string)json["identityId"];
                        o["Provider"] = (string)json["provider"];
                    }
                    else
                    {
                        o["IdentityId"] = values[0];
                        o["Provider"] = values[1] is string provider ? provider : new[] { "GOOGLEPLUS", "FACEBOOK", "TINYID", "SINA_WEIBO" }[Convert.ToInt32(values[1])];
                    }
                    if (o["IdentityId"] == null || o["Provider"] == null)
                    {
                        failure = new Failure("EvsarixException", "Invalid identity json is supplied. At least one of identityId and provider is missing in the given JSONObject");
                        return null;
                    }
                    break;
                case "MemberProfile":
                case "CommunityProfile":
                    o["Name"] = values[0];
                    break;
                case "MemberTarget":
                case "CommunityTarget":
                    o[cls == "MemberTarget" ? "Member" : "Community"] = values[0];
                    o["Type"] = (int)(cls == "MemberTarget" ? AddressType.Member : AddressType.Community);
                    o["InstallId"] = values.ElementAtOrDefault(1);
                    o["App"] = values.ElementAtOrDefault(2);
                    break;
                default:
                    // The acknowledgment constructors: (JSONObject cargo, the message).
                    o["Cargo"] = values[0];
                    o["Message"] = values[1];
                    break;
            }
            return o;
        }

        /// <summary>An argument as it arrived: JSON text becomes objects, lists and kept JSON; the rest stays.</summary>
        static object Decode(object arg)
        {
            var text = arg as string;
            if (text == "null")
            {
                return null;
            }
            if (text != null && text.Length > 0 && (text[0] == '{' || text[0] == '['))
            {
                try
                {
                    return FromJson(JToken.Parse(text));
                }
                catch (JsonException)
                {
                }
            }
            return arg;
        }

        static object FromJson(JToken token)
        {
            switch (token.Type)
            {
                case JTokenType.Object:
                    return token["objectId"] != null && token["nativeClass"] != null ? Find((long)token["objectId"]) : (object)new JsonText(token.ToString(Formatting.None));
                case JTokenType.Array:
                    return token.Select(FromJson).ToList();
                case JTokenType.Null:
                    return null;
                default:
                    return ((JValue)token).Value;
            }
        }

        static JToken ToToken(object value)
        {
            switch (value)
            {
                case null:
                    return JValue.CreateNull();
                case NativeObject o:
                    return new JObject { ["nativeClass"] = o.NativeClass, ["objectId"] = o.Id };
                case JsonText json:
                    return JToken.Parse(json.Text);
                case List<object> list:
                    return new JArray(list.Select(ToToken));
                default:
                    return JToken.FromObject(value);
            }
        }

        /// <summary>A value in the form the caller's CallStatic&lt;T&gt; takes: text (raw or JSON) or a number.</summary>
        static object Reply(object value, Type replyType)
        {
            if (replyType == typeof(void))
            {
                return null;
            }
            if (replyType == typeof(string))
            {
                return value == null || value is string ? value : ToToken(value).ToString(Formatting.None);
            }
            return value == null ? Activator.CreateInstance(replyType) : Convert.ChangeType(value, replyType);
        }

        /// <summary>A reply that carries a value or a native exception.</summary>
        static string Wrapped(object value, Failure failure)
        {
            var reply = failure == null
                ? new JObject { ["kind"] = "Value", ["value"] = ToToken(value) }
                : new JObject { ["kind"] = "Exception", ["exception"] = Exception(failure) };
            return reply.ToString(Formatting.None);
        }

        static JObject Exception(Failure failure)
        {
            return new JObject { ["nativeClass"] = failure.NativeClass, ["message"] = failure.Message };
        }

        static JObject ToJson(NativeObject o)
        {
            var json = new JObject();
            foreach (KeyValuePair<string, object> field in o.Fields.Where(f => f.Value is string || (f.Value != null && f.Value.GetType().IsPrimitive)))
            {
                json[char.ToLowerInvariant(field.Key[0]) + field.Key.Substring(1)] = JToken.FromObject(field.Value);
            }
            return json;
        }

        static string ParseIdentities(JsonText json)
        {
            var identities = new List<object>();
            JObject parsed = json == null ? new JObject() : JObject.Parse(json.Text);
            foreach (JToken entry in parsed.Properties().SelectMany(p => p.Value as JArray ?? new JArray()))
            {
                if ((string)entry["identityId"] == null || (string)entry["provider"] == null)
                {
                    return Wrapped(null, new Failure("EvsarixException", "Unable to convert json to Identity. It might be malformed."));
                }
                NativeObject identity = New("membership", "Identity");
                identity["IdentityId"] = (string)entry["identityId"];
                identity["Provider"] = (string)entry["provider"];
                identities.Add(identity);
            }
            return Wrapped(identities, null);
        }

        // ------------------------------------------------------------------ commands

        /// <summary>Runs a command and posts its answer to its callback proxy; gives what execute returns.</summary>
        static object Execute(NativeObject command)
        {
            Command row;
            if (!commands.TryGetValue(command.Name, out row))
            {
                DebugUtil.Log("no native command " + command.NativeClass);
                return null;
            }
            Failure failure = row.Check == null ? null : row.Check(command);
            object[] results = failure == null ? row.Run(command) : row.Failed;

            int callbackId = Convert.ToInt32(command["Callback"] ?? 0);
            bool invokeAll = Convert.ToBoolean(command["InvokeAllCallbacks"] ?? false);
            int callbackType = callbackId == 0 ? CallbackCenter.Registered : invokeAll ? CallbackCenter.InlineAndRegistered : CallbackCenter.Inline;
            var args = new List<object> { callbackType, callbackId };
            args.AddRange(results.Select(r => r is bool ? r : r == null ? null : ToToken(r).ToString(Formatting.None)));
            args.Add(Reply(command["CallbackContext"], typeof(string)));
            args.Add(failure == null ? null : Exception(failure).ToString(Formatting.None));
            string proxyName = "evsarix.bridge." + command.Package + "." + row.Callback + "Proxy";
            Dispatcher.Post(() =>
            {
                AndroidJavaProxy proxy = Proxy(proxyName);
                if (proxy == null)
                {
                    DebugUtil.Log("no callback proxy " + proxyName);
                    return;
                }
                proxy.Invoke(row.Method, args.ToArray());
            });
            // Sending commands return the sent message or acknowledgment (the outbox copy).
            return results.FirstOrDefault() as NativeObject;
        }

        /// <summary>The proxy for a Java class name; the SDK's proxies register when built, so all are built once.</summary>
        static AndroidJavaProxy Proxy(string javaClass)
        {
            AndroidJavaProxy proxy;
            if (!proxies.TryGetValue(javaClass, out proxy))
            {
                foreach (Type t in AppDomain.CurrentDomain.GetAssemblies().SelectMany(JsonHelper.LoadableTypes))
                {
                    if (!t.IsAbstract && IsCallbackProxy(t) && t.GetConstructor(Type.EmptyTypes) != null && !proxies.Values.Any(p => p.GetType() == t))
                    {
                        Activator.CreateInstance(t);
                    }
                }
                proxies.TryGetValue(javaClass, out proxy);
            }
            return proxy;
        }

        static bool IsCallbackProxy(Type type)
        {
            for (Type t = type.BaseType; t != null; t = t.BaseType)
            {
                if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(CallbackProxy<>))
                {
                    return true;
                }
            }
            return false;
        }

        static readonly Dictionary<string, Command> commands = new Dictionary<string, Command>
        {
            ["CreateMemberCommand"] = new Command("CreateMemberCallback", "onCreateMember", c => NeedIdentity(c) ?? Untaken(c["Identity"] as NativeObject, null),
                c => new object[] { NewMember(c["Identity"] as NativeObject, c["MemberProfile"] as NativeObject) }, (object)null),
            ["FindOrCreateMemberCommand"] = new Command("FindOrCreateMemberCallback", "onFindOrCreateMember", NeedIdentity, FindOrCreateMember, null, false),
            ["FindMembersCommand"] = new Command("FindMembersCallback", "onFindMembers", null, FindMembers, null, null),
            ["SetCurrentMemberCommand"] = new Command("ChangeCurrentMemberCallback", "onChangeCurrentMember", null,
                c => new object[] { currentMember = c["Member"] as NativeObject }, (object)null),
            ["UnsetCurrentMemberCommand"] = new Command("ChangeCurrentMemberCallback", "onChangeCurrentMember", null,
                c => new object[] { currentMember = null }, (object)null),
            ["LinkIdentityCommand"] = new Command("LinkIdentityCallback", "onLinkIdentity", c => NeedCurrent() ?? NeedIdentity(c) ?? Untaken(c["Identity"] as NativeObject, currentMember),
                c => Done(() => List(currentMember, "Identities").Add(c["Identity"]))),
            ["UnlinkIdentityCommand"] = new Command("UnlinkIdentityCallback", "onUnlinkIdentity", c => NeedCurrent() ?? NeedIdentity(c) ?? Linked(c["Identity"] as NativeObject),
                c => Done(() => List(currentMember, "Identities").RemoveAll(i => SameIdentity((NativeObject)i, c["Identity"] as NativeObject)))),
            ["UpdateMemberProfileCommand"] = new Command("UpdateMemberProfileCallback", "onUpdateMemberProfile",
                c => NeedCurrent() ?? (c["MemberProfile"] == null ? new Failure("membership.EmptyProfileException", "The profile is empty") : null),
                c => Done(() => currentMember["Profile"] = c["MemberProfile"])),
            ["FindFriendsCommand"] = new Command("FindFriendsCallback", "onFindFriends", null,
                c => new object[] { members.Where(m => List(c["Member"] as NativeObject, "Friends").Contains(m["MemberId"])).Cast<object>().ToList(), null }, null, null),
            ["RemoveFriendsCommand"] = new Command("RemoveFriendsCallback", "onRemoveFriends", c => NeedCurrent(),
                c => Done(() => List(currentMember, "Friends").RemoveAll(id => List(c, "String").Contains(id)))),
            ["FindInstalledAppsCommand"] = new Command("FindInstalledAppsCallback", "onFindInstalledApps", null,
                c => new object[] { new List<object>(), null }, null, null),
            ["CreateCommunityCommand"] = new Command("CreateCommunityCallback", "onCreateCommunity", c => NeedCurrent(), CreateCommunity, (object)null),
            ["FindCommunitiesCommand"] = new Command("FindCommunitiesCallback", "onFindCommunities", null,
                c => new object[] { communities.Where(k => List(c, "String").Count == 0 || List(c, "String").Contains(k["CommunityId"])).Cast<object>().ToList(), null }, null, null),
            ["FindMemberCommunitiesCommand"] = new Command("FindMemberCommunitiesCallback", "onFindMemberCommunities", null,
                c => new object[] { communities.Where(k => List(k, "Members").Contains(c["Member"])).Cast<object>().ToList(), null }, null, null),
            ["FindCommunityMembersCommand"] = new Command("FindCommunityMembersCallback", "onFindCommunityMembers", Alive,
                c => new object[] { List(Community(c), "Members").ToList(), null }, null, null),
            ["AddCommunityMembersCommand"] = new Command("AddCommunityMembersCallback", "onAddCommunityMembers", Managed,
                c => Done(() => List(Community(c), "Members").AddRange(Members(c).Except(List(Community(c), "Members"))))),
            ["RemoveCommunityMembersCommand"] = new Command("RemoveCommunityMembersCallback", "onRemoveCommunityMembers", Managed,
                c => Done(() => List(Community(c), "Members").RemoveAll(m => Members(c).Contains(m) && m != Community(c)["Manager"]))),
            ["ChangeCommunityManagerCommand"] = new Command("ChangeCommunityManagerCallback", "onChangeCommunityManager", Managed, ChangeManager, (object)null),
            ["UpdateCommunityProfileCommand"] = new Command("UpdateCommunityProfileCallback", "onUpdateCommunityProfile", Managed,
                c => new object[] { UpdateProfile(Community(c), c["CommunityProfile"]) }, (object)null),
            ["LeaveCommunityCommand"] = new Command("LeaveCommunityCallback", "onLeaveCommunity", CanLeave,
                c => Done(() => List(Community(c), "Members").Remove(currentMember))),
            ["RemoveCommunityCommand"] = new Command("RemoveCommunityCallback", "onRemoveCommunity", Managed,
                c => Done(() => communities.Remove(Community(c)))),
            ["SendFriendRequestCommand"] = new Command("SendFriendRequestMessageCallback", "onSendFriendRequestMessage",
                c => NeedCurrent() ?? (c["SendableAddress"] == null ? new Failure("EvsarixException", "No target address") : null), SendFriendRequest, null, null),
            ["FindFriendRequestMessagesCommand"] = new Command("FindFriendRequestMessagesCallback", "onFindFriendRequestMessage", null,
                c => new object[] { friendRequests.Where(m => List(c, "MessageIds").Count == 0 || List(c, "MessageIds").Contains(m["MessageId"])).Cast<object>().ToList() }, (object)null),
            ["SendFriendRequestAcknowledgmentCommand"] = new Command("SendFriendRequestAcknowledgmentCallback", "onSendFriendRequestAcknowledgment", null,
                c => Acknowledge(c, "FriendRequestMessage", "FriendRequestAcknowledgment"), null, null),
            ["FindCommunityActivityMessagesCommand"] = new Command("FindCommunityActivityMessagesCallback", "onFindCommunityActivityMessages", null,
                c => new object[] { new List<object>() }, (object)null),
            ["SendCommunityActivityAcknowledgmentCommand"] = new Command("SendCommunityActivityAcknowledgmentCallback", "onSendCommunityActivityAcknowledgment", null,
                c => Acknowledge(c, "CommunityActivityMessage", "CommunityActivityAcknowledgment"), null, null),
            // The device has no screen recorder.
            ["StartScreenRecordingCommand"] = new Command("StartScreenRecordingCallback", "onStartRecording", c => NoRecorder, null),
            ["StopScreenRecordingCommand"] = new Command("StopScreenRecordingCallback", "onStopRecording", c => NoRecorder, null),
            ["PreviewScreenRecordingCommand"] = new Command("PreviewScreenRecordingCallback", "onFailPreview", c => NoRecorder, null),
            ["DiscardScreenRecordingPreviewCommand"] = new Command("DiscardScreenRecordingPreviewCallback", "onDiscardPreview", c => NoRecorder, null),
        };

        static Failure NoRecorder => new Failure("screenrecorder.ScreenRecorderNotAvailableException", "This device has no screen recorder");

        static NativeObject UpdateProfile(NativeObject community, object profile)
        {
            community["Profile"] = profile;
            return community;
        }

        static object[] Done(Action action)
        {
            action();
            return new object[0];
        }

        static List<object> List(NativeObject o, string field)
        {
            if (!(o?[field] is List<object> list))
            {
                list = new List<object>();
                if (o != null)
                {
                    o[field] = list;
                }
            }
            return list;
        }

        static NativeObject Community(NativeObject command)
        {
            return command["Community"] as NativeObject;
        }

        /// <summary>The members a community command names (a list, or one member).</summary>
        static List<object> Members(NativeObject command)
        {
            object value = command["Members"] ?? command["Member"];
            return value as List<object> ?? new List<object> { value };
        }

        static bool SameIdentity(NativeObject a, NativeObject b)
        {
            return a != null && b != null && (string)a["IdentityId"] == (string)b["IdentityId"] && (string)a["Provider"] == (string)b["Provider"];
        }

        static NativeObject MemberWith(NativeObject identity)
        {
            return members.FirstOrDefault(m => List(m, "Identities").Any(i => SameIdentity((NativeObject)i, identity)));
        }

        static Failure NeedCurrent()
        {
            return currentMember == null ? new Failure("membership.CurrentMemberNotFoundException", "No current member is set") : null;
        }

        static Failure NeedIdentity(NativeObject command)
        {
            return command["Identity"] == null ? new Failure("membership.IdentityNotFoundException", "No identity is given") : null;
        }

        static Failure Untaken(NativeObject identity, NativeObject owner)
        {
            NativeObject other = MemberWith(identity);
            return other != null && other != owner ? new Failure("membership.IdentityAlreadyTakenException", "The identity belongs to " + other["MemberId"]) : null;
        }

        static Failure Linked(NativeObject identity)
        {
            return MemberWith(identity) != currentMember ? new Failure("membership.IdentityNotFoundException", "The identity is not linked to the current member") : null;
        }

        static Failure Alive(NativeObject command)
        {
            return communities.Contains(Community(command)) ? null : new Failure("membership.CommunityNotFoundException", "The community does not exist");
        }

        static Failure Managed(NativeObject command)
        {
            return NeedCurrent() ?? Alive(command)
                ?? (Community(command)["Manager"] != currentMember ? new Failure("membership.CommunityManageDeniedException", "Only the community's manager may do this") : null);
        }

        static Failure CanLeave(NativeObject command)
        {
            return NeedCurrent() ?? Alive(command)
                ?? (!List(Community(command), "Members").Contains(currentMember) || Community(command)["Manager"] == currentMember
                    ? new Failure("membership.CommunityLeaveDeniedException", "The current member cannot leave this community") : null);
        }

        static NativeObject NewMember(NativeObject identity, NativeObject profile)
        {
            NativeObject member = New("membership", "Member");
            member["MemberId"] = "member-" + member.Id;
            member["Profile"] = profile;
            member["Identities"] = new List<object> { identity };
            member["Friends"] = new List<object>();
            members.Add(member);
            return member;
        }

        static object[] FindOrCreateMember(NativeObject command)
        {
            NativeObject found = MemberWith(command["Identity"] as NativeObject);
            if (found != null)
            {
                return new object[] { found, false };
            }
            NativeObject profile = command["MemberProfile"] as NativeObject;
            if (profile != null)
            {
                profile["Age"] = command["Age"] ?? profile["Age"];
                profile["Gender"] = command["Gender"] ?? profile["Gender"];
            }
            return new object[] { NewMember(command["Identity"] as NativeObject, profile), true };
        }

        static object[] FindMembers(NativeObject command)
        {
            List<object> ids = List(command, "MemberIds");
            List<object> identities = List(command, "Identities");
            var found = members.Where(m => ids.Count + identities.Count == 0 || ids.Contains(m["MemberId"])
                || identities.Any(i => List(m, "Identities").Any(own => SameIdentity((NativeObject)own, (NativeObject)i))));
            return new object[] { found.Cast<object>().ToList(), null };
        }

        static object[] CreateCommunity(NativeObject command)
        {
            NativeObject community = New("membership", "Community");
            community["CommunityId"] = "community-" + community.Id;
            community["Profile"] = command["CommunityProfile"];
            community["Manager"] = currentMember;
            community["CreationDate"] = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();
            community["Members"] = new[] { currentMember }.Concat(Members(command).Where(m => m != null)).Distinct().ToList();
            communities.Add(community);
            return new object[] { community };
        }

        static object[] ChangeManager(NativeObject command)
        {
            NativeObject community = Community(command);
            community["Manager"] = command["Member"];
            if (!List(community, "Members").Contains(command["Member"]))
            {
                List(community, "Members").Add(command["Member"]);
            }
            return new object[] { community };
        }

        static object[] SendFriendRequest(NativeObject command)
        {
            NativeObject source = New("messaging", "MemberSource");
            source["Member"] = currentMember;
            source["Type"] = (int)AddressType.Member;
            NativeObject message = New("messaging", "FriendRequestMessage");
            message["MessageId"] = "message-" + message.Id;
            message["Source"] = source;
            message["Target"] = command["SendableAddress"];
            message["Expiry"] = command["Expiry"];
            friendRequests.Add(message);
            return new object[] { message, message };
        }

        static object[] Acknowledge(NativeObject command, string messageClass, string acknowledgmentClass)
        {
            NativeObject message = command[messageClass] as NativeObject;
            NativeObject acknowledgment = New("messaging", acknowledgmentClass);
            acknowledgment["Message"] = message;
            acknowledgment["Type"] = command["String"];
            if (message != null)
            {
                message["Acknowledgment"] = acknowledgment;
            }
            return new object[] { acknowledgment, acknowledgment };
        }
    }
}
