/*
 * Contract for looking up the message text of a numeric error code.
 */
namespace Quatemex.Base.ErrorMessages
{
	public interface IErrorMessageProvider
	{
		string GetErrorMessage(int errorCode);
	}
}
