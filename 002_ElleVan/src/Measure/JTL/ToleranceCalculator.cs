/*
 * Searches for a jitter tolerance point one step at a time. The caller sets the bounds and the
 * current jitter, then calls calcJTMeasure after each trial with the direction the next jitter
 * should go. The range check narrows the bounds around the current value. The chosen strategy then
 * sets the next CurrentJitter, or reports MEASURED or OUT_OF_RANGE. Jitter values written through
 * the properties are truncated to multiples of JitterStep, never below one step.
 */
using System;

namespace ElleVan.Measure.JTL
{
    public class ToleranceCalculator
    {
        public enum TOLERANCE_TYPE
        {
            Binary,
            Linear,
            Log
        }
        public enum TOLERANCE_DIRECTION
        {
            Downwards,
            Upwards
        }
        public enum NEXT_JITTER_DIRECTION
        {
            Plus,
            Minus
        }
        public enum TOLERANCE_STATUS
        {
            NONE,
            MEASURING,
            MEASURED,
            OUT_OF_RANGE
        }
        /// <summary>
        /// Upper and Lower shrink toward each other as the search runs, since each accepted result
        /// moves one of them onto the current value.
        /// </summary>
        private decimal m_CurrentJitter;
        private decimal m_UpperJitter;
        private decimal m_LowerJitter;
        private TOLERANCE_TYPE m_ToleranceType;
        private TOLERANCE_DIRECTION m_ToleranceDirection;
        private decimal m_LinearStep;
        private decimal m_LogRatio;
        private decimal m_StepResolution;
        private decimal m_JitterStep;
        private TOLERANCE_STATUS m_LastStatus;
        /// <summary>
        /// These count accepted Plus and Minus results, which binary search uses to know whether
        /// both sides have been tried.
        /// </summary>
        private int m_UpCount;
        private int m_DownCount;

        /// <summary>
        /// Rounding uses JitterStep as it is at assignment time, so JitterStep must be set before
        /// the jitter values.
        /// </summary>
        public decimal CurrentJitter { get { return m_CurrentJitter; } set { m_CurrentJitter = stepRoundOff(value, m_JitterStep); } }
        public decimal UpperJitter { get { return m_UpperJitter; } set { m_UpperJitter = stepRoundOff(value, m_JitterStep); } }
        public decimal LowerJitter { get { return m_LowerJitter; } set { m_LowerJitter = stepRoundOff(value, m_JitterStep); } }
        public TOLERANCE_TYPE ToleranceType { get { return m_ToleranceType; } set { m_ToleranceType = value; } }
        public TOLERANCE_DIRECTION ToleranceDirection { get { return m_ToleranceDirection; } set { m_ToleranceDirection = value; } }
        public decimal LinearStep { get { return m_LinearStep; } set { m_LinearStep = stepRoundOff(value, m_JitterStep); } }
        public decimal LogRatio { get { return m_LogRatio; } set { m_LogRatio = value; } }
        public decimal StepResolution { get { return m_StepResolution; } set { m_StepResolution = value; } }
        public decimal JitterStep { get { return m_JitterStep; } set { m_JitterStep = value; } }
        public TOLERANCE_STATUS LastStatus { get { return m_LastStatus; } set { m_LastStatus = value; } }

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="jitterStep">ジッタ打ち消し幅の初期値</param>
        public ToleranceCalculator(decimal jitterStep)
        {
            // A step of zero or less is refused here, because stepRoundOff divides by it.
            if (jitterStep <= 0)
            {
                throw new NotSupportedException("jitterStep is Zero.");
            }

            // All bounds start equal. With the defaults, any direction is OUT_OF_RANGE until the
            // caller widens Upper and Lower.
            m_CurrentJitter     = jitterStep;
            m_UpperJitter       = jitterStep;
            m_LowerJitter       = jitterStep;
            m_ToleranceType     = TOLERANCE_TYPE.Binary;
            m_ToleranceDirection = TOLERANCE_DIRECTION.Downwards;
            m_LinearStep        = jitterStep;
            m_LogRatio          = 1;
            m_StepResolution    = jitterStep;
            m_JitterStep        = jitterStep;

            m_LastStatus        = TOLERANCE_STATUS.NONE;
            m_UpCount           = 0;
            m_DownCount         = 0;
        }

        /// <summary>
        /// Stores each result in LastStatus. Only a MEASURING range check goes on to a strategy, so
        /// OUT_OF_RANGE is returned without moving CurrentJitter.
        /// </summary>
        public TOLERANCE_STATUS calcJTMeasure(NEXT_JITTER_DIRECTION nextJitter)
        {
            m_LastStatus = calcJTMeasureRange(nextJitter);
            if (m_LastStatus != TOLERANCE_STATUS.MEASURING)
            {
                return m_LastStatus;
            }

            switch (m_ToleranceType)
            {
                case TOLERANCE_TYPE.Binary:
                    m_LastStatus = this.calcJTMeasureBin();
                    break;
                case TOLERANCE_TYPE.Linear:
                    if (m_ToleranceDirection == TOLERANCE_DIRECTION.Downwards)
                    {
                        m_LastStatus = this.calcJTMeasureLinDown();
                    }
                    else
                    {
                        m_LastStatus = this.calcJTMeasureLinUp();
                    }
                    break;
                case TOLERANCE_TYPE.Log:
                    if (m_ToleranceDirection == TOLERANCE_DIRECTION.Downwards)
                    {
                        m_LastStatus = this.calcJTMeasureLogDown();
                    }
                    else
                    {
                        m_LastStatus = this.calcJTMeasureLogUp();
                    }
                    break;
                default:
                    throw new NotSupportedException();
            }

            return m_LastStatus;
        }

        /// <summary>
        /// Minus needs Lower &lt; Current &lt;= Upper and makes Current the new Upper. Plus needs
        /// Lower &lt;= Current &lt; Upper and makes Current the new Lower. For example, Lower 0.2,
        /// Upper 1.0, Current 0.2 and Minus gives OUT_OF_RANGE.
        /// </summary>
        private TOLERANCE_STATUS calcJTMeasureRange(NEXT_JITTER_DIRECTION nextJitter)
        {
            if (nextJitter == NEXT_JITTER_DIRECTION.Minus)
            {
                if (m_LowerJitter >= m_CurrentJitter)
                {
                    return TOLERANCE_STATUS.OUT_OF_RANGE;
                }

                if (m_UpperJitter < m_CurrentJitter)
                {
                    return TOLERANCE_STATUS.OUT_OF_RANGE;
                }
                m_UpperJitter = m_CurrentJitter;
                m_DownCount++;
            }
            else if (nextJitter == NEXT_JITTER_DIRECTION.Plus)
            {
                if (m_UpperJitter <= m_CurrentJitter)
                {
                    return TOLERANCE_STATUS.OUT_OF_RANGE;
                }

                if (m_LowerJitter > m_CurrentJitter)
                {
                    return TOLERANCE_STATUS.OUT_OF_RANGE;
                }
                m_LowerJitter = m_CurrentJitter;
                m_UpCount++;
            }
            else
            {
                // Reached only with an enum value outside Plus and Minus.
                throw new NotSupportedException();
            }

            return TOLERANCE_STATUS.MEASURING;
        }

        /// <summary>
        /// Bisects the bounds. Lower 0.2, Upper 1.0 gives Next 0.6. Once Width is within
        /// StepResolution and one side was never tried, it jumps to that edge. The next call in the
        /// same direction then hits OUT_OF_RANGE; the other direction ends with MEASURED.
        /// </summary>
        private TOLERANCE_STATUS calcJTMeasureBin()
        {
            decimal Width = m_UpperJitter - m_LowerJitter;
            decimal Next = (m_UpperJitter + m_LowerJitter) / 2;

            if (Width <= m_StepResolution)
            {
                if (m_DownCount == 0)
                {
                    Next = m_UpperJitter;
                }
                else if (m_UpCount == 0)
                {
                    Next = m_LowerJitter;
                }
                else
                {
                    return TOLERANCE_STATUS.MEASURED;
                }
            }

            CurrentJitter = Next;

            return TOLERANCE_STATUS.MEASURING;
        }

        /// <summary>
        /// Steps up by LinearStep, clamped at Upper. A Minus result first makes Upper equal
        /// Current, so that call returns MEASURED.
        /// </summary>
        private TOLERANCE_STATUS calcJTMeasureLinUp()
        {
            if (m_CurrentJitter >= m_UpperJitter)
            {
                return TOLERANCE_STATUS.MEASURED;
            }

            decimal Next = m_CurrentJitter + m_LinearStep;

            if (Next > m_UpperJitter)
            {
                Next = m_UpperJitter;
            }

            CurrentJitter = Next;

            return TOLERANCE_STATUS.MEASURING;
        }

        /// <summary>
        /// Steps down by LinearStep, clamped at Lower. Current 1.0, Lower 0.2, step 0.3 goes to
        /// 0.7, 0.4, then 0.2, and a further Minus is OUT_OF_RANGE. A Plus result makes Lower equal
        /// Current, giving MEASURED.
        /// </summary>
        private TOLERANCE_STATUS calcJTMeasureLinDown()
        {
            if (m_CurrentJitter <= m_LowerJitter)
            {
                return TOLERANCE_STATUS.MEASURED;
            }

            decimal Next = m_CurrentJitter - m_LinearStep;

            if (Next < m_LowerJitter)
            {
                Next = m_LowerJitter;
            }

            CurrentJitter = Next;

            return TOLERANCE_STATUS.MEASURING;
        }

        private TOLERANCE_STATUS calcJTMeasureLogUp()
        {
            if (m_CurrentJitter >= m_UpperJitter)
            {
                return TOLERANCE_STATUS.MEASURED;
            }

            // The step is a fraction of the remaining width, never below StepResolution. With
            // LogRatio 1 one step covers the whole width.
            decimal Width = (m_UpperJitter - m_LowerJitter) * m_LogRatio;

            if (Width <= m_StepResolution)
            {
                Width = m_StepResolution;
            }

            decimal Next = m_CurrentJitter + Width;

            if (Next > m_UpperJitter)
            {
                Next = m_UpperJitter;
            }

            CurrentJitter = Next;

            return TOLERANCE_STATUS.MEASURING;
        }

        private TOLERANCE_STATUS calcJTMeasureLogDown()
        {
            if (m_CurrentJitter <= m_LowerJitter)
            {
                return TOLERANCE_STATUS.MEASURED;
            }

            // Upper follows each Minus, so steps shrink. With Upper 1.0, Lower 0.2 and ratio 0.5,
            // the moves are 1.0 to 0.6 (width 0.4), then 0.6 to 0.4 (width 0.2).
            decimal Width = (m_UpperJitter - m_LowerJitter) * m_LogRatio;

            if (Width <= m_StepResolution)
            {
                Width = m_StepResolution;
            }

            decimal Next = m_CurrentJitter - Width;

            if (Next < m_LowerJitter)
            {
                Next = m_LowerJitter;
            }

            CurrentJitter = Next;

            return TOLERANCE_STATUS.MEASURING;
        }

        /// <summary>
        /// Truncates toward zero to a step multiple, with one step as the floor. With step 0.1,
        /// 0.37 becomes 0.3, and 0.05 or any negative value becomes 0.1.
        /// </summary>
        private static decimal stepRoundOff(decimal curr, decimal step)
        {
            decimal tmp = curr / step;
            long tmp2 = (long)tmp;
            tmp = (decimal)tmp2 * step;
            tmp = (tmp < step) ? step : tmp;
            return tmp;
        }
    }
}
