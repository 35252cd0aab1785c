using Framework.Param;

namespace ElleVan.Model.Param
{
    /// <summary>
    /// ParamDouble(default upper, lower value to preserved, Overriding SetDefault)
    /// </summary>
    public class ParamPreserveDefaultNum : ParamDouble
    {

        #region member

        /// <summary>
        /// default max value.
        /// </summary>
        protected readonly double m_PreservedMaxValue;

        /// <summary>
        /// default min value.
        /// </summary>
        protected readonly double m_PreservedMinValue;
        
        /// <summary>
        /// default value.
        /// </summary>
        protected readonly double m_PreservedDefaultValue;

        /// <summary>
        /// default step.
        /// </summary>
        protected readonly double m_PreservedStep;

        /// <summary>
        /// default decimals.
        /// </summary>
        protected readonly int m_PreservedDecimals;

        #endregion

        #region constructor/destractor

        /// <summary>
        /// Constructor.
        /// </summary>
        /// <param name="key">KEY string.</param>
        /// <param name="defval">default value.</param>
        /// <param name="maxval">max value.</param>
        /// <param name="minval">min value.</param>
        /// <param name="decimals">decimals.</param>
        /// <param name="step">step.</param>
        public ParamPreserveDefaultNum(string key, double defval, double maxval, double minval, int decimals, double step)
            : base(key, defval, maxval, minval, decimals, step)
        {
            // Preserved
            this.m_PreservedMaxValue = maxval;
            // The constructor arguments are kept in readonly fields so later SetMax, SetMin,
            // SetStep or SetDecimals calls cannot lose the original settings.
            this.m_PreservedMinValue = minval;
            this.m_PreservedDefaultValue = defval;

            this.m_PreservedDecimals = decimals;
            this.m_PreservedStep = step;
        }

        #endregion

        #region public methods...

        /// <summary>
        /// Set default.
        /// </summary>
        public override void SetDefault()
        {
            // A parameter flagged to ignore initialization keeps its current limits, step,
            // decimals and value.
            if (this.m_IgnoreInitialize)
            {
                return;
            }

            // Holding m_Lock keeps the restore of limits and the reset of the value together for
            // other users of the same lock.
            lock (this.m_Lock)
            {
                // 値をPreservedから復帰させる
                base.SetMax(this.m_PreservedMaxValue);
                base.SetMin(this.m_PreservedMinValue);
                // Max and min are restored before the default value, so the default is set against
                // the original range, not a narrowed one.
                base.SetDefault(this.m_PreservedDefaultValue);

                // The value is reset by the parameterless call below only after decimals and step
                // are back, so it is formatted with the original settings.
                base.SetDecimals(this.m_PreservedDecimals);
                base.SetStep(this.m_PreservedStep);

                // デフォルト値にする
                base.SetDefault();
            }
        }

        #endregion
    }
}
