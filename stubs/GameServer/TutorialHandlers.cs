// Stand-in for the game's server: the client settings kept with each character (c2ss.ReqClientSettings) and the tutorial
// (green hand) level: its result marks the character's tutorial done (client_settings.guide_race_flag = 1, which the
// login and loading screens read to send a player to the tutorial or not) and answers ss2c.RepClientSettings.
using Net;
using zenvodor.app.unit;

public static class TutorialHandlers
{
    const uint GreenHandLevelId = 2000001;   // the tutorial's level (MainGreenHand.LevelID, UIGameResult_GreenHand)

    public static void Register(GameServer server)
    {
        server.Handle((ushort)EventWebEnum.kMSGIDX_REQ_CLIENT_SETTINGS, ReqClientSettings);
    }

    // c2ss.ReqClientSettings { CharacterClientSettings { byte guide_race_flag, uint guide_function_flag,
    // string payBillMsg[193] } }: kept as sent, save that the tutorial's flag is the server's to set, and answered with
    // ss2c.RepClientSettings (the settings kept), the answer that the client awaits.
    static void ReqClientSettings(GameClient client, ByteArray bin)
    {
        ServerCharacter character = client.Character;
        if (character == null)
            return;
        CharacterClientSettings settings = new CharacterClientSettings();
        settings.FromBin(bin);
        settings.client_settings.guide_race_flag = character.ClientSettings.client_settings.guide_race_flag;
        character.ClientSettings = settings;
        ByteArray ba = ServerPacket.Begin((uint)EventWebEnum.kMSGIDX_REP_CLIENT_SETTINGS);
        ba.Put(settings.ToBin());
        client.Reply(ServerPacket.End(ba));
    }

    // Called when a race's result is worked out: the tutorial's level, finished the first time, marks the tutorial done.
    public static void OnRaceFinished(GameClient client, uint vLevelId)
    {
        ServerCharacter character = client.Character;
        if (vLevelId != GreenHandLevelId || character.ClientSettings.client_settings.guide_race_flag != 0)
            return;
        character.ClientSettings.client_settings.guide_race_flag = 1;
        ByteArray ba = ServerPacket.Begin((uint)EventWebEnum.kMSGIDX_REP_CLIENT_SETTINGS);
        ba.Put(character.ClientSettings.ToBin());
        client.Reply(ServerPacket.End(ba));
    }
}
