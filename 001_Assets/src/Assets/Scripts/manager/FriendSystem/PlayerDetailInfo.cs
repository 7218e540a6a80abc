/*
 * Copies a server RepPlayerDetailInfo into plain fields for the player-view screen, working out
 * the win rate and filtering the car and car-girl lists. Cars without a config are dropped. Each
 * car girl is turned into her model config, and girls are deduplicated by the model's MainID,
 * keeping the first one seen. The count field of each sub-record, not the array length, sets how
 * many entries are read.
 */
using System.Collections.Generic;
using zenvodor.app.unit;
using static zenvodor.protocol.ss2c;

/// <summary>
/// 玩家详细信息 (由服务器的 RepPlayerDetailInfo 生成, 给查看玩家界面使用)
/// </summary>
public class PlayerDetailInfo
{
    public uint char_id;
    public uint pic_id;
    public byte vip_level;
    public ushort[] crown = new ushort[3];      //铜, 银, 金王冠
    public string name = string.Empty;
    public string sign_name = string.Empty;
    public uint cup;
    public uint morale;
    public uint cup_rank;
    public uint pvp_times;
    public uint pvp_win_time;
    public uint pvp_score;
    public uint win_rate;                       //胜率 (百分比)
    public List<uint> achievement_list = new List<uint>();
    public List<PlayerCarInfo> car_list = new List<PlayerCarInfo>();
    public BinLookCarGirlData car_girl_data;
    public Dictionary<uint, LookCarGirlInfo> open_girlDic = new Dictionary<uint, LookCarGirlInfo>();
    public List<ModelConfigInfo> girl_list = new List<ModelConfigInfo>();

    public PlayerDetailInfo(RepPlayerDetailInfo data)
    {
        // Written out in full because this class has the same name as the protocol type.
        zenvodor.protocol.ss2c.PlayerDetailInfo info = data.info;
        char_id = info.char_id;
        pic_id = info.pic_id;
        vip_level = info.vip_level;
        crown[0] = info.copper_crown;
        crown[1] = info.silver_crown;
        crown[2] = info.gold_crown;
        name = info.name;
        sign_name = info.sign_name;
        cup = info.cup;
        morale = info.morale;
        cup_rank = info.cup_rank;
        pvp_times = info.pvp_times;
        pvp_win_time = info.pvp_win_time;
        pvp_score = info.pvp_score;
        // The percentage is rounded down, and is 0 when there are no PVP races. For example, 7
        // wins in 9 races give 700/9 = 77.
        win_rate = pvp_times == 0 ? 0 : pvp_win_time * 100 / pvp_times;

        // Reads count entries, so count must not be larger than the array.
        for (int i = 0; i < info.achievement_data.count; i++)
        {
            achievement_list.Add(info.achievement_data.achievement_idx[i]);
        }

        for (int i = 0; i < info.race_car_data.count; i++)
        {
            PlayerCarInfo car = new PlayerCarInfo(info.race_car_data.cars[i]);
            // car_list can be shorter than count, because cars whose template has no config are
            // left out.
            if (car.carConfig != null)
                car_list.Add(car);
        }

        car_girl_data = info.car_girl_data;
        for (int i = 0; i < car_girl_data.count; i++)
        {
            LookCarGirlInfo girl = car_girl_data.look_girl_info[i];
            ModelConfigInfo model = DataConfigModel.Singleton().GetModelConfigInfo(girl.girl_idx);
            // Girls with no model config are skipped, and a later girl with the same MainID is
            // dropped. The dictionary and the list therefore hold one entry per MainID, in
            // first-seen order.
            if (model == null || open_girlDic.ContainsKey(model.MainID))
                continue;
            open_girlDic.Add(model.MainID, girl);
            girl_list.Add(model);
        }
    }
}
