// Stand-in for Anti-Cheat Toolkit: ObscuredString holds a plain string (no encryption).
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable]
	public sealed class ObscuredString : IEquatable<ObscuredString>
	{
		readonly string m_Value;

		ObscuredString(string value)
		{
			m_Value = value;
		}

		public static implicit operator ObscuredString(string value)
		{
			return value == null ? null : new ObscuredString(value);
		}

		public static implicit operator string(ObscuredString value)
		{
			return value == null ? null : value.m_Value;
		}

		public bool Equals(ObscuredString other)
		{
			return !ReferenceEquals(other, null) && m_Value == other.m_Value;
		}

		public override bool Equals(object obj)
		{
			if (obj is ObscuredString)
			{
				return Equals((ObscuredString)obj);
			}
			if (obj is string)
			{
				return m_Value == (string)obj;
			}
			return false;
		}

		public override int GetHashCode()
		{
			return m_Value.GetHashCode();
		}

		public override string ToString()
		{
			return m_Value;
		}
	}
}
