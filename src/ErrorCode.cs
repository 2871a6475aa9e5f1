/// <summary>
/// Result codes of the server's replies. Success is 0 under each of the names the handlers use;
/// the activity codes are the festival activity's refusals.
/// </summary>
public enum ErrorCode
{
	Success = 0,
	EC_SUCCESS = 0,
	NROR_OK = 0,
	EC_ACTIVITY_INFO_MISSING = 1,
	EC_ACTIVITY_CFG_MISSING,
	EC_ACTIVITY_FREQUENCY_REACH,
	EC_ACTIVITY_PRODUCT_NOT_ENOUGH,
	EC_ACTIVITY_CANFT_OPEN,
}
