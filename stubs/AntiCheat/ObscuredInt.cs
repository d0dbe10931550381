// Stand-in for Anti-Cheat Toolkit: ObscuredInt holds a plain int (no encryption).
using System;

namespace CodeStage.AntiCheat.ObscuredTypes
{
	[Serializable]
	public struct ObscuredInt : IEquatable<ObscuredInt>
	{
		int m_Value;

		ObscuredInt(int value)
		{
			m_Value = value;
		}

		public static implicit operator ObscuredInt(int value)
		{
			return new ObscuredInt(value);
		}

		public static implicit operator int(ObscuredInt value)
		{
			return value.m_Value;
		}

		public bool Equals(ObscuredInt other)
		{
			return m_Value == other.m_Value;
		}

		public override bool Equals(object obj)
		{
			if (obj is ObscuredInt)
			{
				return Equals((ObscuredInt)obj);
			}
			if (obj is int)
			{
				return m_Value == (int)obj;
			}
			return false;
		}

		public override int GetHashCode()
		{
			return m_Value.GetHashCode();
		}

		public override string ToString()
		{
			return m_Value.ToString();
		}
	}
}
