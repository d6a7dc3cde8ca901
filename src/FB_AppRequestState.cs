/// <summary>
/// Request state with two values: Pending is 0 and Deleted is 1.
/// </summary>
public enum FB_AppRequestState
{
	Pending,
	Deleted
}
