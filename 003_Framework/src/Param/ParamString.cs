using System;
using System.Drawing;

// <<<<<<<<<< header <<<<<<<<<<

namespace Framework.Param {
	/// <summary>
	/// Text parameter holding a default string and a view colour; Check() accepts every value.
	/// </summary>
	public class ParamString : ParamBase {
		private string m_Defstr;
		private Color m_Color;

/***** public functions (this order) *****/

		/*---------------------------------------------------------------------------*/
		/**
		 * @brief	constructor of ParamString class without color
		 * @param	key		parameter key name (const char*)
		 * @param	desstr	text for default value to set member variable (const char*)
		 */
		public ParamString(string key, string defstr) : base(PType.STRING, key) {
			m_Defstr = defstr;
			m_Color = Color.White;
		}

		/*---------------------------------------------------------------------------*/
		/**
		 * @brief	constructor of ParamString class with color
		 * @param	key		parameter key name (const char*)
		 * @param	desstr	text for default value to set member variable (const char*)
		 * @param	color	color for view (Color)
		 */
		public ParamString(string key, string defstr, Color color) : base(PType.STRING, key) {
			m_Defstr = defstr;
			m_Color = color;
		}

		/*---------------------------------------------------------------------------*/
		/**
		 * @brief	copy content from source instance (with mutex)
		 * @param	src	source instance for copy private members (ParamBase*)
		 */
		internal override void Copy(ParamBase src) {
			// Base members are copied before this lock is taken, so the copy is not atomic as a
			// whole.
			base.Copy(src);
			lock(m_Lock) {
				// Throws InvalidCastException when src is not a ParamString.
				ParamString from = (ParamString) src;
				m_Defstr = from.m_Defstr;
				m_Color = from.m_Color;
			}	// lock
		}	// Copy()

		/*---------------------------------------------------------------------------*/
		/**
		 * @brief	Deep copy self instance (with mutex)
		 * @return	the instance deeper cloned (ParamBase*)
		 */
		internal override ParamBase DeepClone() {
			lock(m_Lock) {
				// MemberwiseClone copies the colour and the default string by reference; only
				// m_Clone is set to tell the copy apart.
				ParamString clone = (ParamString) MemberwiseClone();
				clone.m_Clone = true;

				return clone;
			}	// lock
		}	// DeepClone()


		/*---------------------------------------------------------------------------*/
		/**
		 * @brief	Check validation of member variable
		 * @return	error message typically. empty if member variable is valid (string)
		 */
		public override string Check() {
			return "";
		}	// Check()

		/*---------------------------------------------------------------------------*/
		/**
		 * @brief	set member variable for init val (with mutex)
		 */
		public override void SetValueAsDefault() {
			lock(m_Lock) {
				m_Text = m_Defstr;
			}	// lock
		}	// void SetValueAsDefault()

		/*---------------------------------------------------------------------------*/
		/**
		 * @brief	set color for veiw only (with mutex)
		 * @param	color	color for view (Color)
		 */
		public void SetBackgroundColor(Color color) {
			lock(m_Lock) {
				m_Color = color;

				// With no model the colour is only stored and no view is touched.
				if(null != m_Model) {
					if(null == m_Cont) {
						string key_model = m_Model.GetModelName();
						// The controller is looked up once by model name and cached; if none is
						// found the view update is skipped and the next call tries again.
						m_Cont = Conts.GetCont(key_model);
						if(null == m_Cont) {
							return;
						}
					}	// if null == m_Cont

					m_Cont.UpdateView(m_Key, m_Color);
				}	// if null != m_Model
			}	// lock
		}	// SetBackgroundColor()

		/// get background color of control
		/*---------------------------------------------------------------------------*/
		/**
		 * @brief	get background color of control
		 * @return	color ok control view (Color)
		 */
		public Color GetBackgroundColor() {
			return m_Color;
		}	// Color GetBackgroundColor()

		/*---------------------------------------------------------------------------*/
		/**
		 * @brief	Set default text value to self instance (with mutex)
		 * @param	val	text value (const char*)
		 * @return	error message that execute function is successfully if occured.  (string)
		 */
		public override string SetTextForQuery(string s) {
			// m_Text is set before the conversion so that, if ec throws, the raw control text
			// stays stored for the later check.
			m_Text = s;	// Control value store to m_Text for check after this function.
			string ret;
			string err;
			try {
				lock(m_Lock) {
					// ec is invoked under the lock, but m_Text is written outside it on both sides
					// of the call.
					s = ec.Invoke(m_Text);
				}	// lock
				m_Text = s;
			} catch {
				// Any exception from ec is reported as this message and Check() is skipped.
				err = "String should be set.";
				return err;
			}

			ret = Check();
			return ret;
		}	// string SetTextForQuery()

		/*---------------------------------------------------------------------------*/
		/**
		 * @brief	transform the value to defalut text
		 */
		public override void SetDefault() {
			// When m_IgnoreInitialize is set the current text is kept and nothing is logged.
			if(!m_IgnoreInitialize) {
				Models.Log.WriteLine("ParamString#SetDefault()", "Initialize: " + GetParamKey());
				SetText(m_Defstr);
			}
		}	// SetDefault()
	}
}
