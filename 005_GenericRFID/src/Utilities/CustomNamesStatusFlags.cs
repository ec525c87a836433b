namespace Generic_RFID.Utilities
{
    /// <summary>
    /// Bits of the first byte of a 57x reader's config (bit 0x40, custom names enabled, is read by
    /// Commandset57x.DoGetConfig).
    /// </summary>
    public enum CustomNamesStatusFlags : byte
    {
        CN_Erase = 0x80
    }
}
