/*
 * The Advise cookie Finalize unadvises with, and the held OnPaintDisplay handler.
 */
namespace IDEACTLSLib
{
	public sealed partial class _DIdeaDisplayEvents_SinkHelper
	{
		internal int m_dwCookie;
		internal _DIdeaDisplayEvents_OnPaintDisplayEventHandler m_OnPaintDisplayDelegate;
	}
}
