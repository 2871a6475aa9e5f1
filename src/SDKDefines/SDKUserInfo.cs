/*
 * Holds one SDK user's login and role fields, most of them also reachable under alias property
 * names that read and write the same field. OverrideInfo merges another record into this one,
 * Update(JObject) copies the keys present in SDK JSON, and Update(SCLoginRet) takes only the user
 * id from the server's login reply. Because this is a struct, each method changes only the copy it
 * is called on.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using UnityEngine;

namespace SDKDefines
{
    //InitParams

    //AccountInterface
    public struct SDKUserInfo
    {
        public string userId;	//登录接口必填项
        public string appId;	//登录接口必填项
        public string channel;
        public string userName;	//登录接口必填项
        public string userServer;//创建角色接口必填项
        public int userLevel;//创建角色接口必填项
        public string loginType;
        public string userSign;	//登录接口必填项
        public string userToken;	//登录接口必填项
        public string playerId;
        public string ext;
        // The role and the game state the SDK reports, and the fields under the names callers use.
        public string RoleId;
        public string Status;
        /// <summary>
        /// Aliases share storage. userId backs UserId, openId and AccountId; userToken backs Token,
        /// HJToken and account; channel backs HJChannel and AccountChannel. Writing HJToken
        /// therefore also changes Token. AccountId, AccountChannel and PlayerName are read-only.
        /// </summary>
        public string UserId { get { return userId; } set { userId = value; } }
        public string openId { get { return userId; } set { userId = value; } }
        public string accountName { get { return userName; } set { userName = value; } }
        public string PlayerId { get { return playerId; } set { playerId = value; } }
        public string Token { get { return userToken; } set { userToken = value; } }
        public string HJToken { get { return userToken; } set { userToken = value; } }
        public string account { get { return userToken; } set { userToken = value; } }
        public string HJChannel { get { return channel; } set { channel = value; } }
        public string AppId { get { return appId; } set { appId = value; } }
        public string Ext { get { return ext; } set { ext = value; } }
        public string ServerId { get { return userServer; } set { userServer = value; } }
        public int Level { get { return userLevel; } set { userLevel = value; } }
        public string AccountId { get { return userId; } }
        public string LoginType { get { return loginType; } set { loginType = value; } }
        public string AccountChannel { get { return channel; } }
        public string PlayerName { get { return userName; } }
        // The platform's contact mail; the stand-in platform gives none.
        public string platformContactMail;
        /// <summary>
        /// Parses userServer on each read; null or non-numeric text gives 0.
        /// </summary>
        public int serverId { get { int id; int.TryParse(userServer, out id); return id; } }

        /// <summary>
        /// Copies each string field that is non-null in info, so an empty string does overwrite;
        /// userLevel is copied only when positive. RoleId, Status and platformContactMail are not
        /// copied.
        /// </summary>
        public void OverrideInfo(SDKUserInfo info)
        {
            if (info.userId != null)
            {
                userId = info.userId;
            }
            if (info.userName != null)
            {
                userName = info.userName;
            }
            if (info.userServer != null)
            {
                userServer = info.userServer;
            }
            if (info.userLevel > 0)
            {
                userLevel = info.userLevel;
            }
            if (info.loginType != null)
            {
                loginType = info.loginType;
            }
            if (info.userSign != null)
            {
                userSign = info.userSign;
            }
            if (info.appId != null)
            {
                appId = info.appId;
            }
            if (info.playerId != null)
            {
                playerId = info.playerId;
            }
            if (info.channel != null)
            {
                channel = info.channel;
            }
            if (info.ext != null)
            {
                ext = info.ext;
            }
            if (info.userToken != null)
            {
                userToken = info.userToken;
            }
        }

        /// <summary>
        /// Sets a field for each key present in data and leaves the other fields as they are; a
        /// null object changes nothing.
        /// </summary>
        public void Update(JObject data)
        {
            if (data == null)
            {
                return;
            }

            JToken val;
            if (data.TryGetValue("userId", out val))
            {
                userId = val.ToObject<string>();
            }

            if (data.TryGetValue("userName", out val))
            {
                userName = val.ToObject<string>();
            }

            if (data.TryGetValue("userServer", out val))
            {
                userServer = val.ToObject<string>();
            }

            if (data.TryGetValue("userLevel", out val))
            {
                userLevel = val.ToObject<int>();
            }

            if (data.TryGetValue("userSign", out val))
            {
                userSign = val.ToObject<string>();
            }

            if (data.TryGetValue("loginType", out val))
            {
                loginType = val.ToObject<string>();
            }

            if (data.TryGetValue("appId", out val))
            {
                appId = val.ToObject<string>();
            }

            if (data.TryGetValue("userToken", out val))
            {
                userToken = val.ToObject<string>();
            }

            if (data.TryGetValue("ext", out val))
            {
                ext = val.ToObject<string>();
            }

            if (data.TryGetValue("channel", out val))
            {
                channel = val.ToObject<string>();
            }

            if (data.TryGetValue("playerId", out val))
            {
                playerId = val.ToObject<string>();
            }
        }


        /// <summary>
        /// Leaves every other field unchanged, and a null message or empty user id leaves userId as
        /// it was.
        /// </summary>
        public void Update(com.elvitix.mo.message.SCLoginRet msg)
        {
            //仅保留userId
            if (msg != null && !string.IsNullOrEmpty(msg.userId))
            {
                userId = msg.userId;
            }
        }
    }
}
