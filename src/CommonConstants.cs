/// <summary>
/// Holds one string constant, COMMENTS_DONE, shared by name across classes.
/// </summary>
public class CommonConstants
{
	public const string COMMENTS_DONE = "CommentDone";
}
