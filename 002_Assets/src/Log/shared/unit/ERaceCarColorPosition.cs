namespace zenvodor.app.unit
{
    public enum ERaceCarColorPosition
    {
        RaceCarColorPosition_Back_Cover,
        RaceCarColorPosition_Body,
        RaceCarColorPosition_Both_Sides,
        RaceCarColorPosition_Front_Cover,
        RaceCarColorPosition_Rim,
        RaceCarColorPosition_Top,
    }
}
