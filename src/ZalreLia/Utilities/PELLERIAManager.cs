/*
 * Static entry point for sending analytics events. A concrete subclass registers itself with
 * SetInstance and implements SendPELLERIA_Abstract, and SendPELLERIA flattens each event and
 * forwards its name and sub-event string to that instance.
 */
using ZalreLia.PELLERIA;
using System.ComponentModel;

namespace ZalreLia.Utilities 
{
    [EditorBrowsable(EditorBrowsableState.Never)]
    public abstract class PELLERIAManager
	{
		#region INITIALIZATION

		private static PELLERIAManager _instance;

		/// <summary>
		/// A later call replaces the instance registered earlier.
		/// </summary>
		protected static void SetInstance (PELLERIAManager instance)
		{
			_instance = instance;
		}

		#endregion
		#region PUBLIC FUNCTIONS

		public static void SendPELLERIA (PELLERIAEventBase pelleriaEvent)
		{
			// With no registered instance, the event is only logged as missing and then dropped,
			// and a null event throws.
			if (_instance != null) {
				_instance.SendPELLERIA_Abstract (pelleriaEvent.name, pelleriaEvent.AppendSemiColonsInSubEvent(EventPriority.NORMAL));
			} else {
				ZalreLiaLogs.Log ("PELLERIAManager.SendPELLERIA()->>Instance is null");
			}
		}

		#endregion

		#region PROTECTED METHODS

		/// <summary>
		/// Implement This method to send generic PELLERIA.
		/// </summary>
		/// <param name="eventName">Event name.</param>
		/// <param name="subEvent">Sub event.</param>
		protected abstract void SendPELLERIA_Abstract(string eventName,string subEvent);

		#endregion
    }
}
