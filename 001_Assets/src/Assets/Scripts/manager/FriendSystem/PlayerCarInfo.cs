/*
 * Describes one car in another player's detail view, built from the server's car data. It holds
 * the car's config, looked up by template, and a count of fitted pieces.
 */
using zenvodor.app.scene;

/// <summary>
/// 查看玩家详细信息时的一辆车
/// </summary>
public class PlayerCarInfo
{
    public uint template_idx;
    public uint[] modules;
    public uint[] parts;
    public CarConfigInfo carConfig;
    public uint score;      //已装配的模块与部件数

    public PlayerCarInfo(SRaceCarAIInfoClient data)
    {
        template_idx = data.template_idx;
        modules = data.modules;
        parts = data.parts;
        // Null when the template has no config; PlayerDetailInfo leaves such cars out.
        carConfig = DataConfigCar.Singleton().getCarConfigInfo(template_idx);
        score = 0;
        // score counts the nonzero slots in both arrays. For example, modules {3,0,7} and parts
        // {0,2} give 3.
        for (int i = 0; i < modules.Length; i++)
        {
            if (modules[i] != 0)
                score++;
        }
        for (int i = 0; i < parts.Length; i++)
        {
            if (parts[i] != 0)
                score++;
        }
    }
}
