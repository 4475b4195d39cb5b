/*
 * Hidden COM sink with no class interface; its constructor only resets m_dwCookie to 0.
 */
namespace IDEACTLSLib
{
	using System.Runtime.InteropServices;


	[TypeLibType(TypeLibTypeFlags.FHidden)]
	[ClassInterface(ClassInterfaceType.None)]
	public sealed partial class _DIdeaBoardInfoEvents_SinkHelper
	{
		internal _DIdeaBoardInfoEvents_SinkHelper()
		{
			m_dwCookie = 0;
		}
	}
}
