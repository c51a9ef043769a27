using System;
using tsDataInterfaces;

namespace Sage.Data.Pervasive.Transactional {
    /// <summary>
    /// Exposes the native handle used by the Xio types; the handle stays zero unless something else
    /// sets it.
    /// </summary>
    public sealed class DataFolder : IVirtualDataFolder {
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
