using System.IO;
using System.Windows.Forms;

namespace LantedorPlugin.Objects
{
    /// <summary>
    /// Makes WinForms cursors from cursor files held as resources.
    /// </summary>
    public static class CursorHelper
    {
        /// <summary>
        /// Reads a cursor from the bytes of a .cur file.
        /// </summary>
        public static Cursor Load(byte[] cursorFile)
        {
            using (var stream = new MemoryStream(cursorFile))
            {
                return new Cursor(stream);
            }
        }
    }
}
