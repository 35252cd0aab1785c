/*
 * Holds a numeric parameter whose whole behaviour comes from ParamNum.
 */
namespace Framework.Param
{
	public class ParamDouble : ParamNum
	{
		public ParamDouble(string key, double defval, double maxval, double minval, int decimals, double step): 
			base(key, defval, maxval, minval, decimals, step)
		{
		}
	}
}
