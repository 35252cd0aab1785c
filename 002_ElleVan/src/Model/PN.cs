/*
 * Gathers the string keys that name parameters and models as two internal static classes of
 * constants: PN for parameter keys and ModelName for model keys. Because each value is const, it
 * is copied into every expression that uses it at compile time, so a lookup sees only the text and
 * not the member. Two strings, "ConfigJtl" and "SetSQA", appear in both classes, so the same text
 * can name both a parameter and a model.
 */
namespace ElleVan.Model
{
    /// <summary>
    /// Parameter key names of the settings model. Other files read the same keys as literals, so
    /// each value is its own name.
    /// </summary>
    static class PN
    {
        /// <summary>
        /// Keys that share a stem are still distinct strings; BujAmplPsPp and BujAmplitude differ
        /// as whole strings, so an exact lookup treats them as unrelated.
        /// </summary>
        public const string BujAmplPsPp = "BujAmplPsPp";
        public const string BujAmplitude = "BujAmplitude";
        public const string BujBitrate = "BujBitrate";
        public const string BujLpf = "BujLpf";
        public const string BujPrbs = "BujPrbs";
        public const string BujStateOnOff = "BujStateOnOff";
        /// <summary>
        /// ConfMP1800A and ConfigJtl begin with different stems, Conf and Config, so a key has to
        /// be typed exactly as its constant reads.
        /// </summary>
        public const string ConfMP1800A = "ConfMP1800A";
        public const string ConfigJtl = "ConfigJtl";
        public const string DataAcOnOff = "DataAcOnOff";
        public const string DataAmplitude = "DataAmplitude";
        public const string DataEyeHeigth = "DataEyeHeigth";
        /// <summary>
        /// DataEyeHeigth has this same spelling in both name and value, and changing only one of
        /// them breaks the match between the two.
        /// </summary>
        public const string DataEyeWidth = "DataEyeWidth";
        public const string DataInterfacePpg = "DataInterfacePpg";
        public const string DataOffset = "DataOffset";
        public const string DataTracking = "DataTracking";
        public const string Deemphasis = "Deemphasis";
        public const string EDInputClockPreset = "EDInputClockPreset";
        public const string EDLoopBandWidthDivideRatio = "EDLoopBandWidthDivideRatio";
        /// <summary>
        /// EDInputClockPreset and EDLoopBandWidthDivideRatio are written with ED, but this key uses
        /// Ed followed by an underscore; string comparison with == is case-sensitive, so the exact
        /// case is part of the key.
        /// </summary>
        public const string Ed_SelectClockSource = "Ed_SelectClockSource";
        public const string EmphasisType = "EmphasisType";
        /// <summary>
        /// ErrAdd is a prefix of ErrAddRate and ErrAddVariation, so matching keys by their
        /// beginning would select all three; only a whole-string comparison tells them apart.
        /// </summary>
        public const string ErrAdd = "ErrAdd";
        public const string ErrAddRate = "ErrAddRate";
        public const string ErrAddVariation = "ErrAddVariation";
        public const string ExtJitter = "ExtJitter";
        public const string Freq = "Freq";
        public const string GatingCycle = "GatingCycle";
        public const string GatingMode = "GatingMode";
        public const string InputClockRate = "InputClockRate";
        public const string InputClockSelection = "InputClockSelection";
        public const string JitterInputEd = "JitterInputEd";
        public const string JitterInputEmp = "JitterInputEmp";
        public const string JitterInputPpg = "JitterInputPpg";
        public const string Jitter_DataPatternGenerator = "Jitter_DataPatternGenerator";
        public const string JtlAutoSearchOnOff = "JtlAutoSearchOnOff";
        /// <summary>
        /// The BinStepRes, LinStep and LogStep keys each have four variants, ending in High, Low,
        /// Mid and Vlow, which makes twelve separate keys.
        /// </summary>
        public const string JtlBinStepResHigh = "JtlBinStepResHigh";
        public const string JtlBinStepResLow = "JtlBinStepResLow";
        public const string JtlBinStepResMid = "JtlBinStepResMid";
        public const string JtlBinStepResVlow = "JtlBinStepResVlow";
        public const string JtlDetailData = "JtlDetailData";
        public const string JtlDetailTable = "JtlDetailTable";
        public const string JtlDetectionUnit = "JtlDetectionUnit";
        public const string JtlDetectionUnitBackup = "JtlDetectionUnitBackup";
        public const string JtlDirectionSearch = "JtlDirectionSearch";
        public const string JtlDirectionSearchForEstimate = "JtlDirectionSearchForEstimate";
        public const string JtlErrorCount = "JtlErrorCount";
        public const string JtlGaitingTimer = "JtlGaitingTimer";
        public const string JtlHighlightErrorBase = "JtlHighlightErrorBase";
        public const string JtlHighlightErrorDisplay = "JtlHighlightErrorDisplay";
        public const string JtlHighlightErrorRate = "JtlHighlightErrorRate";
        public const string JtlLinStepHigh = "JtlLinStepHigh";
        public const string JtlLinStepLow = "JtlLinStepLow";
        public const string JtlLinStepMid = "JtlLinStepMid";
        public const string JtlLinStepVlow = "JtlLinStepVlow";
        public const string JtlLogStepHigh = "JtlLogStepHigh";
        public const string JtlLogStepLow = "JtlLogStepLow";
        public const string JtlLogStepMid = "JtlLogStepMid";
        public const string JtlLogStepVlow = "JtlLogStepVlow";
        public const string JtlLowerRatio = "JtlLowerRatio";
        public const string JtlMeasTypeSelect = "JtlMeasTypeSelect";
        public const string JtlPAMGraphLowerDisplay = "JtlPAMGraphLowerDisplay";
        public const string JtlPAMGraphMiddleDisplay = "JtlPAMGraphMiddleDisplay";
        public const string JtlPAMGraphTotalDisplay = "JtlPAMGraphTotalDisplay";
        public const string JtlPAMGraphUpperDisplay = "JtlPAMGraphUpperDisplay";
        public const string JtlResultData = "JtlResultData";
        public const string JtlSJRangeList = "JtlSJRangeList";
        public const string JtlSettlingTimer = "JtlSettlingTimer";
        public const string JtlStepResolution = "JtlStepResolution";
        public const string JtlTable = "JtlTable";
        public const string JtlTableSort = "JtlTableSort";
        public const string JtlTestSequenceOnOff = "JtlTestSequenceOnOff";
        public const string JtlThresholdBer = "JtlThresholdBer";
        public const string JtlUpperRatio = "JtlUpperRatio";
        public const string JtlWaitingTimer = "JtlWaitingTimer";
        /// <summary>
        /// The four Lst_ keys, like Ed_, Jitter_ and Ppg_, have the underscore as part of the
        /// stored string.
        /// </summary>
        public const string Lst_ActiveMeasurementLine = "Lst_ActiveMeasurementLine";
        public const string Lst_MaskDataTable = "Lst_MaskDataTable";
        public const string Lst_TesterLimitTable = "Lst_TesterLimitTable";
        public const string Lst_TotalBERList = "Lst_TotalBERList";
        public const string MaskTitle = "MaskTitle";
        public const string MeasBerInput = "MeasBerInput";
        public const string MeasBerInputDiff = "MeasBerInputDiff";
        public const string MeasBerPhase = "MeasBerPhase";
        public const string MeasUI = "MeasUI";
        public const string OperationRefClock = "OperationRefClock";
        public const string PpgOpeBitrate = "PpgOpeBitrate";
        public const string PpgOpeBitrateMonitor = "PpgOpeBitrateMonitor";
        public const string PpgOutputBitrateSel = "PpgOutputBitrateSel";
        public const string Ppg_PRBSLength = "Ppg_PRBSLength";
        public const string Ppg_SelectTestPattern = "Ppg_SelectTestPattern";
        public const string Ppg_ZeroSubLength = "Ppg_ZeroSubLength";
        public const string PresetRfSetting = "PresetRfSetting";
        public const string Preshoot = "Preshoot";
        /// <summary>
        /// There are eight Rj keys; RjAmplitude, RjAmplitudeHF and RjAmplitudeLF share a stem, so
        /// only exact matching separates them.
        /// </summary>
        public const string RjAmplPsRms = "RjAmplPsRms";
        public const string RjAmplitude = "RjAmplitude";
        public const string RjAmplitudeHF = "RjAmplitudeHF";
        public const string RjAmplitudeLF = "RjAmplitudeLF";
        public const string RjFilter = "RjFilter";
        public const string RjHpfFilter = "RjHpfFilter";
        public const string RjLpfFilter = "RjLpfFilter";
        public const string RjStateOnOff = "RjStateOnOff";
        public const string SelectPciUsb = "SelectPciUsb";
        public const string SeqPCIe = "SeqPCIe";
        /// <summary>
        /// This value is the same text as ModelName.SetSqa, so this parameter key and that model
        /// key are equal strings.
        /// </summary>
        public const string SetSQA = "SetSQA";
        /// <summary>
        /// The Sj keys are pairs numbered 1 and 2 for AmplPsPp, Amplitude, Frequency and
        /// StateOnOff, eight keys in all, and the digit is part of each key.
        /// </summary>
        public const string SjAmplPsPp1 = "SjAmplPsPp1";
        public const string SjAmplPsPp2 = "SjAmplPsPp2";
        public const string SjAmplitude1 = "SjAmplitude1";
        public const string SjAmplitude2 = "SjAmplitude2";
        public const string SjFrequency1 = "SjFrequency1";
        public const string SjFrequency2 = "SjFrequency2";
        public const string SjStateOnOff1 = "SjStateOnOff1";
        public const string SjStateOnOff2 = "SjStateOnOff2";
        public const string SscDeviation = "SscDeviation";
        public const string SscFrequency = "SscFrequency";
        public const string SscStateOnOff = "SscStateOnOff";
        public const string SscType = "SscType";
        public const string TxLogic = "TxLogic";
        public const string UpdateSJRange = "UpdateSJRange";
        public const string UsbGateOutSel = "UsbGateOutSel";
    }

    /// <summary>
    /// Model key names used by the settings model.
    /// </summary>
    static class ModelName
    {
        /// <summary>
        /// This is the only member in the file whose name differs from its value: the name ends in
        /// Sqa and the string ends in SQA.
        /// </summary>
        public const string SetSqa = "SetSQA";
        /// <summary>
        /// This value is the same text as PN.ConfigJtl, and both are const strings that compare
        /// equal with ==, so naming either class passes the same key.
        /// </summary>
        public const string ConfigJtl = "ConfigJtl";
        public const string Measure = "Measure";
        public const string PAMSet = "PAMSet";
    }
}
