/// <summary>
/// Enumerations for time spans, collection scopes, connection state, match types, send modes, photo
/// sizes, invite responses, and turn-based participant status, match status and outcome. None sets
/// explicit values, so each numbers its members from 0 in order.
/// </summary>
public enum GK_TimeSpan {
	TODAY,
	WEEK,
	ALL_TIME
}


public enum GK_CollectionType {
	FRIENDS,
	GLOBAL,
}

public enum GK_PlayerConnectionState {
	Unknown,
	Connected,
	Disconnected
}

public enum GK_MatchType {
	TurnBased,
	RealTime
}


public enum GK_MatchSendDataMode {
	RELIABLE,
	UNRELIABLE
}

public enum GK_PhotoSize {
	GKPhotoSizeSmall,
	GKPhotoSizeNormal
}



public enum GK_InviteRecipientResponse {
	Accepted,	 
	Declined,	 
	Failed,	 
	Incompatible,	 
	UnableToConnect,	 
	NoAnswer	 
}




public enum GK_TurnBasedParticipantStatus {
	Unknown,
	Invited,
	Declined,
	Matching,
	Active,
	Done
}


public enum GK_TurnBasedMatchStatus {
	Unknown,
	Open,
	Ended,
	Matching
} 


public enum GK_TurnBasedMatchOutcome {
	None,
	Quit,
	Won,
	Lost,
	Tied,
	TimeExpired,
	First,
	Second,
	Third,
	Fourth
}
