namespace SeqUSB
{
    /// <summary>
    /// Operation rate, numbered as the items of the rate combo box (Gen1 first).
    /// </summary>
    public enum eSEQ_USB_Op_Bitrate
    {
        Gen1 = 0,
        Gen2 = 1,
    }
}
