namespace zenvodor.app.scene
{
    // The car grades 1-6 (Car.xml Quality, PVPCost.xml/PVPMatch.xml levels), in the order of the online grade screen's buttons.
    public enum Quality
    {
        /// <summary>
        /// Starts at 1 and has no 0 member, so default(Quality) has no name.
        /// </summary>
        Gray = 1,
        White = 2,
        Blue = 3,
        Purple = 4,
        Yellow = 5,
        Orange = 6,
    }
}
