/// <summary>
/// Enums for date-time picker modes numbered 1 to 4 and dialog results numbered from 0.
/// </summary>
public enum IOSDateTimePickerMode {
	Time	= 1,
	Date	= 2, 
	DateAndTime	= 3,
	CountdownTimer = 4,
}


public enum IOSDialogResult {
	YES = 0,
	NO,
	RATED,
	REMIND,
	DECLINED
}
