/*
 * Holds the Advise cookie that the provider's Finalize passes to Unadvise.
 */
namespace IDEACTLSLib
{
	public sealed partial class _DIdeaBoardInfoEvents_SinkHelper
	{
		internal int m_dwCookie;
	}
}
