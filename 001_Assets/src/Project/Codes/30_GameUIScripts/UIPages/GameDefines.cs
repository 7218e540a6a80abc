// Definitions shared by the screens.
public class GameDefines
{
    // The tags of the fleet screen.
    public class UI_FleetTagId
    {
        public const int MY_FLEET = 0;
        public const int FRIEND_FLEET = 1;
        public const int WORLD_FLEET = 2;
        public const int FLEET_RANK = 3;
        public const int CHAMPION = 4;
    }
}
