namespace Jalbebex.Common.DeviceIntergration.KeyCard
{
    // CreateNew - drops current card content, and creates new one
    // МаkeCopy - writes new data to card, but does not remove old one
    public enum CardCreationMode
    {
        /// <summary>
        /// MakeCopy is 0, so an unset CardCreationMode means copy mode.
        /// </summary>
        MakeCopy = 0,
        CreateNew = 1 
    }
}
