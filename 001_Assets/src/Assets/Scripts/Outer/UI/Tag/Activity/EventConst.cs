// The ids of the activities that have their own pages.
public class EventConst
{
    public class Const
    {
        public const uint CHARGE_MONEY = 1;
        public const uint GOO_CAR = 2;
        public const uint GOLD = 3;
        public const uint SIGN_AWARD = 4;
        public const uint COLORFUL_CARD = 5;
        public const uint LIMITED_BUYING = 6;
        public const uint ACTIVE = 7;
        public const uint ACTIVATION_CODE = 8;
        public const uint CARD_EVALUATION = 9;
        public const uint MONTH_CARD = 10;
    }
}
