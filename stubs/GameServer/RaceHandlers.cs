// Stand-in for the game's server: buying more time when a race's time is over. c2ss.ReqInstanceBuyItem has no fields:
// the server knows the race (the character's scene) and counts the buys in it. The n-th buy costs the n-th price of
// the data's buy-time list (Resources/DataSet.xml ClassicRace/TimeRaceBuyTime, "price_seconds,...", which the client
// reads too; the other modes' lists hold the same prices), in diamonds (the character's Gold); no more buys than the
// list has. Answers the money change, then ss2c.ShopHandleResult { byte shop_type, byte sub_type, uint spread,
// byte itemCount, byte err_type (ShopError) }.
using System.Collections.Generic;
using System.IO;
using System.Xml;
using Net;

public static class RaceHandlers
{
    class RaceBuys { public uint Scene; public uint SceneObj; public int Count; }

    static readonly Dictionary<ServerCharacter, RaceBuys> s_Buys = new Dictionary<ServerCharacter, RaceBuys>();
    static List<uint> s_Prices;

    public static void Register(GameServer server)
    {
        server.Handle((ushort)EventWebEnum.kMSGIDX_REQ_INSTANCE_BUY_ITEM, ReqInstanceBuyItem);
    }

    static List<uint> Prices()
    {
        if (s_Prices == null)
        {
            XmlDocument doc = new XmlDocument();
            doc.Load(Path.Combine(UnityEngine.Resources.Folder, "DataSet.xml"));
            s_Prices = new List<uint>();
            foreach (string item in doc.SelectSingleNode("DataSet/ClassicRace/TimeRaceBuyTime").InnerText.Split(','))
                s_Prices.Add(uint.Parse(item.Split('_')[0]));
        }
        return s_Prices;
    }

    static void ReqInstanceBuyItem(GameClient client, ByteArray bin)
    {
        ServerCharacter character = client.Character;
        if (character == null)
            return;
        RaceBuys buys;
        lock (s_Buys)
        {
            if (!s_Buys.TryGetValue(character, out buys) || buys.Scene != character.SceneTypeIdx || buys.SceneObj != character.SceneObjIdx)
                s_Buys[character] = buys = new RaceBuys { Scene = character.SceneTypeIdx, SceneObj = character.SceneObjIdx };
        }
        zenvodor.app.shop.ShopError err = zenvodor.app.shop.ShopError.EME_SUCCESS;
        if (buys.Count >= Prices().Count)
            err = zenvodor.app.shop.ShopError.SHOP_ERROR_ITEM_CANT_BUY;
        else if (character.Gold < Prices()[buys.Count])
            err = zenvodor.app.shop.ShopError.SHOP_ERROR_DIAMOND_NOT_ENOUGH;
        else
        {
            character.Gold -= Prices()[buys.Count];
            buys.Count++;
            client.Reply(ShopHandlers.MoneyModification(character));
        }

        ByteArray ba = ServerPacket.Begin((uint)EventWebEnum.kMSGIDX_REP_MARKET_RESULT);
        ba.Put((byte)0);
        ba.Put((byte)0);
        ba.Put((uint)0);
        ba.Put((byte)1);
        ba.Put((byte)err);
        client.Reply(ServerPacket.End(ba));
    }
}
