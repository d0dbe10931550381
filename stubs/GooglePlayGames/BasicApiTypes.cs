// Stand-in for Google Play Games plugin: data types its BasicApi interfaces and delegates name.
using System;

namespace GooglePlayGames.BasicApi
{
	public enum ResponseStatus
	{
		Success = 1,
		InternalError = -2,
		NotAuthorized = -3,
		Timeout = -5,
	}
}

namespace GooglePlayGames.BasicApi.Multiplayer
{
	public class Invitation
	{
		public string InvitationId { get; private set; }
		public string InviterId { get; private set; }

		public Invitation(string invitationId, string inviterId)
		{
			InvitationId = invitationId;
			InviterId = inviterId;
		}
	}

	public class TurnBasedMatch
	{
		public string MatchId { get; private set; }
		public byte[] Data { get; private set; }

		public TurnBasedMatch(string matchId, byte[] data)
		{
			MatchId = matchId;
			Data = data;
		}
	}
}

namespace GooglePlayGames.BasicApi.Events
{
	public interface IEvent
	{
		string Id { get; }
		string Name { get; }
		string Description { get; }
		ulong CurrentCount { get; }
	}
}

namespace GooglePlayGames.BasicApi.Nearby
{
	public struct EndpointDetails
	{
		public string EndpointId { get; private set; }
		public string Name { get; private set; }
		public string ServiceId { get; private set; }

		public EndpointDetails(string endpointId, string name, string serviceId)
		{
			EndpointId = endpointId;
			Name = name;
			ServiceId = serviceId;
		}
	}
}

namespace GooglePlayGames.BasicApi.SavedGame
{
	public struct SavedGameMetadataUpdate
	{
		public string UpdatedDescription { get; private set; }
		public TimeSpan? UpdatedPlayedTime { get; private set; }

		public SavedGameMetadataUpdate(string updatedDescription, TimeSpan? updatedPlayedTime)
		{
			UpdatedDescription = updatedDescription;
			UpdatedPlayedTime = updatedPlayedTime;
		}

		public bool IsDescriptionUpdated
		{
			get { return UpdatedDescription != null; }
		}

		public bool IsPlayedTimeUpdated
		{
			get { return UpdatedPlayedTime.HasValue; }
		}
	}
}
