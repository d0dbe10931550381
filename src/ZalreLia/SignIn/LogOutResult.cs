/*
 * An empty sign-in result class with no fields or methods.
 */
namespace ZalreLia.SignIn
{
	public class LogOutResult
	{
	}
}
