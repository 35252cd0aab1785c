/*
 * Describes one installed module, or the oscilloscope, by its name, serial number and version
 * data, and classifies it from the name string. GetModuleType reads a fixed-length prefix of the
 * name to pick a ParamBase.ModType. GetMaxDataIF builds on that type, the eighth character of the
 * name and the option list to give an interface count. The second-module flag given at
 * construction only matters when the prefix denotes a pattern generator, where it chooses PPG2
 * over PPG.
 */
using System;
using System.Linq;

using Framework.Param;

namespace Framework.ModuleElements
{
    public class ModuleElement
    {
        /// <summary>
        /// Module Name
        /// </summary>
        private string m_ModuleName;
        public string ModuleName
        {
            get { return m_ModuleName; }
        }

        /// <summary>
        /// Serial Number
        /// </summary>
        private string m_SerialNumber;
        public string SerialNumber
        {
            get { return m_SerialNumber; }
        }

        /// <summary>
        /// FPGA Version
        /// </summary>
        private ulong m_FPGAVersion;
        public ulong FPGAVersion
        {
            get { return m_FPGAVersion; }
        }

        /// <summary>
        /// FlexDCA Version
        /// </summary>
        private string m_FlexDCAVersion;
        public string FlexDCAVersion
        {
            get { return m_FlexDCAVersion; }
        }

        /// <summary>
        /// Board Option
        /// </summary>
        private ushort[] m_OptionNumbers;
        public ushort[] OptionNumbers
        {
            // The array is returned as stored, so callers share it with this object. It stays null
            // for an element built by the scope constructor.
            get { return m_OptionNumbers; }
        }
        /// <summary>
        /// mod1 or mod2
        /// </summary>
        private bool m_secondModule;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="moduleName"></param>
        /// <param name="serialNumber"></param>
        /// <param name="fpgaVersion"></param>
        /// <param name="optionNumbers"></param>
        public ModuleElement(string moduleName, string serialNumber, ulong fpgaVersion, ushort[] optionNumbers, bool secondmodule)
        {
            m_ModuleName       = moduleName;
            m_SerialNumber     = serialNumber;
            m_FPGAVersion      = fpgaVersion;
            m_OptionNumbers    = optionNumbers;
            m_secondModule     = secondmodule;
        }

        /// <summary>
        /// Constructor for Scope
        /// </summary>
        /// <param name="oscilloscope"></param>
        /// <param name="serialNumber"></param>
        /// <param name="FlexDCAVersion"></param>
        public ModuleElement(string oscilloscope, string serialNumber, string FlexDCAVersion)
        {
            // The scope constructor leaves the FPGA version at 0, the option list null and the
            // second-module flag false.
            m_ModuleName = oscilloscope;
            m_SerialNumber = serialNumber;
            m_FlexDCAVersion = FlexDCAVersion;
        }

        /// <summary>
        /// Whether the option is installed
        /// </summary>
        /// <param name="targetOption"></param>
        /// <returns></returns>
        public bool IsOption(ushort targetOption)
        {
            // Linear scan that returns true on the first equal entry, and false for an empty
            // array.
            foreach (ushort option in m_OptionNumbers)
            {
                if (option == targetOption)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Module Type
        /// </summary>
        /// <returns></returns>
        public ParamBase.ModType GetModuleType()
        {

            string module;
            // Names in the two four-character families are cut to seven characters, and the other
            // family to six. The length checks keep Substring from running past the end, and a
            // name that is too short falls through to NONE.
            if ((m_ModuleName.StartsWith("MU18") || m_ModuleName.StartsWith("MU19")) && (m_ModuleName.Length >= 7))
            {
                module = m_ModuleName.Substring(0, 7);
            }
            else if (m_ModuleName.StartsWith("MP18") && (m_ModuleName.Length >= 6))
            {
                module = m_ModuleName.Substring(0, 6);
            }
            else if (m_ModuleName.StartsWith("86100"))
            {
                // Any name with this prefix is the scope, whatever follows, and never reaches the
                // switch.
                return ParamBase.ModType.SCOPE;
            }
            else
            {
                return ParamBase.ModType.NONE;
            }
            switch (module)
            {
                case "MU18302":
                // Either pattern-generator code becomes PPG2 when the element was built with
                // secondmodule true, and PPG otherwise.
                case "MU19502":         return (m_secondModule ? ParamBase.ModType.PPG2 : ParamBase.ModType.PPG);
                case "MU18304":
                case "MU19504":         return ParamBase.ModType.ED;
                case "MU18150":         return ParamBase.ModType.JITTER;
                case "MU18100":         return ParamBase.ModType.SYNTHE;
                case "MP1825":          return ParamBase.ModType.EMPHASIS;
                default:                return ParamBase.ModType.NONE;
            }
        }

        /// <summary>
        /// Maximum Data-Interface
        /// </summary>
        /// <returns></returns>
        public uint GetMaxDataIF()
        {
            // Only PPG, PPG2 and ED carry data interfaces, so every other type reports 0.
            // GetModuleType is evaluated again for each comparison.
            if (this.GetModuleType() != ParamBase.ModType.PPG &&
                this.GetModuleType() != ParamBase.ModType.ED &&
                this.GetModuleType() != ParamBase.ModType.PPG2)
            {
                return 0;
            }

            // An eighth character of '1' gives 4 before options are looked at. For example, a name
            // with '1' at index 7 returns 4 even if option 10 is installed.
            if (m_ModuleName.Length >= 8 && m_ModuleName.ElementAt(7) == '1')
            {
                return 4;
            }

            foreach (ushort option in m_OptionNumbers)
            {
                // Any one of options 10, 12 or 13 limits the module to a single interface. Without
                // them the default is 2.
                if (option == 10 || option == 12 || option == 13)
                {
                    return 1;
                }
            }

            return 2;
        }
    }
}
