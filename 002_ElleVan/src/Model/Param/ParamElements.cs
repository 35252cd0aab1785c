namespace ElleVan.Model.Param
{
    /// <summary>
    /// Columns of the tester limit table (Param_CalcTesterLimitList) and of the active
    /// measurement line.
    /// </summary>
    public class ParamTesterLimit
    {
        public enum Element
        {
            Frequency,
            Limit,
        }
    }

    /// <summary>
    /// Items of the SetSQA parameter RjFilter, in its order.
    /// </summary>
    public class Param_SscGen
    {
        public enum RJ_FILTER
        {
            PCIEGEN1,
            PCIEGEN2,
            PCIEGEN3,
        }
    }
}
