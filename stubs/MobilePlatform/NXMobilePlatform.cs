// Stand-in for the sign-in SDK (the publisher's mobile platform): ID sign-in, guest sign-in and
// push registration of accounts it keeps in one file, answering the game's listener on the game's
// thread at the next frame, as the real SDK answers from its own requests.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;

/// <summary>The SDK's answers to the game.</summary>
public interface IMPListener
{
    void OnError(MPError error);
    void OnLoginSuccess(MPUserInfo userinfo);
    void OnValidateSuccess(MPUserInfo userinfo);
    void OnRegistSuccess();
}

/// <summary>The signed-in user as the SDK reports it.</summary>
public class MPUserInfo
{
    public string accessToken = "-9";
    public string accessTokenSecret = string.Empty;
    public int legalAge;
    public string cyletixId = string.Empty;
    public string cyletixNickname = string.Empty;
    public long cyletixSN;
    public int authLevel;
    public int subAuthLevel;
    public int memberShip;
    public int writeStatusCode;
    public int sex;

    public override string ToString()
    {
        return "MPUserInfo(id=" + cyletixId + ", nickname=" + cyletixNickname + ", SN=" + cyletixSN + ")";
    }
}

/// <summary>A failed request: the code the game's LOGIN_ERROR_CODE names, and a message.</summary>
public class MPError
{
    public int code;
    public string message;
    public MPError(int code, string message) { this.code = code; this.message = message; }
    public override string ToString() { return code + ": " + message; }
}

/// <summary>A friend entry of the SDK; the game only names it in its listener (its friends come from the game server).</summary>
public class MPFriendInfo { }

/// <summary>A recommended friend of the SDK; named only in the game's listener.</summary>
public class MPRecommendedFriendInfo { }

/// <summary>
/// The sign-in SDK. Accounts (ID or guest) live in <see cref="AccountFile"/>, one a line;
/// an ID account is made by <see cref="Join"/> (what the join page does), a guest account by the
/// first guest registration of a device key.
/// </summary>
public class NXMobilePlatform
{
    public const string PLAYER_PREFS_CONSUMERKEY_KEY = "MP_ConsumerKey";
    public const string PLAYER_PREFS_CONSUMERSECRET_KEY = "MP_ConsumerSecret";

    /// <summary>Link type of an ID account in RegisterUser; any other registers a guest.</summary>
    public const string LINK_ID_USER = "0701";
    public const int ERROR_SESSION_INVALID = 20015;
    public const int ERROR_WRONG_ARGUMENT = 20024;
    public const int ERROR_INVALID_ID = 20025;
    public const int ERROR_NOT_MATCH_PW = 20026;

    static string accountFile;
    /// <summary>The account file; by default under Application.DataRoot.</summary>
    public static string AccountFile
    {
        get { return accountFile ?? Path.Combine(Application.DataRoot, "signin-accounts.txt"); }
        set { accountFile = value; }
    }

    static NXMobilePlatform instance;
    public static NXMobilePlatform Instance { get { return instance ?? (instance = new NXMobilePlatform()); } }

    static readonly object gate = new object();
    Account current;

    class Account
    {
        public long SN;
        public bool Guest;
        public string Id = "", Password = "", Nickname = "", Token = "", PushId = "";
    }

    /// <summary>Resumes the session of a stored access token.</summary>
    public void IsLogin(string accessToken, IMPListener listener)
    {
        lock (gate)
        {
            Account a = Load().FirstOrDefault(x => x.Token != "" && x.Token == accessToken);
            if (a == null) { Fail(listener, ERROR_SESSION_INVALID, "No session for this access token"); return; }
            current = a;
            MPUserInfo info = Info(a);
            Answer(() => listener.OnValidateSuccess(info));
        }
    }

    /// <summary>ID sign-in: a new session for a known ID and its password.</summary>
    public void Login(string id, string password, IMPListener listener)
    {
        lock (gate)
        {
            List<Account> all = Load();
            Account a = all.FirstOrDefault(x => !x.Guest && string.Equals(x.Id, id, StringComparison.OrdinalIgnoreCase));
            if (a == null) { Fail(listener, ERROR_INVALID_ID, "Unknown ID"); return; }
            if (a.Password != password) { Fail(listener, ERROR_NOT_MATCH_PW, "Wrong password"); return; }
            a.Token = Guid.NewGuid().ToString("N");
            Store(all);
            current = a;
            MPUserInfo info = Info(a);
            Answer(() => listener.OnLoginSuccess(info));
        }
    }

    /// <summary>
    /// Registers the user for the service with its push id: an ID user by its SN (it must be the
    /// signed-in one), a guest by its device key (the guest account is made the first time).
    /// </summary>
    public void RegisterUser(string serviceId, string userKey, string linkType, string pushId, IMPListener listener)
    {
        lock (gate)
        {
            List<Account> all = Load();
            Account a;
            if (linkType == LINK_ID_USER)
            {
                a = current == null ? null : all.FirstOrDefault(x => !x.Guest && x.SN == current.SN && x.SN.ToString() == userKey);
                if (a == null) { Fail(listener, ERROR_WRONG_ARGUMENT, "User " + userKey + " is not signed in"); return; }
            }
            else
            {
                if (string.IsNullOrEmpty(userKey)) { Fail(listener, ERROR_WRONG_ARGUMENT, "No user key"); return; }
                a = all.FirstOrDefault(x => x.Guest && x.Id == userKey);
                if (a == null)
                {
                    a = new Account { SN = NextSN(all), Guest = true, Id = userKey };
                    all.Add(a);
                    Debug.Log("[sign-in] guest account " + a.SN + " made for " + userKey);
                }
                a.Token = Guid.NewGuid().ToString("N");
            }
            a.PushId = pushId ?? "";
            Store(all);
            current = a;
            Answer(() => listener.OnRegistSuccess());
        }
    }

    /// <summary>Ends the session: its access token no longer resumes it.</summary>
    public void Logout()
    {
        lock (gate)
        {
            if (current == null) return;
            List<Account> all = Load();
            foreach (Account a in all) if (a.SN == current.SN) a.Token = "";
            Store(all);
            current = null;
        }
    }

    /// <summary>A copy of the signed-in user, or an empty one ("-9" token) when none.</summary>
    public MPUserInfo GetUserInfo()
    {
        lock (gate) return current == null ? new MPUserInfo() : Info(current);
    }

    /// <summary>
    /// What the join page does: makes an ID account. Returns null, or the error when the ID is
    /// taken or the ID or password is empty.
    /// </summary>
    public static MPError Join(string id, string password, string nickname)
    {
        if (string.IsNullOrEmpty(id) || string.IsNullOrEmpty(password)) return new MPError(ERROR_WRONG_ARGUMENT, "ID and password are needed");
        lock (gate)
        {
            List<Account> all = Load();
            if (all.Any(x => !x.Guest && string.Equals(x.Id, id, StringComparison.OrdinalIgnoreCase)))
                return new MPError(ERROR_WRONG_ARGUMENT, "ID " + id + " is taken");
            all.Add(new Account { SN = NextSN(all), Id = id, Password = password, Nickname = string.IsNullOrEmpty(nickname) ? id : nickname });
            Store(all);
            return null;
        }
    }

    static MPUserInfo Info(Account a)
    {
        MPUserInfo u = new MPUserInfo();
        u.accessToken = a.Token == "" ? "-9" : a.Token;
        u.cyletixId = a.Guest ? string.Empty : a.Id;
        u.cyletixNickname = a.Nickname;
        u.cyletixSN = a.SN;
        return u;
    }

    static long NextSN(List<Account> all) { return all.Count == 0 ? 100001 : all.Max(x => x.SN) + 1; }

    static void Fail(IMPListener listener, int code, string message)
    {
        MPError e = new MPError(code, message);
        Debug.Log("[sign-in] error " + e);
        Answer(() => listener.OnError(e));
    }

    static void Answer(Action a) { Engine.Post(a); }

    static List<Account> Load()
    {
        List<Account> all = new List<Account>();
        if (!File.Exists(AccountFile)) return all;
        foreach (string line in File.ReadAllLines(AccountFile))
        {
            string[] f = line.Split('\t');
            if (f.Length < 7) continue;
            all.Add(new Account { SN = long.Parse(f[0]), Guest = f[1] == "guest", Id = f[2], Password = f[3], Nickname = f[4], Token = f[5], PushId = f[6] });
        }
        return all;
    }

    static void Store(List<Account> all)
    {
        Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(AccountFile)));
        File.WriteAllLines(AccountFile, all.Select(a => string.Join("\t", new[] {
            a.SN.ToString(), a.Guest ? "guest" : "id", a.Id, a.Password, a.Nickname, a.Token, a.PushId }.Select(Clean))));
    }

    static string Clean(string s) { return (s ?? "").Replace('\t', ' ').Replace('\n', ' ').Replace('\r', ' '); }
}
