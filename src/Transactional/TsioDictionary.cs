/*
 * Holds the engine file number of an opened dictionary, fixed at construction.
 */
using System.Data.Common;
using tsDataInterfaces;

namespace Sage.Data.Pervasive.Transactional {
    public sealed class TsioDictionary : IVirtualDictionary {
        public TsioDictionary(int fileNum) {
            m_fileNum = fileNum;
        }

        // Class fields
        private int m_fileNum;
    }
}
