/*
 * Receives OnPaintDisplay calls from the COM source and forwards them to the single delegate the
 * event provider stored, doing nothing when none is set.
 */
namespace IDEACTLSLib
{
	using System.Runtime.InteropServices;


	[TypeLibType(TypeLibTypeFlags.FHidden)]
	[ClassInterface(ClassInterfaceType.None)]
	public sealed partial class _DIdeaDisplayEvents_SinkHelper : _DIdeaDisplayEvents
	{
		public void OnPaintDisplay()
		{
			if (m_OnPaintDisplayDelegate != null)
			{
				m_OnPaintDisplayDelegate();
			}
			else
			{
				return;
			}
		}

		internal _DIdeaDisplayEvents_SinkHelper()
		{
			m_dwCookie = 0;
			m_OnPaintDisplayDelegate = null;
		}
	}
}
