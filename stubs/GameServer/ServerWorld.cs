// Stand-in for the game's server: the accounts, characters, cars, items and money, kept in memory for the run.
using System.Collections.Generic;

public class ServerWorld
{
    public readonly Dictionary<string, ServerAccount> Accounts = new Dictionary<string, ServerAccount>();
    uint m_NextCharId = 10001;
    ulong m_NextCarIdx = 1;

    // The draws (the treasure hunt's dice) come from one seeded generator, so that runs repeat.
    public readonly System.Random Random = new System.Random(1);

    // A new character starts with the free starting car (Car.xml TypeId 1001, cost 0), some coins and full energy.
    public const uint StartCarTemplate = 1001;
    public const ulong StartCopper = 10000;
    public const ulong StartGold = 100;
    public const float StartPhysical = 5f;

    public ServerCharacter CreateCharacter(ServerAccount account, string name, byte picId)
    {
        ServerCharacter character = new ServerCharacter();
        character.CharId = m_NextCharId++;
        character.Name = name;
        character.PicId = picId;
        character.AccountId = account.AccountId;
        character.Copper = StartCopper;
        character.MaxCopper = StartCopper;
        character.Gold = StartGold;
        character.Physical = StartPhysical;
        character.Cars.Add(NewCar(StartCarTemplate));
        character.CurrentCarIdx = character.Cars[0].CarIdx;
        account.Characters.Add(character);
        return character;
    }

    public ServerCar NewCar(uint templateIdx)
    {
        ServerCar car = new ServerCar();
        car.CarIdx = m_NextCarIdx++;
        car.TemplateIdx = templateIdx;
        GarageHandlers.FitOut(car);
        return car;
    }

    public ServerCharacter FindCharacterByName(string name)
    {
        foreach (ServerAccount account in Accounts.Values)
            foreach (ServerCharacter character in account.Characters)
                if (character.Name == name)
                    return character;
        return null;
    }
}

public class ServerAccount
{
    public uint AccountId;
    public string Name;
    public string Credential;   // what the second ReqLogin carried (the MD5 of the password, or the portal's token form)
    public readonly List<ServerCharacter> Characters = new List<ServerCharacter>();
    public byte LastSelIdx;
    public uint LastLoginIp;
}

public class ServerCharacter
{
    public uint CharId;
    public string Name;
    public uint Flags;
    public uint AccountId;
    public byte PicId;
    public ulong Gold;
    public ulong Copper;
    public ulong MaxCopper;
    public float Physical;
    public ushort BuyPhysicalCount;    // energy bought for diamonds (each purchase doubles the next one's price)
    public uint Cup;
    public byte VipLevel;
    public ulong VipRewardFlag;        // the VIP levels whose reward is drawn (bit = level)
    public uint CreateTime;
    public ulong CurrentCarIdx;
    public readonly List<ServerCar> Cars = new List<ServerCar>();
    public readonly List<ServerItem> Items = new List<ServerItem>();
    public zenvodor.app.unit.CharacterClientSettings ClientSettings = new zenvodor.app.unit.CharacterClientSettings();
    public uint SceneTypeIdx;
    public uint SceneObjIdx;
    public ushort TreasureStep;        // the treasure hunt's cell (0 = the start)
    public ushort TreasureFreeCount;   // free draws used
    public readonly byte[] DriveLevels = new byte[5];        // the driving skills in DriveType's order
    public readonly byte[] SelectDriveLevels = new byte[5];  // the levels chosen for races
    public string SignName = string.Empty;
    public uint ChaterRewardFlag;             // bit chapter-1: that career chapter's star chest taken
    public byte ExchangeClassicalIntegral;    // bit of the classic rule (short, medium, long, final): its total-score reward taken
}

public class ServerCar
{
    public ulong CarIdx;
    public uint TemplateIdx;
    public readonly uint[] ModuleTypes = new uint[5];
    public readonly uint[] ModuleExps = new uint[5];
    public readonly uint[] PartTypes = new uint[5];
    public readonly uint[] PartExps = new uint[5];
    // the 5 colour groups in SRaceCarColorInfo's order: body_rim, both_sides, top, front_cover, back_cover
    public readonly byte[] Colors1 = new byte[5];
    public readonly byte[] Colors2 = new byte[5];
    public readonly uint[] AgeingTimes = new uint[5];
}

public class ServerItem
{
    public ushort SlotIdx;
    public uint ItemTypeIdx;
    public ushort Amount;
    public uint ItemFlag;
    public uint Exp;
}
