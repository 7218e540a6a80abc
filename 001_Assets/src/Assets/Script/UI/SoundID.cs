// The names of the sound effects that are played by id (their clips' names).
public class SoundID
{
    public const string BUTTON_NORMAL = "Button_Normal";
    public const string BUTTON_BuyCar = "Button_BuyCar";
    public const string Sound_Unlock = "Sound_Unlock";
    public const string Achievement_Gain = "Achievement_Gain";
    public const string VIP_LIGHT = "VIP_Light";
    public const string SKILL_UP_SUCCEED = "Button_UpSuccess";
    public const string FLEET_CREATE = "Fleet_Create";
    public const string LOTTERY_ROLL_DICE = "Lottery_RollDice";
    public const string LOTTERY_CAR_STOP = "Lottery_CarStop";
    public const string LOTTERY_GET_AWARD = "Lottery_GetAward";
    public const string LOTTERY_GET_GIRL = "Lottery_GetGirl";
}
