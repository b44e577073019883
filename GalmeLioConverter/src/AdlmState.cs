/*
 * Result codes of the native licensing steps; any value other than zero, statusOK, counts as
 * failure.
 */
namespace GalmeLioConverter
{
	enum AdlmState
	{
		statusOK,
		statusInternalError,
		statusCanceled
	}
}
