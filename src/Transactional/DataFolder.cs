using System;
using tsDataInterfaces;

namespace Sage.Data.Pervasive.Transactional {
    /// <summary>
    /// Exposes the native handle used by the Xio types: the session opened on the folder.
    /// </summary>
    public sealed class DataFolder : IVirtualDataFolder {
        public unsafe DataFolder(string folder, bool exclusive) {
            m_folder = folder;
            m_exclusive = exclusive;

            sbyte* name = stackalloc sbyte[261];
            Module.CopyToAnsiBuffer(m_folder, name, 260);
            void* session = null;
            Module.CheckStatus(Module.OpenSession(&session, name, m_exclusive));
            m_handle = new IntPtr(session);
        }

        // Class properties
        public IntPtr Handle {
            get {
                return m_handle;
            }
        }

        // Class fields
        private IntPtr m_handle;
        private string m_folder;
        private bool m_exclusive;
    }
}
