/*
 * The renderer choices are numbered implicitly from 0 to 4 in declaration order, so reordering
 * them changes their values.
 */
namespace TelvaRia.Net
{
    enum RENDERER_TYPE : int
    {
        RENDERER_GDI,
        RENDERER_DEFAULT,
        RENDERER_DIRECTDRAW,
        RENDERER_DIRECTDRAW_COPY,
        RENDERER_DIRECT2D
    }
}
