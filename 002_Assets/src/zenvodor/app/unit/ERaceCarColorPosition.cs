/*
 * Car paint positions numbered 1-6 but declared out of numeric order. No member has value 0, so a
 * default instance matches no name.
 */
namespace zenvodor.app.unit
{
    public enum ERaceCarColorPosition
    {
        RaceCarColorPosition_Back_Cover = 6,
        RaceCarColorPosition_Body = 1,
        RaceCarColorPosition_Both_Sides = 3,
        RaceCarColorPosition_Front_Cover = 4,
        RaceCarColorPosition_Rim = 2,
        RaceCarColorPosition_Top = 5,
    }
}
