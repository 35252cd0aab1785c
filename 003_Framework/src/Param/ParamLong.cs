namespace Framework.Param {
	/// <summary>
	/// Long-valued numeric parameter; the fifth base argument is passed as zero, and max comes
	/// before min in this signature.
	/// </summary>
	public class ParamLong : ParamNum {

/***** public functions (this order) *****/

		/*---------------------------------------------------------------*/
		/**
		 * @brief	constructor of ParamLong class (set 5 arguments)
		 * @param	key		parameter key name (const char*)
		 * @param	defval	default value to set member valiable (long)
		 * @param	maxval	maximum value to set member variable (long)
		 * @param	minval	minimum value to set member variable (long)
		 * @param	step	each steps vector to set member variable (long)
		 */
		public ParamLong(string key, long defval, long maxval, long minval, long step) : base(key, defval, maxval, minval, 0, step) {
		}
	}
}
