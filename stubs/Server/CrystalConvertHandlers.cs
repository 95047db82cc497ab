// Stands in for the game server's blue-to-red crystal exchange (CrystalConvertManager): the offer
// is the first row of the server's exchange table (stubs/Server/BlueBuyRedCrystal.csv: the offer's
// attID, the blue crystals it costs and the red crystals it gives; the game's tables hold no rates);
// an exchange of that attID takes the blue crystals and gives the red ones, each as the role's data
// event, before the result.
using System.Collections.Generic;
using System.IO;

public static class CrystalConvertHandlers
{
    // GCBlueBuyRedCrystalRst.errorCode: BlueBuyRedCrystalErrorCode_SUCCESS, no such offer, and the
    // operation feedback row "Not enough crystals."
    private const int Success = 0, NoOffer = 1, NotEnough = 1003003;

    private static List<uint[]> s_offers;

    public static void Register(GameServerStub s)
    {
        s.Handlers[CGGetBlueBuyRedCrystalInfoReq.wCmd] = (c, m) =>
        {
            uint[] offer = Offers()[0];
            c.Send(new GCGetBlueBuyRedCrystalInfoRst { attID = offer[0], costBlueCrystal = offer[1], willGetRedCrystal = offer[2] });
        };
        s.Handlers[CGBlueBuyRedCrystalReq.wCmd] = OnBuy;
    }

    private static void OnBuy(GameConnection c, byte[] m)
    {
        CGBlueBuyRedCrystalReq req = GameHandlers.Read(new CGBlueBuyRedCrystalReq(), m);
        if (c.Role == null)
        {
            return;
        }
        uint[] offer = Offers().Find(o => o[0] == req.attID);
        GCBlueBuyRedCrystalRst rst = new GCBlueBuyRedCrystalRst { errorCode = offer == null ? NoOffer : NotEnough };
        List<MsgBase> sent = new List<MsgBase>();
        lock (c.World.Lock)
        {
            GCObjEventMobile paid = offer == null ? null : ShopHandlers.Pay(c.Role, false, offer[1]);
            if (paid != null)
            {
                sent.Add(paid);
                sent.Add(new GCObjEventMobile { eventType = (int)EDataEvent.DataEvent_REDCRYSTAL, chgVal = (int)offer[2], originVal = c.Role.RedCrystal });
                c.Role.RedCrystal += offer[2];
                rst.errorCode = Success;
                rst.costBlueCrystal = offer[1];
                rst.getRedCrystal = offer[2];
            }
        }
        sent.Add(rst);
        sent.ForEach(c.Send);
    }

    /// <summary>The exchange table's rows: attID, blue crystals paid, red crystals got.</summary>
    private static List<uint[]> Offers()
    {
        if (s_offers == null)
        {
            List<uint[]> rows = new List<uint[]>();
            string[] lines = File.ReadAllLines(Path.Combine(ServerStub.FindRepoRoot(), "stubs", "Server", "BlueBuyRedCrystal.csv"));
            for (int i = 1; i < lines.Length; i++)
            {
                string[] cells = lines[i].Split(',');
                rows.Add(new[] { uint.Parse(cells[0]), uint.Parse(cells[1]), uint.Parse(cells[2]) });
            }
            s_offers = rows;
        }
        return s_offers;
    }
}
