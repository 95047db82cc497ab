// Stands in for the game server's part of the settings screen: the player's suggestion
// (CGMobileSendFeedBackReq) is kept with the role's and answered, and the five-star rating
// (CGMobile5StarReq) is a report that wants no answer.
using System.Collections.Generic;

public static class SettingsHandlers
{
    /// <summary>Suggestions received, as "role id: text".</summary>
    public static readonly List<string> Feedback = new List<string>();

    public static void Register(GameServerStub s)
    {
        s.Handlers[CGMobileSendFeedBackReq.wCmd] = (c, m) =>
        {
            CGMobileSendFeedBackReq req = new CGMobileSendFeedBackReq();
            req.FromByteArray(m, 0, m.Length);
            lock (Feedback)
            {
                Feedback.Add((c.Role == null ? 0 : c.Role.ID) + ": " + req.content);
            }
            c.Send(new GCMobileSendFeedBackRst { result = !string.IsNullOrEmpty(req.content) });
        };
        s.Handlers[CGMobile5StarReq.wCmd] = (c, m) => { };
    }
}
