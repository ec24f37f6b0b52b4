/*
 * Holds a parameter's name, number and value as plain mutable fields behind get/set properties.
 */
namespace ScanSync
{
	internal class ParamInfo
	{
		private string _Parameter;
		private int _ParamNumber;
		private int _ParamValue;

		public ParamInfo(string Par,int Num)
		{
	  _Parameter = Par;
	  _ParamNumber = Num;
	  // The value starts at -1 until a caller sets ParamValue.
	  _ParamValue = -1;
	}

		public string Parameter
		{
			get
			{
				return _Parameter;
			}
			set
			{
				_Parameter = value;
			}
		}
		public int ParamNumber
		{
			get
			{
				return _ParamNumber;
			}
			set
			{
				_ParamNumber = value;
			}
		}

		public int ParamValue
		{
			get
			{
				return _ParamValue;
			}
			set
			{
				_ParamValue = value;
			}
		}
	}
}
