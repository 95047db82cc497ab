// Stands in for the Igaworks Android plug-in (IgaworksUnityAOS: Common sessions, LiveOps pop-ups,
// Adbrix events) and its deep-link listeners. The calls are taken and sent nowhere; no deep link
// arrives.
namespace IgaworksUnityAOS
{
    public static class IgaworksUnityPluginAOS
    {
        public delegate void onReceiveDeferredLink(string deferredLink);
        public delegate void onReceiveDeeplinkData(string deeplink);

        public static onReceiveDeferredLink OnReceiveDeferredLink;
        public static onReceiveDeeplinkData OnReceiveDeeplinkData;

        public static void InitPlugin()
        {
        }

        public static class Common
        {
            public static void startApplication() { }
            public static void startSession() { }
            public static void endSession() { }
            public static void setDeferredLinkListener() { }
            public static void setUserId(string userId) { }
        }

        public static class LiveOps
        {
            public static void initialize() { }
            public static void resume() { }
            public static void requestPopupResource() { }
            public static void showPopUp(string spaceKey) { }
        }

        public static class Adbrix
        {
            public static void buy(string productKey) { }
            public static void retention(string activityName) { }
        }
    }
}
