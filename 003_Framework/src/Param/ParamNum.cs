/*
 * Holds one numeric instrument parameter: its value, limits, default, step and decimal count, read
 * and written under m_Lock. Text input is parsed, range-checked and snapped onto the step grid by
 * RoundTo, and m_Text keeps the value formatted to m_Decimals places. Changes to max, min, step
 * and decimals are pushed to a container found by the model name, except on clones. The value
 * leaves as SCPI command strings, XML or CSV, and comes back through SetText, SetTextForQuery,
 * DecodeXml or the argument checks.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Xml;

namespace Framework.Param
{
	public class ParamNum : ParamBase
	{
		/// <summary>
		/// Optional formatters: the set one replaces the fixed-point value in SCPI commands, and
		/// the query one maps a parsed query reply before it is stored.
		/// </summary>
		public delegate string ScpiSetArgFormat(double d);
		public delegate string ScpiQueryArgFormat(double d);
		
		protected double m_MaxValue;
		protected double m_MinValue;
		protected double m_DefaultValue;
		protected double m_Value;
		protected double m_Step;
		/// <summary>
		/// Digits after the point, used both as the "F" format precision and as the power of ten
		/// for rounding.
		/// </summary>
		protected int m_Decimals;
		
		protected ScpiSetArgFormat d_SAF;
		protected ScpiQueryArgFormat d_SQAF;
		
		public ParamNum(string key, double defval, double maxval, double minval, int decimals, double step): base(PType.NUM, key)
		{
			m_MaxValue = maxval;
			m_MinValue = minval;
			m_DefaultValue = defval;
			m_Decimals = decimals;
			m_Step = step;
			
			d_SAF = null;
			d_SQAF = null;
		}

		/// <summary>
		/// Limits go through the setters so that a changed max, min, step or decimals reaches the
		/// container; m_InCopy is true meanwhile, and base.Copy runs after the lock is released.
		/// </summary>
		internal override void Copy(ParamBase src)
		{
			lock(m_Lock){
				m_InCopy = true;
				ParamNum p = (ParamNum)src;
				this.SetMax(p.m_MaxValue);
				this.SetMin(p.m_MinValue);
				m_DefaultValue = p.m_DefaultValue;
				m_Value = p.m_Value;
				this.SetStep(p.m_Step);
				this.SetDecimals(p.m_Decimals);
				
				d_SAF = p.d_SAF;
				d_SQAF = p.d_SQAF;
				m_InCopy = false;
			}
			base.Copy(src);
		}

		internal override ParamBase DeepClone()
		{
			lock(m_Lock){
				// MemberwiseClone gives the clone the same delegate and lock references, and
				// m_Clone stops the clone's setters from notifying the container.
				ParamNum o =(ParamNum)this.MemberwiseClone();
				o.m_Clone = true;
				
				return o;
			}
		}
		
		public void SetScpiSetCommandArgFormat(ScpiSetArgFormat saf)
		{
			lock(m_Lock){
				d_SAF = saf;
			}
		}
		
		public void SetScpiQueryCommandArgFormat(ScpiQueryArgFormat sqaf)
		{
			lock(m_Lock){
				d_SQAF = sqaf;
			}
		}
		
		public override List<string> GetScpiCommandList()
		{
			lock(m_Lock){
				List<string> l = new List<string>();
				
				// One entry: the command, a space, then the value as fixed-point text or as the
				// set formatter returns it, e.g. "CMD 2.50" for 2.5 at two decimals.
				if(d_SAF == null)
					l.Add(m_ScpiCommand + ' ' + m_Value.ToString("F" + m_Decimals));
				else
					l.Add(m_ScpiCommand + ' ' + d_SAF(m_Value));
				
				return l;
			}
		}

		public override string GetScpiCommand()
		{
			lock(m_Lock){
				if(d_SAF == null)
					return (m_ScpiCommand + ' ' + m_Value.ToString("F" + m_Decimals));
				else
					return (m_ScpiCommand + ' ' + d_SAF(m_Value));
			}
		}
		
		public override string GetScpiQueryCommand()
		{
			lock(m_Lock){
				if(m_ScpiQueryCmdArg == null)
					return m_ScpiCommand + '?';
				else
					return m_ScpiCommand + "? " + m_ScpiQueryCmdArg;
			}
		}
		
		public override string SetText(string a)
		{		
			// On a parse failure the value is left unchanged and the error text is returned.
			try{
				m_Value = double.Parse(a);
			}catch(Exception){
				return "Numeric value should be set";
			}
			
			// Check sees the raw parsed value, so an out-of-range input still returns its message
			// although RoundTo then clamps it and rewrites m_Text.
			string s = this.Check();

			m_Text = a;

			this.RoundTo();
			return s;
		}

		public override string SetTextForQuery(string a)
		{
			m_Text = a;
			this.RoundTo();
			
			// The rounded text goes through the query formatter and is parsed back; any exception
			// here, including one from an unset formatter, returns the numeric error.
			try{
				lock(m_Lock){
					a = d_SQAF(double.Parse(m_Text)).ToString();
				}
				m_Value = double.Parse(a);
			}catch(Exception){
				return "Numeric value should be set";
			}
			
			string s = this.Check();
			return s;
		}

		public ScpiQueryArgFormat GetSqaf()
		{
			lock(m_Lock){
				return d_SQAF;
			}
		}
		
		public double GetMax()
		{
			lock(m_Lock){
				return m_MaxValue;
			}
		}
		
		public void SetMax(double max)
		{
			lock(m_Lock){
				// An equal value returns early, so no container notice is sent.
				if(m_MaxValue == max)
					return;
				
				m_MaxValue = max;
			}
			
			if(m_Clone)
				return;
			
			// The container is looked up once by model name and cached; if none is found, the new
			// max stays set and no notice is sent.
			if(m_Cont == null){
				String k = m_Model.GetModelName();
				m_Cont = Conts.GetCont(k);
				if(m_Cont == null)
					return;
			}
			m_Cont.UpdateNumUpDown_Max(m_Key, max);
		}

		public double GetMin()
		{
			lock(m_Lock){
				return m_MinValue;
			}
		}
		
		public void SetMin(double min)
		{
			lock(m_Lock){
				if(m_MinValue == min)
					return;
				
				m_MinValue = min;
			}
			
			if(m_Clone)
				return;
			
			if(m_Cont == null){
				String k = m_Model.GetModelName();
				m_Cont = Conts.GetCont(k);
				if(m_Cont == null)
					return;
			}
			m_Cont.UpdateNumUpDown_Min(m_Key, min);
		}

		public double GetDefault()
		{
			lock(m_Lock){
				return m_DefaultValue;
			}
		}
		
		public void SetDefault(double def)
		{
			lock(m_Lock){
				m_DefaultValue = def;
			}
		}
		
		public int GetDecimals()
		{
			lock(m_Lock){
				return m_Decimals;
			}
		}
		
		public void SetDecimals(int dec)
		{
			lock(m_Lock){
				if(m_Decimals == dec)
					return;
				
				m_Decimals = dec;
			}
			
			if(m_Clone)
				return;
			
			if(m_Cont == null){
				String k = m_Model.GetModelName();
				m_Cont = Conts.GetCont(k);
				if(m_Cont == null)
					return;
			}
			m_Cont.UpdateNumUpDown_Decimals(m_Key, dec);
		}
		
		public double GetStep()
		{
			lock(m_Lock){
				return m_Step;
			}
		}

		public void SetStep(double s)
		{
			lock(m_Lock){
				if(m_Step == s)
					return;

				m_Step = s;
			}
			
			if(m_Clone)
				return;
			
			if(m_Cont == null){
				String k = m_Model.GetModelName();
				m_Cont = Conts.GetCont(k);
				if(m_Cont == null)
					return;
			}
			m_Cont.UpdateNumUpDown_Step(m_Key, s);
		}

		public double GetValue(){
			lock(m_Lock){
				return m_Value;
			}
		}

		/// <summary>
		/// The text is reformatted, but the value is neither range-checked nor rounded.
		/// </summary>
		public void SetValue(double v)
		{
			lock(m_Lock){
				m_Value = v;
				m_Text = m_Value.ToString("F" + m_Decimals);
			}
		}

		/// <summary>
		/// Truncates toward zero in decimal arithmetic: 2.567 at two places gives 256.7, floored to
		/// 256, so 2.56; -2.567 is ceilinged to -256, giving -2.56.
		/// </summary>
		public double RoundDown(double val, int dec)
		{
		    Decimal mul = (decimal) Math.Pow(10, dec);
		    Decimal d = val > 0 ? 
		    			Math.Floor((Decimal)val * mul) / mul: 
		    			Math.Ceiling((Decimal)val * mul) / mul;
		    			
		    return (double)d;
		}

		public double RoundDown(double val)
		{
		    lock(m_Lock){
			    return this.RoundDown(val, m_Decimals);
		    }
		}		
		
		/// <summary>
		/// A value below min returns min unchanged, and one above max is clamped to max. With a
		/// non-zero step, values are scaled to integers by 10^dec and val is floored onto a grid
		/// starting at lmin. Example: val 1.23, max 10, min 0, dec 1, step 0.5 gives lval 12, lmin
		/// 0, lstep 5; 12 % 5 is 2, so (12/5*5+0)/10 returns 1.0.
		/// </summary>
		public static double RoundTo(double val, double max, double min, int dec, double step)
		{
		    if(val < min)
		    	return min;
		    	
		    if(val > max)
				val = max;
		    
		    if(step != 0){
			    double mul = Math.Pow(10, dec);
				long lval = (long)(val * mul + ((val < 0) ? -0.5 : 0.5));
		    	long lmin = (long)(min * mul + ((min < 0) ? -0.5 : 0.5));
			    long lstep= (long)(step* mul + 0.5);
			    long orgmin = 0;
			    
			    // For a non-zero min, lmin becomes lstep once lval exceeds lstep, and lstep
			    // becomes lmin when |min| is below the step. With min 0.1, step 0.5, dec 1 and val
			    // 2.3: lval 23, lmin 1 then 5, lstep 5; (23-5) % 5 is 3, so (15+5)/10 gives 2.0.
			    if(lmin != 0){
				    orgmin = lmin < 0 ? -1 * lmin : lmin;
				    
				    if(lval > lstep)
			    		lmin = lstep;
				    	
				    if(orgmin < lstep)
				    	lstep = lmin;
			    }
			    
			    if((lstep != 0) && ((lval - lmin) % lstep != 0))
			    	return (((lval - lmin)/lstep * lstep + lmin)/mul);
			    	
				val = (lval) / mul;
		    }
		    
		    return val;
		}
		
		public virtual double RoundTo(double val)
		{
			lock(m_Lock){
			    return RoundTo(val, m_MaxValue, m_MinValue, m_Decimals, m_Step);
		    }
		}

		public virtual void RoundTo()
		{
			string text;
			lock(m_Lock){
				m_Value = RoundTo(m_Value, m_MaxValue, m_MinValue, m_Decimals, m_Step);
				text = m_Value.ToString("F" + m_Decimals);
			}
			// Stored outside the lock, as the setter itself does: its notices take the models' locks,
			// and a thread reading the model (ModelBase.GetParam) holds those while it waits for this one.
			m_Text = text;
		}

		public override void SetDefault()
		{
			if(m_IgnoreInitialize)
				return;

			// The default is rounded first, logged if rounding changed it, and then applied
			// through SetText so that Check and rounding also run.
			double ver = RoundTo(m_DefaultValue, m_MaxValue, m_MinValue, m_Decimals, m_Step);

			if(ver != m_DefaultValue){
				Framework.Models.Log.WriteLine("ParamNum#SetDefault()", "Initialize: " + this.GetParamKey() + m_DefaultValue + "->" + ver);
			}

			this.SetText(ver.ToString());
		}

		public override string Check()
		{
			lock(m_Lock){
				if(m_MaxValue >= m_Value && m_MinValue <= m_Value)
					return "";

				String s = "Value should be in following range.\n";
				s +=	m_MinValue.ToString("F" + m_Decimals) + " - " + 
						m_MaxValue.ToString("F" + m_Decimals);

				return s;
			}
		}

		public override void SetValueAsDefault()
		{
			lock(m_Lock){
				m_Value = m_DefaultValue;
			}
			m_Text = m_Value.ToString("F" + m_Decimals);
		}

		internal override XmlElement EncodeXml(XmlDocument xml)
		{
			lock(m_Lock){
				// Produces <Key><Value>text</Value></Key>, with the value fixed-point at
				// m_Decimals places.
				XmlElement param = xml.CreateElement(m_Key);
				XmlElement v = xml.CreateElement("Value");
				XmlNode val = xml.CreateNode(XmlNodeType.Text, "", "");
				val.Value = m_Value.ToString("F" + m_Decimals);
				v.AppendChild(val);
				param.AppendChild(v);

				return param;
			}
		}

		internal override bool DecodeXml(XmlElement elem)
		{
			lock(m_Lock){
				// Returns false when decoding is off or the element has no children, and otherwise
				// true, even with no Value child. Each Value child is parsed, rounded and
				// reformatted, so the last one wins.
				if(m_IgnoreDecode)
					return false;

				if(!elem.HasChildNodes)
					return false;

				for(XmlElement p = (XmlElement)elem.FirstChild; p != null; p = (XmlElement)p.NextSibling){
					if(p.Name == "Value"){
						m_Value = this.RoundTo(Double.Parse(p.InnerText));
						m_Text = m_Value.ToString("F" + m_Decimals);
					}
				}
				return true;
			}
		}

		internal override string EncodeCsv()
		{
			lock(m_Lock){
				return ToCsv(m_Key) 
						+ "," + m_Value.ToString("F" + m_Decimals);
			}
		}

		public bool CheckAndSetArgValue(string arg)
		{
			// Monitor locks are re-entrant, so the getters and SetValue called inside take m_Lock
			// again without blocking.
			lock(m_Lock){
				double v;
				if(!double.TryParse(arg, out v)) {
					return false;
				}
				
				// The argument is truncated, not rounded: 2.57 at one decimal is checked and
				// stored as 2.5.
				double rd = this.RoundDown(v);
				if(rd < this.GetMin() || rd > GetMax()){
					return false;
				}
				
				
				decimal mul = (decimal) Math.Pow(10, this.GetDecimals());
				// The step test counts from zero, not from min: at one decimal and step 0.5, 2.5
				// gives 25 % 5 = 0 and passes, while 2.3 gives 23 % 5 = 3 and fails.
				if(((decimal)((long)(((decimal)rd) * mul))) % (((decimal)this.GetStep()) * mul) != 0){
					return false;
				}
				
				this.SetValue(rd);
				return true;
			}
		}
		public bool CheckArgValue(string arg)
		{
			// Runs the same checks as CheckAndSetArgValue but never stores the value.
			lock(m_Lock){
				double v;
				if(!double.TryParse(arg, out v)) {
					return false;
				}
				
				double rd = this.RoundDown(v);
				if(rd < this.GetMin() || rd > GetMax()){
					return false;
				}
				
				
				decimal mul = (decimal) Math.Pow(10, this.GetDecimals());
				if(((decimal)((long)(((decimal)rd) * mul))) % (((decimal)this.GetStep()) * mul) != 0){
					return false;
				}
				
				return true;
			}
		}
	}
}
