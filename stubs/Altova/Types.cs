// Stand-in for the Altova XML data-binding runtime (outside code that no package registry serves):
// only the members this project calls, written from its callers (ZalteTix, BelviFen, Patcher).
using System.Globalization;

namespace Altova.Types
{
	/// <summary>Text of an attribute or element, null when it is missing.</summary>
	public class SchemaString
	{
		public string Value;

		public SchemaString() { }

		public SchemaString(string newValue)
		{
			Value = newValue;
		}

		public SchemaString(SchemaString newValue)
		{
			Value = newValue.Value;
		}

		public override string ToString()
		{
			return Value;
		}
	}

	/// <summary>xs:boolean: "true"/"1" and "false"/"0"; a missing value reads as false.</summary>
	public class SchemaBoolean
	{
		public bool Value;

		public SchemaBoolean(bool newValue)
		{
			Value = newValue;
		}

		public SchemaBoolean(string newValue)
		{
			if (newValue != null)
				Value = System.Xml.XmlConvert.ToBoolean(newValue);
		}

		public bool BoolValue()
		{
			return Value;
		}

		public override string ToString()
		{
			return Value ? "true" : "false";
		}
	}

	/// <summary>xs:long in invariant form; a missing value reads as 0.</summary>
	public class SchemaLong
	{
		public long Value;

		public SchemaLong(string newValue)
		{
			if (newValue != null)
				Value = long.Parse(newValue, NumberStyles.Integer, CultureInfo.InvariantCulture);
		}

		public override string ToString()
		{
			return Value.ToString(CultureInfo.InvariantCulture);
		}
	}

	/// <summary>xs:int in invariant form; a missing value reads as 0.</summary>
	public class SchemaInt
	{
		public int Value;

		public SchemaInt(string newValue)
		{
			if (newValue != null)
				Value = int.Parse(newValue, NumberStyles.Integer, CultureInfo.InvariantCulture);
		}

		public override string ToString()
		{
			return Value.ToString(CultureInfo.InvariantCulture);
		}
	}
}
