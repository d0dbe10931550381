/*
 * Names the application lifecycle events as constant strings: resume, pause, new session, first
 * launch and game launch.
 */
namespace ZalreLia.PELLERIA
{
    sealed class PELLERIAEvents
    {
        public const string EVENT_RESUME = "application_resume";
        public const string EVENT_PAUSE = "application_pause";
        public const string EVENT_NEW_SESSION = "new_session";
        /// <summary>
        /// These two names use camel case while the three above use snake case.
        /// </summary>
        public const string EVENT_FIRST_LAUNCH = "firstLaunch";
        public const string EVENT_GAME_LAUNCH = "gameLaunch";
    }
}
