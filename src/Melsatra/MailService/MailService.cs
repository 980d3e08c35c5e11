using System;
using System.Collections.Generic;
using System.Linq;
using GameServer;
using Melsatra.MailService.MiniJSON;
using SQLite4Unity3d;
using UnityEngine;


namespace Melsatra.MailService
{
  /// <summary>
  /// The player's server mail. The server lists the mails this device may take; the save, reached
  /// through the connection handed in, keeps every mail received and which of them were taken. The
  /// connection is closed on pause, so it has to be handed in again after every reconnect.
  /// </summary>
  public class MailService
  {
    private const string RewardTypeKey = "type";
    private const string RewardValueKey = "value";
    private const string RewardIconKey = "icon";

    private static MailService _instance;

    public static MailService Instance
    {
      get
      {
        if (_instance == null)
        {
          _instance = new MailService();
        }
        return _instance;
      }
    }

    private SQLiteConnection _connection;
    private string _deviceId;
    private string _gameCode;

    public void Init(SQLiteConnection connection, string deviceId, string gameCode)
    {
      _deviceId = deviceId;
      _gameCode = gameCode;
      SetSQLiteConnection(connection);
    }

    /// <summary>
    /// Creates the mail table in the save when it is missing.
    /// </summary>
    public void SetSQLiteConnection(SQLiteConnection connection)
    {
      _connection = connection;
      if (_connection != null)
      {
        _connection.CreateTable<ServerMailRecord>();
      }
    }

    /// <summary>
    /// Answers the mails not taken yet, oldest first. New mails from the server are stored in the
    /// save first. When the server or the save cannot be reached the list is empty.
    /// </summary>
    public void GetMailList(Action<List<MailInfo>> cb)
    {
      var result = new List<MailInfo>();
      var serverMails = _connection == null ? null : ServerApi.GetMails(_gameCode, _deviceId);
      if (serverMails == null)
      {
        Debug.LogWarning("MailService: no mail list, the server or the save is not reachable");
      }
      else
      {
        foreach (var serverMail in serverMails)
        {
          var record = FindByServerMailId(serverMail.MailId);
          if (record == null)
          {
            record = ToRecord(serverMail);
            _connection.Insert(record);
          }
          if (!record.Taken)
          {
            result.Add(ToMailInfo(record));
          }
        }
        result = result.OrderBy(x => x.MailId).ToList();
      }

      if (cb != null)
      {
        cb(result);
      }
    }

    /// <summary>
    /// Takes the mail: the server confirms it, the save marks it taken, and cb gets the mail with
    /// its rewards for the game to grant. cb gets null when the mail is unknown, already taken or
    /// not confirmed by the server; nothing is marked then.
    /// </summary>
    public void RemoveMail(int mailId, Action<MailInfo> cb)
    {
      MailInfo mailInfo = null;
      var record = _connection == null ? null : _connection.Find<ServerMailRecord>(mailId);
      if (record != null && !record.Taken)
      {
        var serverMail = ServerApi.ClaimMail(_gameCode, _deviceId, record.ServerMailId);
        if (serverMail != null)
        {
          // The server's answer is what is granted, in case the mail changed since it was listed.
          var claimed = ToRecord(serverMail);
          claimed.MailId = record.MailId;
          claimed.ReceivedTime = record.ReceivedTime;
          claimed.Taken = true;
          claimed.TakenTime = ServerApi.GetServerTime();
          _connection.Update(claimed);
          mailInfo = ToMailInfo(claimed);
        }
      }

      if (cb != null)
      {
        cb(mailInfo);
      }
    }

    private ServerMailRecord FindByServerMailId(int serverMailId)
    {
      return _connection.Query<ServerMailRecord>("SELECT * FROM server_mail WHERE server_mail_id = ?", serverMailId).FirstOrDefault();
    }

    private static ServerMailRecord ToRecord(ServerMail serverMail)
    {
      var rewards = new List<object>();
      foreach (var reward in serverMail.Rewards)
      {
        rewards.Add(new Dictionary<string, object>
        {
          { RewardTypeKey, reward.Type },
          { RewardValueKey, reward.Value },
          { RewardIconKey, reward.Icon }
        });
      }

      return new ServerMailRecord
      {
        ServerMailId = serverMail.MailId,
        Title = serverMail.Title,
        Message = serverMail.Message,
        MailType = serverMail.MailType,
        DisplayIcon = serverMail.DisplayIcon,
        SenderInfo = serverMail.SenderInfo,
        Rewards = Json.Serialize(rewards),
        ReceivedTime = ServerApi.GetServerTime()
      };
    }

    private static MailInfo ToMailInfo(ServerMailRecord record)
    {
      var mailInfo = new MailInfo
      {
        MailId = record.MailId,
        ServerMailId = record.ServerMailId,
        Title = record.Title,
        Message = record.Message,
        MailType = record.MailType,
        DisplayIcon = record.DisplayIcon,
        SenderInfo = record.SenderInfo
      };

      var rewards = Json.Deserialize(record.Rewards) as List<object>;
      if (rewards != null)
      {
        foreach (var item in rewards)
        {
          var reward = item as Dictionary<string, object>;
          if (reward == null)
          {
            continue;
          }
          mailInfo.RewardList.Add(new MailRewardInfo
          {
            RewardType = reward.ContainsKey(RewardTypeKey) ? reward[RewardTypeKey] as string : null,
            RewardValue = reward.ContainsKey(RewardValueKey) && reward[RewardValueKey] != null ? Convert.ToInt64(reward[RewardValueKey]) : 0,
            RewardIcon = reward.ContainsKey(RewardIconKey) ? reward[RewardIconKey] as string : null
          });
        }
      }
      return mailInfo;
    }
  }
}
