namespace zenvodor.app.scene
{
    // Kind of online (pvp) race; sent to the server as a byte.
    public enum PvpModel : byte
    {
        /// <summary>
        /// Values are implicit from 0 in declaration order, so inserting a member shifts every
        /// later value.
        /// </summary>
        Single,
        DOUBLE,
        SIX,
        Multi,
        PRIVATE,
    }
}
