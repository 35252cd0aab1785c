namespace Framework.Param {
	/// <summary>
	/// Unsigned long-valued numeric parameter; the fifth base argument is passed as zero, and max
	/// comes before min here.
	/// </summary>
	public class ParamULong : ParamNum {

/***** public functions (this order) *****/

		/*---------------------------------------------------------------*/
		/**
		 * @brief	constructor of ParamULong class (set 5 arguments)
		 * @param	key		parameter key name (const char*)
		 * @param	defval	default value to set member valiable (ulong)
		 * @param	maxval	maximum value to set member variable (ulong)
		 * @param	minval	minimum value to set member variable (ulong)
		 * @param	step	each steps vector to set member variable (ulong)
		 */
		public ParamULong(string key, ulong defval, ulong maxval, ulong minval, ulong step) : base(key, defval, maxval, minval, 0, step) {
		}
	}
}
