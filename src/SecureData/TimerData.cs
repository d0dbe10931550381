using System;

namespace SecureData
{
	/// <summary>
	/// One server timer: its id and when it ends.
	/// </summary>
	public class TimerData
	{
		public long TimerId;
		public DateTime EndTime;

		public override string ToString()
		{
			return string.Format("TimerId {0} EndTime {1}", TimerId, EndTime);
		}
	}
}
