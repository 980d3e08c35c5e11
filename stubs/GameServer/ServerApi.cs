// Stands in for the game's own server behind Melsatra.EventService and Melsatra.MailService. The
// client's requests are plain calls; the answers come from server-data.json beside this assembly
// (copied to the build output), and the server's clock is the local clock. A missing or unreadable
// data file answers null, as an unreachable server would.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text.Json;
using UnityEngine;

namespace GameServer
{
    public class ServerEvent
    {
        public int EventId;
        public bool Iap;
        /// <summary>Unix seconds.</summary>
        public long StartTime;
        public long StartBuyTime;
        public long EndTime;
    }

    public class ServerMailReward
    {
        public string Type;
        public long Value;
        public string Icon;
    }

    public class ServerMail
    {
        public int MailId;
        public string Title;
        public string Message;
        public string MailType;
        public string DisplayIcon;
        public string SenderInfo;
        public List<ServerMailReward> Rewards = new List<ServerMailReward>();
    }

    public static class ServerApi
    {
        public const string DataFileName = "server-data.json";

        /// <summary>The server's time in Unix seconds: the local clock.</summary>
        public static long GetServerTime()
        {
            return DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        }

        /// <summary>
        /// Events of this game whose time span holds the server's now (start at or before now, end
        /// after it). Null when the server cannot be reached.
        /// </summary>
        public static List<ServerEvent> GetActiveEvents(string gameCode)
        {
            using (var doc = LoadData())
            {
                if (doc == null)
                {
                    return null;
                }
                var now = GetServerTime();
                var result = new List<ServerEvent>();
                foreach (var item in GetArray(doc.RootElement, "events"))
                {
                    if (!ForGame(item, gameCode))
                    {
                        continue;
                    }
                    var ev = new ServerEvent
                    {
                        EventId = GetInt(item, "eventId"),
                        Iap = GetBool(item, "iap"),
                        StartTime = GetTime(item, "startTime", long.MinValue),
                        EndTime = GetTime(item, "endTime", long.MaxValue)
                    };
                    ev.StartBuyTime = GetTime(item, "startBuyTime", ev.StartTime);
                    if (ev.StartTime <= now && now < ev.EndTime)
                    {
                        result.Add(ev);
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// The mails this device of this game can see now. Null when the server cannot be reached.
        /// </summary>
        public static List<ServerMail> GetMails(string gameCode, string deviceId)
        {
            using (var doc = LoadData())
            {
                if (doc == null)
                {
                    return null;
                }
                var now = GetServerTime();
                var result = new List<ServerMail>();
                foreach (var item in GetArray(doc.RootElement, "mails"))
                {
                    if (ForGame(item, gameCode) && ForDevice(item, deviceId)
                        && GetTime(item, "startTime", long.MinValue) <= now && now < GetTime(item, "endTime", long.MaxValue))
                    {
                        result.Add(ReadMail(item));
                    }
                }
                return result;
            }
        }

        /// <summary>
        /// Confirms a claim: answers the mail when this device may still see it, else null. Which
        /// mails a player has taken is kept by the client, in its save.
        /// </summary>
        public static ServerMail ClaimMail(string gameCode, string deviceId, int mailId)
        {
            var mails = GetMails(gameCode, deviceId);
            if (mails == null)
            {
                return null;
            }
            foreach (var mail in mails)
            {
                if (mail.MailId == mailId)
                {
                    Debug.Log("GameServer: mail " + mailId + " claimed by " + deviceId);
                    return mail;
                }
            }
            return null;
        }

        private static JsonDocument LoadData()
        {
            var path = FindDataFile();
            if (path == null)
            {
                Debug.LogWarning("GameServer: " + DataFileName + " not found, the server does not answer");
                return null;
            }
            try
            {
                return JsonDocument.Parse(File.ReadAllText(path), new JsonDocumentOptions { CommentHandling = JsonCommentHandling.Skip, AllowTrailingCommas = true });
            }
            catch (Exception e)
            {
                Debug.LogWarning("GameServer: cannot read " + path + ": " + e.Message);
                return null;
            }
        }

        private static string FindDataFile()
        {
            var dirs = new[]
            {
                AppContext.BaseDirectory,
                Path.GetDirectoryName(typeof(ServerApi).Assembly.Location) ?? string.Empty
            };
            foreach (var dir in dirs)
            {
                var path = Path.Combine(dir, "GameServer", DataFileName);
                if (File.Exists(path))
                {
                    return path;
                }
            }
            return null;
        }

        private static ServerMail ReadMail(JsonElement item)
        {
            var mail = new ServerMail
            {
                MailId = GetInt(item, "mailId"),
                Title = GetString(item, "title"),
                Message = GetString(item, "message"),
                MailType = GetString(item, "type"),
                DisplayIcon = GetString(item, "icon"),
                SenderInfo = GetString(item, "sender")
            };
            foreach (var reward in GetArray(item, "rewards"))
            {
                mail.Rewards.Add(new ServerMailReward
                {
                    Type = GetString(reward, "type"),
                    Value = GetLong(reward, "value"),
                    Icon = GetString(reward, "icon")
                });
            }
            return mail;
        }

        /// <summary>An entry without "gameCode" is for every game.</summary>
        private static bool ForGame(JsonElement item, string gameCode)
        {
            var code = GetString(item, "gameCode");
            return code == null || code == gameCode;
        }

        /// <summary>An entry without "deviceIds" is for every device.</summary>
        private static bool ForDevice(JsonElement item, string deviceId)
        {
            JsonElement ids;
            if (!item.TryGetProperty("deviceIds", out ids) || ids.ValueKind != JsonValueKind.Array)
            {
                return true;
            }
            foreach (var id in ids.EnumerateArray())
            {
                if (id.ValueKind == JsonValueKind.String && id.GetString() == deviceId)
                {
                    return true;
                }
            }
            return false;
        }

        private static IEnumerable<JsonElement> GetArray(JsonElement item, string name)
        {
            JsonElement value;
            if (item.ValueKind == JsonValueKind.Object && item.TryGetProperty(name, out value) && value.ValueKind == JsonValueKind.Array)
            {
                return value.EnumerateArray();
            }
            return new JsonElement[0];
        }

        private static string GetString(JsonElement item, string name)
        {
            JsonElement value;
            return item.TryGetProperty(name, out value) && value.ValueKind == JsonValueKind.String ? value.GetString() : null;
        }

        private static long GetLong(JsonElement item, string name)
        {
            JsonElement value;
            return item.TryGetProperty(name, out value) && value.ValueKind == JsonValueKind.Number ? value.GetInt64() : 0;
        }

        private static int GetInt(JsonElement item, string name)
        {
            return (int) GetLong(item, name);
        }

        private static bool GetBool(JsonElement item, string name)
        {
            JsonElement value;
            return item.TryGetProperty(name, out value) && value.ValueKind == JsonValueKind.True;
        }

        /// <summary>
        /// A time is an ISO 8601 date and time ("2024-01-01T00:00:00Z"; without an offset it is the
        /// local time) or a number of Unix seconds. A missing one gives the fallback.
        /// </summary>
        private static long GetTime(JsonElement item, string name, long fallback)
        {
            JsonElement value;
            if (!item.TryGetProperty(name, out value))
            {
                return fallback;
            }
            if (value.ValueKind == JsonValueKind.Number)
            {
                return value.GetInt64();
            }
            if (value.ValueKind == JsonValueKind.String)
            {
                return DateTimeOffset.Parse(value.GetString(), CultureInfo.InvariantCulture, DateTimeStyles.AssumeLocal).ToUnixTimeSeconds();
            }
            return fallback;
        }
    }
}
