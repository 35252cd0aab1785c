namespace SeqPCIe
{
    /// <summary>
    /// Names of the PCIe link shared by the plug-in's states.
    /// </summary>
    static class Parameters
    {
        public static class PCIe
        {
            /// <summary>
            /// PCIe generations in the order of the OperationBitratePpg items (index 0 is Gen1).
            /// </summary>
            public enum Generation
            {
                GEN1,
                GEN2,
                GEN3,
            }
        }
    }
}
