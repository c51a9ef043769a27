/*
 * Binds a dictionary to a folder session and an engine file number. A standard-lookup flag is kept
 * alongside, and the two-argument constructor sets it to false.
 */
using System;
using System.Data.Common;
using tsDataInterfaces;

namespace Sage.Data.Pervasive.Transactional {
    public sealed class XioDictionary : IVirtualDictionary {
        public XioDictionary(IVirtualDataFolder df, int fileNum, bool standardLookup) {
            m_df = df;
            m_fileNum = fileNum;
            m_standardLookup = standardLookup;
        }

        public XioDictionary(IVirtualDataFolder df, int fileNum) {
            m_df = df;
            m_fileNum = fileNum;
            m_standardLookup = false;
        }

        // Class properties
        private unsafe void* DataFolder {
            // Converts the folder's current Handle to a pointer on every read, for native calls
            // that need the session.
            get {
                IntPtr handle = m_df.Handle;
                return handle.ToPointer();
            }
        }

        // Class fields
        private IVirtualDataFolder m_df;
        private int m_fileNum;
        private bool m_standardLookup;
    }
}
