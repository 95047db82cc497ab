// Stands in for the Google Play Games plug-in: PlayGamesPlatform (initialise, activate, load
// achievements), PlayGamesClientConfiguration and its Builder, CommonStatusCodes. Sign-in itself
// goes through the engine's Social.localUser.
using System;
using UnityEngine.SocialPlatforms;

namespace GooglePlayGames
{
    public class PlayGamesPlatform
    {
        public static bool DebugLogEnabled;
        private static PlayGamesPlatform s_Instance;

        public BasicApi.PlayGamesClientConfiguration Configuration { get; private set; }

        public static PlayGamesPlatform Instance
        {
            get
            {
                if (s_Instance == null)
                {
                    InitializeInstance(BasicApi.PlayGamesClientConfiguration.DefaultConfiguration);
                }
                return s_Instance;
            }
        }

        public static void InitializeInstance(BasicApi.PlayGamesClientConfiguration configuration)
        {
            s_Instance = new PlayGamesPlatform { Configuration = configuration };
        }

        public static PlayGamesPlatform Activate()
        {
            return Instance;
        }

        /// <summary>The stand-in's game has no achievements defined: the list comes back empty.</summary>
        public void LoadAchievements(Action<IAchievement[]> callback)
        {
            if (callback != null)
            {
                callback(new IAchievement[0]);
            }
        }
    }
}

namespace GooglePlayGames.BasicApi
{
    public enum CommonStatusCodes
    {
        Success = 0,
    }

    public struct PlayGamesClientConfiguration
    {
        public static readonly PlayGamesClientConfiguration DefaultConfiguration = new Builder().Build();

        public class Builder
        {
            public PlayGamesClientConfiguration Build()
            {
                return new PlayGamesClientConfiguration();
            }
        }
    }
}
