/*
 * Fetches the current user's Facebook friend ids and hands them to a caller-supplied callback.
 * GetFacebookFriendsData stores the callback and starts a Graph API request, and
 * HandleGraphRequest parses the response and invokes that stored callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Facebook.Unity;
using Newtonsoft.Json.Linq;

namespace ZalreLia.Leaderboard
{
    public class FBLeaderboardManager
    {
        /// <summary>
        /// Only one callback is kept, so a second request made before the first completes replaces
        /// the earlier callback.
        /// </summary>
        private Action<List<string>> onFacebookGraphRequestComplete;

        public FBLeaderboardManager()
        {
        }

        public void GetFacebookFriendsData(Action<List<string>> callback)
        {
            onFacebookGraphRequestComplete = callback;
            FB.API("/me/friends", HttpMethod.GET, HandleGraphRequest, new Dictionary<string, string>());
        }

        private void HandleGraphRequest(IResult result)
        {
            // A set, so an id listed twice reaches the callback once.
            HashSet<string> friendIds = new HashSet<string>();
            var resultDict = JsonHelper.DeserializeObject<Dictionary<string, object>>(result.RawResult);
            if (resultDict.ContainsKey("data"))
            {
                JArray data = (JArray)resultDict["data"];
                if(data != null)
                {
                    foreach (JToken friend in data)
                    {
                        FriendInfo friendInfo = friend.ToObject<FriendInfo>();
                        if (friendInfo != null)
                        {
                            friendIds.Add(friendInfo.id);
                        }
                    }
                }
            }
            // This still runs when the response has no "data" entry, passing an empty list.
            if(onFacebookGraphRequestComplete != null)
            {
                onFacebookGraphRequestComplete(friendIds.ToList());
            }
        }
    }
}
