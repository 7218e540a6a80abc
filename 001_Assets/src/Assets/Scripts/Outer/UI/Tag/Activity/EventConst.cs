// The ids of the activities that have their own pages (Campaign.xml's IDs, as ActivityDataManager's Act_ ids).
public class EventConst
{
    public class Const
    {
        public const uint ACTIVE = 1;
        public const uint CHARGE_MONEY = 2;
        public const uint COLORFUL_CARD = 3;
        public const uint LIMITED_BUYING = 4;
        public const uint GOO_CAR = 5;
        public const uint SIGN_AWARD = 6;
        public const uint GOLD = 7;
        public const uint ACTIVATION_CODE = 8;
        public const uint CARD_EVALUATION = 9;
        public const uint MONTH_CARD = 10;
    }
}
