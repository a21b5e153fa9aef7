// Stand-in for the maker's CutilDotNet callback types (the library can't be had): only the members cadUIDotNet uses.
// The arguments carry named parameters between the UI and the host; the host sets Handled and may fill parameters in.
using System.Collections.Generic;

namespace CutilDotNet.Util
{
	public delegate void DotNetCallbackEventHandler(object sender, DotNetCallbackArgs args);

	public abstract class DotNetCallbackArgsParam
	{
		public string Name { get; }

		protected DotNetCallbackArgsParam(string name)
		{
			Name = name;
		}

		public abstract object ValueObject { get; }

		public override string ToString()
		{
			return Name + "=" + ValueObject;
		}
	}

	public abstract class DotNetCallbackArgsParam<T> : DotNetCallbackArgsParam
	{
		public T Value { get; set; }

		protected DotNetCallbackArgsParam(string name, T value) : base(name)
		{
			Value = value;
		}

		public override object ValueObject => Value;
	}

	public class DotNetCallbackArgsParamString : DotNetCallbackArgsParam<string>
	{
		public int Size { get; }

		public DotNetCallbackArgsParamString(string name, string value, int size) : base(name, value)
		{
			Size = size;
		}
	}

	public class DotNetCallbackArgsParamBool : DotNetCallbackArgsParam<bool>
	{
		public DotNetCallbackArgsParamBool(string name, bool value) : base(name, value) { }
	}

	public class DotNetCallbackArgsParamInt32 : DotNetCallbackArgsParam<int>
	{
		public DotNetCallbackArgsParamInt32(string name, int value) : base(name, value) { }
	}

	public class DotNetCallbackArgsParamReal : DotNetCallbackArgsParam<double>
	{
		public DotNetCallbackArgsParamReal(string name, double value) : base(name, value) { }
	}

	public class DotNetCallbackArgs
	{
		/// <summary>Name of the parameter in which a host reports an error type (0 = none).</summary>
		public const string ErrTypeParamName = "ErrType";

		private readonly List<DotNetCallbackArgsParam> parameters = new List<DotNetCallbackArgsParam>();

		public bool Handled { get; set; }

		public IList<DotNetCallbackArgsParam> Params => parameters;

		public void AddParam(DotNetCallbackArgsParam param)
		{
			parameters.Add(param);
		}

		public DotNetCallbackArgsParam GetParamByName(string name)
		{
			return parameters.Find(p => p.Name == name);
		}

		public DotNetCallbackArgsParamInt32 GetErrTypeParam()
		{
			return GetParamByName(ErrTypeParamName) as DotNetCallbackArgsParamInt32;
		}

		public override string ToString()
		{
			return string.Join(" ", parameters);
		}
	}
}
